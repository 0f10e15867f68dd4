<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.CB.Store.UI.StoreSettingsControls.RequiredAddressFields" %>
Required address fields: <asp:CheckBoxList ID="_cbxlstFields" runat="server" />
<asp:TextBox ID="_txtCurrency" runat="server" Visible="false" />
<asp:LinkButton ID="_lnkUpdate" runat="server" Text="Update" />
<asp:LinkButton ID="_lnkCancel" runat="server" Text="Cancel" CausesValidation="false" />
