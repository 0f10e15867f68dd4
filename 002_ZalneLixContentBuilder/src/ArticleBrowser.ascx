<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.CB_ArticleBrowser" %>
<%@ Register TagPrefix="cart" Namespace="ZalneLix.CB.ComponentArt.Web.UI" Assembly="ZalneLix.CB.ComponentArt.Web.UI" %>
<asp:Panel ID="pnlOptions" runat="server">
    <cart:CallBack ID="tvCategoriesCallback" runat="server">
        <asp:PlaceHolder ID="PlaceHolder1" runat="server">
            <cart:TreeView ID="tvCategories" runat="server" ClientSideOnNodeSelect="ArticleBrowserCategorySelect" />
            <asp:Image ID="imgAddNewContent" runat="server" Visible="false" />
            <asp:LinkButton ID="btnAddNewContent" runat="server" Text="Add new article" Visible="false" />
            <cart:Grid ID="grdArticleList" runat="server" AutoPostBackOnSelect="true">
                <Levels>
                    <cart:GridLevel>
                        <Columns>
                            <cart:GridColumn DataField="ArticleID" HeadingText="ID" />
                            <cart:GridColumn DataField="Title" HeadingText="Title" DataCellServerTemplateId="stTitle" />
                            <cart:GridColumn DataField="CreatedDate" HeadingText="Created" />
                            <cart:GridColumn DataField="IsFeatured" HeadingText="Featured" DataCellServerTemplateId="stFeatured" />
                            <cart:GridColumn DataField="IsNew" HeadingText="New" DataCellServerTemplateId="stNew" />
                            <cart:GridColumn DataField="RequiredAuth" HeadingText="Subscribers" DataCellServerTemplateId="stRequiredAuth" />
                            <cart:GridColumn DataField="Approved" HeadingText="Approved" DataCellServerTemplateId="stApproved" EditCellServerTemplateId="ApprovedEdit" />
                            <cart:GridColumn DataField="Published" HeadingText="Published" DataCellServerTemplateId="stPublished" EditCellServerTemplateId="PublishedEdit" />
                            <cart:GridColumn HeadingText="Related" DataCellServerTemplateId="linkButtonRelated" />
                            <cart:GridColumn HeadingText="Photos" DataCellServerTemplateId="linkButtonPhotos" />
                        </Columns>
                    </cart:GridLevel>
                </Levels>
                <ServerTemplates>
                    <cart:GridServerTemplate ID="stTitle"><Template>
                        <asp:LinkButton ID="lb2" runat="server" CommandName='<%# Container.DataItem["ArticleID"] %>' Text='<%# ReturnArticleTitle(Convert.ToString(Container.DataItem["Title"])) %>' />
                        <asp:LinkButton ID="lb" runat="server" CommandName='<%# Container.DataItem["ArticleID"] %>' Text="Edit" />
                    </Template></cart:GridServerTemplate>
                    <cart:GridServerTemplate ID="stFeatured"><Template><asp:Image runat="server" ImageUrl='<%# FeaturedImagePath(Convert.ToString(Container.DataItem["IsFeatured"])) %>' /></Template></cart:GridServerTemplate>
                    <cart:GridServerTemplate ID="stNew"><Template><asp:Image runat="server" ImageUrl='<%# NewImagePath(Convert.ToString(Container.DataItem["IsNew"])) %>' /></Template></cart:GridServerTemplate>
                    <cart:GridServerTemplate ID="stRequiredAuth"><Template><asp:Image runat="server" ImageUrl='<%# RequiredAuthImagePath(Convert.ToString(Container.DataItem["RequiredAuth"])) %>' /></Template></cart:GridServerTemplate>
                    <cart:GridServerTemplate ID="stApproved"><Template><asp:Image runat="server" ImageUrl='<%# ApprovedImagePath(Convert.ToString(Container.DataItem["Approved"])) %>' /></Template></cart:GridServerTemplate>
                    <cart:GridServerTemplate ID="stPublished"><Template><asp:Image runat="server" ImageUrl='<%# PublishedImagePath(Convert.ToString(Container.DataItem["Published"])) %>' Visible='<%# PublishedVisibleIcon() %>' /></Template></cart:GridServerTemplate>
                    <cart:GridServerTemplate ID="linkButtonRelated"><Template><asp:HyperLink runat="server" Text="Related" NavigateUrl='<%# ReturnRelatedArticleManageUrl(Convert.ToString(Container.DataItem["ArticleID"])) %>' /></Template></cart:GridServerTemplate>
                    <cart:GridServerTemplate ID="linkButtonPhotos"><Template><asp:HyperLink runat="server" Text="Photos" NavigateUrl='<%# ReturnArticlePhotosUrl(Convert.ToString(Container.DataItem["ArticleID"])) %>' /></Template></cart:GridServerTemplate>
                </ServerTemplates>
            </cart:Grid>
        </asp:PlaceHolder>
    </cart:CallBack>
    <cart:CallBack ID="grdArticleListCallback" runat="server" />
</asp:Panel>
<asp:PlaceHolder runat="server">
    <script type="text/javascript">
        function ArticleBrowserCategorySelect(node) { <%= tvCategoriesCallback.ClientObjectId %>.callback(node.Value); }
        function myDoPostback(target, argument) { __doPostBack(target, argument); return false; }
        function myDoPostback_View(target, argument) { __doPostBack(target, argument); return false; }
    </script>
</asp:PlaceHolder>
