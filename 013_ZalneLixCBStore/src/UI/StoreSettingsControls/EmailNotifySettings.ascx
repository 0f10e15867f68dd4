<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.CB.Store.UI.StoreSettingsControls.EmailNotifySettings" %>
<table>
    <tr><td>Notify on orders</td><td><asp:CheckBox ID="_cbNotifEnabled" runat="server" /></td></tr>
    <tr><td>E-mail</td><td><asp:TextBox ID="_txbEmail" runat="server" />
        <asp:RequiredFieldValidator ID="_valEmail" runat="server" ControlToValidate="_txbEmail" ValidationGroup="NotifyEmail" Text="*" ErrorMessage="Enter an e-mail address" Display="Dynamic" />
        <asp:RegularExpressionValidator ID="_valEmail2" runat="server" ControlToValidate="_txbEmail" ValidationGroup="NotifyEmail" ValidationExpression="^[^@\s]+@[^@\s]+\.[^@\s]+$" Text="Wrong e-mail format" Display="Dynamic" />
        <asp:LinkButton ID="_lnkUpdateEmail" runat="server" Text="Add" ValidationGroup="NotifyEmail" OnClick="_lnkUpdateEmail_Click" /></td></tr>
    <tr><td>Notified</td><td><asp:ListBox ID="_lbcSubscriptions" runat="server" Rows="5" />
        <asp:ImageButton ID="_imgDeleteSubscription" runat="server" AlternateText="Remove" CausesValidation="false" OnClick="_imgDeleteSubscription_Click" /></td></tr>
</table>
<asp:LinkButton ID="_lnkUpdate" runat="server" Text="Update" />
<asp:LinkButton ID="_lnkCancel" runat="server" Text="Cancel" CausesValidation="false" />
