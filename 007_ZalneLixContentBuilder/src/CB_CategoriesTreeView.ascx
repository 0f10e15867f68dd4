<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.CB_CategoriesTreeView" %>
<%@ Register TagPrefix="cart" Namespace="ZalneLix.CB.ComponentArt.Web.UI" Assembly="ZalneLix.CB.ComponentArt.Web.UI" %>
<asp:Label ID="lblTitle" runat="server" Text='<%# Title %>' />
<div id="divTree" runat="server">
    <cart:CallBack ID="tvCategoriesCallback" runat="server">
        <asp:PlaceHolder ID="PlaceHolder1" runat="server">
            <cart:TreeView ID="tvCategories" runat="server" />
        </asp:PlaceHolder>
    </cart:CallBack>
    <script type="text/javascript">
        function <%= tvCategoriesCallback.ClientID %>CategoriesTreeNodeSelect(node) { <%= tvCategoriesCallback.ClientID %>.callback(node.Value); }
    </script>
</div>
