<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.CB.Store.UI.StoreSettingsControls.CurrencySettings" %>
<table>
    <tr><td>Currency</td><td><asp:TextBox ID="_txtCurrency" runat="server" Columns="6" /></td></tr>
    <tr><td>Tax (%)</td><td><asp:TextBox ID="_txtDefineTax" runat="server" Columns="6" /></td></tr>
    <tr><td>Add tax</td><td><asp:CheckBox ID="_chkAddTax" runat="server" /></td></tr>
</table>
<asp:LinkButton ID="_lnkUpdate" runat="server" Text="Update" />
<asp:LinkButton ID="_lnkCancel" runat="server" Text="Cancel" CausesValidation="false" />
