<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.UserControls.CB_AdminFullViews" %>
<%@ Register TagPrefix="cart" Namespace="ZalneLix.CB.ComponentArt.Web.UI" Assembly="ZalneLix.CB.ComponentArt.Web.UI" %>
<script type="text/javascript">
    var fullViewCategory = '';
    function FullViewNodeSelect(node) { fullViewCategory = node.Value; <%= tvCategoriesCallback.ClientObjectId %>.callback(node.Value); }
    function FullViewToggleModule(moduleId) {
        <%= grdArticleListCallback.ClientObjectId %>.callback(moduleId);
        if (fullViewCategory != '') <%= tvCategoriesCallback.ClientObjectId %>.callback(fullViewCategory);
    }
</script>
<cart:CallBack ID="tvCategoriesCallback" runat="server">
    <asp:PlaceHolder ID="PlaceHolder1" runat="server">
        <cart:TreeView ID="tvCategories" runat="server" ClientSideOnNodeSelect="FullViewNodeSelect" />
        <asp:Panel ID="pnlOptions" runat="server">
            <cart:Grid ID="grdArticleList" runat="server">
                <Levels>
                    <cart:GridLevel>
                        <Columns>
                            <cart:GridColumn DataField="ModuleID" HeadingText="Module" />
                            <cart:GridColumn DataField="ModuleTitle" HeadingText="Title" />
                            <cart:GridColumn DataField="TabID" HeadingText="Page" />
                            <cart:GridColumn DataField="ModuleID" HeadingText="" DataCellServerTemplateId="toggle" />
                        </Columns>
                    </cart:GridLevel>
                </Levels>
                <ServerTemplates>
                    <cart:GridServerTemplate ID="toggle">
                        <Template><a href="#" onclick="FullViewToggleModule('<%# Container.DataItem["ModuleID"] %>'); return false;"><%# Convert.ToBoolean(Container.DataItem["IsLinked"]) ? "Remove" : "Add" %></a></Template>
                    </cart:GridServerTemplate>
                </ServerTemplates>
            </cart:Grid>
        </asp:Panel>
    </asp:PlaceHolder>
</cart:CallBack>
<cart:CallBack ID="grdArticleListCallback" runat="server" />
