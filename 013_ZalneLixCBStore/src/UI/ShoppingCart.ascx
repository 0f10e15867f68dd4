<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.CB.Store.UI.ShoppingCart" %>
<%@ Register TagPrefix="store" TagName="OrderProgress" Src="UserControls/OrderProgressControl.ascx" %>
<store:OrderProgress ID="_ctlOrderProgressControl" runat="server" />
<asp:Literal ID="_litEmptyCart" runat="server" />
<asp:Panel ID="_pnlCart" runat="server">
    <table class="ShoppingCart">
        <tr><th></th><th>Product</th><th>Price</th><th>Quantity</th><th>Subtotal</th><th>Remove</th></tr>
        <asp:Repeater ID="_rptShoppingCart" runat="server">
            <ItemTemplate>
                <tr>
                    <td><img src='<%# GetProductImageUrl(Eval("ImageUrl") as string) %>' alt="" width="60" /></td>
                    <td><a href='<%# GetProductURL(Eval("PostId")) %>'><%# Eval("Title") %></a> <%# Eval("OptionName") %>
                        <asp:Label ID="lblShoppingCartItemID" runat="server" Visible="false" Text='<%# Eval("OrderDetailId") %>' /></td>
                    <td><%# ReturnCurrency() %><%# Eval("Price", "{0:0.00}") %></td>
                    <td><asp:TextBox ID="txtQuantity" runat="server" Columns="4" Text='<%# Eval("Quantity", "{0:0.##}") %>' />
                        <asp:Panel ID="pnlWarnings" runat="server" Visible="false"><asp:Label ID="lblWarning" runat="server" /></asp:Panel></td>
                    <td><%# ReturnCurrency() %><%# GetShoppingCartItemSubTotalString(Eval("Price"), Eval("Quantity")) %></td>
                    <td><asp:CheckBox ID="cbRemoveFromCart" runat="server" /></td>
                </tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <table class="OrderSummary">
        <tr><td>Subtotal</td><td><asp:Label ID="_lblSubTotalAmount" runat="server" /></td></tr>
        <tr><td>Shipping</td><td><asp:Label ID="_lblShippingAmount" runat="server" /></td></tr>
        <tr id="_trTaxes" runat="server"><td>Tax (<asp:Label ID="_lblTaxPercentValue" runat="server" />%)</td><td><asp:Label ID="_lblTotalTaxAmount" runat="server" /></td></tr>
        <tr><td>Total</td><td><asp:Label ID="_lblTotalAmount" runat="server" /></td></tr>
    </table>
    <asp:Button ID="_btnUpdate" runat="server" Text="Update cart" />
    <asp:Button ID="_btnContinueShopping" runat="server" Text="Continue shopping" />
    <asp:Button ID="_btnCheckout" runat="server" Text="Checkout" />
</asp:Panel>
<asp:Button ID="_btnContinueShopping2" runat="server" Text="Continue shopping" />
