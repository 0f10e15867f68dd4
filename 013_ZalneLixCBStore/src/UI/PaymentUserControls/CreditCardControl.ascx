<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.CB.Store.UI.PaymentUserControls.CreditCardControl" %>
<table class="CreditCard">
    <tr><td>Card type</td><td><asp:DropDownList ID="_ddlCreditCards" runat="server" /></td></tr>
    <tr><td>Name on the card</td><td><asp:TextBox ID="creditCardName" runat="server" />
        <asp:RequiredFieldValidator ID="CCNameValidator" runat="server" ControlToValidate="creditCardName" Text="*" ErrorMessage="Enter the name on the card" Display="Dynamic" /></td></tr>
    <tr><td>Card number</td><td><asp:TextBox ID="creditCardNumber" runat="server" />
        <asp:RequiredFieldValidator ID="CCRequiredValidator" runat="server" ControlToValidate="creditCardNumber" Text="*" ErrorMessage="Enter the card number" Display="Dynamic" />
        <asp:Label ID="_lblWarning" runat="server" CssClass="NormalRed" /></td></tr>
    <tr><td>Expires</td><td><asp:DropDownList ID="creditCardExpireMonth" runat="server" /> / <asp:DropDownList ID="creditCardExpireYear" runat="server" /></td></tr>
    <tr><td>CVV2</td><td><asp:TextBox ID="creditCardCVV2" runat="server" Columns="4" />
        <asp:RequiredFieldValidator ID="rfvCVV2" runat="server" ControlToValidate="creditCardCVV2" Text="*" ErrorMessage="Enter the CVV2 code" Display="Dynamic" /></td></tr>
</table>
