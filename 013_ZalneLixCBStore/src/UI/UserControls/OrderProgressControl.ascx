<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.CB.Store.UI.UserControls.OrderProgressControl" %>
<div class="OrderProgress">
    <asp:Label ID="_lblCart" runat="server" Text="Cart" /> &raquo;
    <asp:Label ID="_lblAddress" runat="server" Text="Address" /> &raquo;
    <asp:Label ID="_lblShipping" runat="server" Text="Shipping" /> &raquo;
    <asp:Label ID="_lblPayment" runat="server" Text="Payment" /> &raquo;
    <asp:Label ID="_lblConfirm" runat="server" Text="Confirm" /> &raquo;
    <asp:Label ID="_lblComplete" runat="server" Text="Complete" />
</div>
