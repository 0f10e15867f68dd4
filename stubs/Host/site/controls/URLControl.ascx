<%@ Control Language="C#" AutoEventWireup="false" Inherits="DotNetNuke.UI.UserControls.UrlControl" %>
<asp:TextBox ID="txtUrl" runat="server" Columns="60" /> <asp:CheckBox ID="chkNewWindow" runat="server" Text="Open in new window" />
