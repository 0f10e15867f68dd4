<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.CB_SingleViewOptions" %>
<%@ Register TagPrefix="cart" Namespace="ZalneLix.CB.ComponentArt.Web.UI" Assembly="ZalneLix.CB.ComponentArt.Web.UI" %>
<%@ Register TagPrefix="cb" Namespace="ZalneLix.CB.Store.UI.UserControls" Assembly="ZalneLix.CB.Admin" %>
<asp:CheckBox ID="chbShowTile" runat="server" Text="Show the title" /><br />
<asp:CheckBox ID="chbShowDate" runat="server" Text="Show the date" /><br />
<asp:CheckBox ID="chbShowViews" runat="server" Text="Show the views" /><br />
<asp:CheckBox ID="chbAuthorsOnOff" runat="server" Text="Show the authors" /><br />
<asp:CheckBox ID="chbShowComments" runat="server" Text="Show the comments" /><br />
<asp:CheckBox ID="chbShowRatings" runat="server" Text="Show the ratings" /><br />
<asp:CheckBox ID="cbhShowAllAsOnePage" runat="server" Text="Show the content as one page" /><br />
<cart:TreeView ID="tvCategories" runat="server" />
<asp:UpdatePanel ID="upSearchPanel" runat="server">
    <ContentTemplate>
        <cb:PagingControl ID="_ctlPaging" runat="server" OnPageChanged="PagingClick" />
        Sort by <asp:DropDownList ID="ddlSortBy" runat="server" AutoPostBack="true" OnSelectedIndexChanged="SortBySelectedIndexChanged">
            <asp:ListItem Value="Title">Title</asp:ListItem>
            <asp:ListItem Value="CreatedDate">Created</asp:ListItem>
        </asp:DropDownList>
        <asp:Label ID="_lblItemsNotFound" runat="server" Text="No articles in the checked categories." Visible="false" />
        <asp:GridView ID="_gdvListings" runat="server" AutoGenerateColumns="false">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:CheckBox ID="chkFeatured" runat="server" AutoPostBack="true" OnCheckedChanged="chkFeatured_CheckedChanged" Checked='<%# Returnchecked(Eval("ArticleID")) %>' />
                        <asp:Label ID="lblArticleID" runat="server" Text='<%# Eval("ArticleID") %>' Visible="false" />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <HeaderTemplate><asp:LinkButton ID="lnkSortTitle" runat="server" CommandName="Sort2" CommandArgument="Title" Text="Title" /></HeaderTemplate>
                    <ItemTemplate><%# ReturnArticleTitle(Eval("Title").ToString()) %></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <HeaderTemplate><asp:LinkButton ID="lnkSortCreated" runat="server" CommandName="Sort2" CommandArgument="CreatedDate" Text="Created" /></HeaderTemplate>
                    <ItemTemplate><%# Eval("CreatedDate") %></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <cb:PagingControl ID="_ctlPagingBottom" runat="server" OnPageChanged="PagingClick" />
    </ContentTemplate>
</asp:UpdatePanel>
<asp:LinkButton ID="cmdUpdate" runat="server" Text="Update" />
<asp:LinkButton ID="cmdCancel" runat="server" Text="Cancel" />
