<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.CB.Store.UI.UserControls.ShoppingCartSimple" %>
<div class="ShoppingCartSimple">
    <asp:Panel ID="_pnlEmptyCart" runat="server"><asp:Label ID="_lblEmptyCart" runat="server" /></asp:Panel>
    <asp:Panel ID="_pnlShoppingCart" runat="server">
        Total: <asp:Label ID="_lblTotalOrders" runat="server" />, products: <asp:Label ID="_lblTotalProducts" runat="server" />
        <asp:Button ID="_btnViewShoppingCart" runat="server" />
    </asp:Panel>
</div>
