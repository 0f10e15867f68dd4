<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.CB.Store.UI.StoreSettingsControls.PayPalSettings" %>
<table>
    <tr><td>Use the sandbox</td><td><asp:CheckBox ID="_chkUseSandbox" runat="server" /></td></tr>
    <tr><td>PayPal ID</td><td><asp:TextBox ID="_txbPayPalID" runat="server" /></td></tr>
    <tr><td>Verification URL</td><td><asp:TextBox ID="_txbPayPalVerificationURL" runat="server" Columns="60" /></td></tr>
    <tr><td>Payment URL</td><td><asp:TextBox ID="_txbPayPalPaymentURL" runat="server" Columns="60" /></td></tr>
    <tr><td>Currency</td><td><asp:TextBox ID="_txbPayPalCurrency" runat="server" Columns="6" /></td></tr>
    <tr><td>Language</td><td><asp:TextBox ID="txtPayPalLanguage" runat="server" Columns="6" /></td></tr>
</table>
<asp:LinkButton ID="_lnkSave" runat="server" Text="Save" />
