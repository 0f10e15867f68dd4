<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.CB_CategoriesEdit" %>
<%@ Register TagPrefix="cart" Namespace="ZalneLix.CB.ComponentArt.Web.UI" Assembly="ZalneLix.CB.ComponentArt.Web.UI" %>
<script type="text/javascript">
    // Add Root posts back: btnAddRoot_Click adds the root and redraws the tree, so nothing is added from here.
    function TreeViewAddRoot() { }
</script>
<asp:Panel ID="pnlView" runat="server">
    <cart:CallBack ID="TreViewCategoriesCallback" runat="server">
        <asp:PlaceHolder ID="PlaceHolder1" runat="server">
            <cart:TreeView ID="tvCategories" runat="server" />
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
