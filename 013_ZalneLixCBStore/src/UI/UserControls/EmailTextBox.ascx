<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.CB.Store.UI.UserControls.EmailTextBox" %>
<asp:TextBox ID="_txtValue" runat="server" />
<asp:RequiredFieldValidator ID="_rfvValue" runat="server" ControlToValidate="_txtValue" Text="*" ErrorMessage="Required" Display="Dynamic" />
<asp:RegularExpressionValidator ID="_revValue" runat="server" ControlToValidate="_txtValue" ValidationExpression="^[^@\s]+@[^@\s]+\.[^@\s]+$" Display="Dynamic" />
