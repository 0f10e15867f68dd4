<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.CB.Store.UI.OrderEdit" %>
<h3><asp:Label ID="_lblOrderId" runat="server" /></h3>
<asp:Panel ID="_pnlCart" runat="server">
    <table class="ShoppingCart">
        <tr><th></th><th>Product</th><th>Price</th><th>Quantity</th><th>Subtotal</th></tr>
        <asp:Repeater ID="_rptShoppingCart" runat="server">
            <ItemTemplate>
                <tr>
                    <td><img src='<%# GetProductImageUrl(Eval("ImageUrl") as string) %>' alt="" width="60" /></td>
                    <td><a href='<%# GetProductURL(Eval("PostId")) %>'><%# Eval("Title") %></a> <%# Eval("OptionName") %></td>
                    <td><%# ReturnCurrency() %><%# Eval("Price", "{0:0.00}") %></td>
                    <td><%# Eval("Quantity", "{0:0.##}") %></td>
                    <td><%# ReturnCurrency() %><%# GetShoppingCartItemSubTotalString(Eval("Price"), Eval("Quantity")) %></td>
                </tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
</asp:Panel>
<table class="OrderSummary">
    <tr><td>Subtotal</td><td><asp:Label ID="_lblSubTotalAmount" runat="server" /></td></tr>
    <tr><td>Shipping</td><td><asp:Label ID="_lblShippingAmount" runat="server" /></td></tr>
    <tr><td>Tax (<asp:Label ID="_lblTaxPercentValue" runat="server" />%)</td><td><asp:Label ID="_lblTotalTaxAmount" runat="server" /></td></tr>
    <tr><td>Total</td><td><asp:Label ID="_lblTotalAmount" runat="server" /></td></tr>
    <tr><td>PayPal transaction</td><td><asp:Label ID="_lblTxnId" runat="server" /></td></tr>
</table>
<asp:Panel ID="_pnlEdit" runat="server">
    Status: <asp:DropDownList ID="_ddlCurrentStatus" runat="server" />
    <asp:LinkButton ID="_lnkSendEmail" runat="server" Text="Send the status to the customer" />
</asp:Panel>
<asp:LinkButton ID="_lnkUpdate" runat="server" Text="Update" />
<asp:LinkButton ID="_lnkCancel" runat="server" Text="Cancel" />
<asp:Label ID="_lblOrderLog" runat="server" />
