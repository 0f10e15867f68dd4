<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.CB.Store.UI.StoreSettingsControls.OtherSettings" %>
<table>
    <tr><td>Licence requests on</td><td><asp:CheckBox ID="_chkEnableLicenseFusionAdaptor" runat="server" /></td></tr>
    <tr><td>Licence key</td><td><asp:TextBox ID="_txtLicenseFusionKey" runat="server" Columns="50" /></td></tr>
</table>
<asp:LinkButton ID="_lnkUpdate" runat="server" Text="Update" />
<asp:LinkButton ID="_lnkCancel" runat="server" Text="Cancel" CausesValidation="false" />
