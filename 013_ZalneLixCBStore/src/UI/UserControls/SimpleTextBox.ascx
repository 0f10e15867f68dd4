<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.CB.Store.UI.UserControls.SimpleTextBox" %>
<asp:TextBox ID="_txtValue" runat="server" />
<asp:RequiredFieldValidator ID="_rfvValue" runat="server" ControlToValidate="_txtValue" Text="*" ErrorMessage="Required" Display="Dynamic" />
