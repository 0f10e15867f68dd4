<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.CB.Store.UI.StoreSettingsControls.AdditionalLinks" %>
<table>
    <tr><td>Sales agreement URL</td><td><asp:TextBox ID="_txtSalesAgreementUrl" runat="server" Columns="60" /></td></tr>
    <tr><td>License conditions URL</td><td><asp:TextBox ID="_txtLicenseConditionsUrl" runat="server" Columns="60" /></td></tr>
</table>
<asp:LinkButton ID="_lnkUpdate" runat="server" Text="Update" />
<asp:LinkButton ID="_lnkCancel" runat="server" Text="Cancel" CausesValidation="false" />
