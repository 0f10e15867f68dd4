<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.CB_CategoriesEdit" %>
<%@ Register TagPrefix="cart" Namespace="ZalneLix.CB.ComponentArt.Web.UI" Assembly="ZalneLix.CB.ComponentArt.Web.UI" %>
<script type="text/javascript">
    function CategoriesNodeSelect(node) { <%= TreViewCategoriesCallback.ClientObjectId %>.callback('NODE_SELECT' + node.ID); }
    function TreeViewAddRoot() {
        var name = document.getElementById('<%= txtNewNode.ClientID %>').value;
        if (name != '') <%= TreViewCategoriesCallback.ClientObjectId %>.callback('ADD_ROOT' + name);
    }
</script>
<asp:Panel ID="pnlView" runat="server">
    <cart:CallBack ID="TreViewCategoriesCallback" runat="server">
        <asp:PlaceHolder ID="PlaceHolder1" runat="server">
            <cart:TreeView ID="tvCategories" runat="server" ClientSideOnNodeSelect="CategoriesNodeSelect" />
        </asp:PlaceHolder>
    </cart:CallBack>
    <asp:Button ID="btnBigger" runat="server" Text="+" />
    <asp:Button ID="btnSmaller" runat="server" Text="-" />
    <asp:Label ID="lblError" runat="server" CssClass="NormalRed" />
    <asp:Panel ID="pnlEditTree" runat="server">
        Name: <asp:TextBox ID="txtNewNode" runat="server" />
        <asp:TextBox ID="txtNewNodeEmail" runat="server" Visible="false" />
        <asp:LinkButton ID="btnAddRoot" runat="server" Text="Add Root" />
        <asp:LinkButton ID="btnAddSelected" runat="server" Text="Add To Selected" />
        <asp:LinkButton ID="btnDelete" runat="server" Text="Delete Selected" />
    </asp:Panel>
    <asp:Label ID="lblAuthors" runat="server" />
</asp:Panel>
