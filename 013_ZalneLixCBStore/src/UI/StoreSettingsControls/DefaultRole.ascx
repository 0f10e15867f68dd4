<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.CB.Store.UI.StoreSettingsControls.DefaultRole" %>
<table>
    <tr><td>Portal</td><td><asp:DropDownList ID="_ddlPortals" runat="server" AutoPostBack="true" /></td></tr>
    <tr><td>Default store role</td><td><asp:DropDownList ID="_ddlRoles" runat="server" /></td></tr>
</table>
<asp:LinkButton ID="_lnkUpdate" runat="server" Text="Update" />
<asp:LinkButton ID="_lnkCancel" runat="server" Text="Cancel" CausesValidation="false" />
