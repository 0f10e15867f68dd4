<%@ Control Language="C#" AutoEventWireup="false" Inherits="DotNetNuke.UI.UserControls.TextEditor" %>
<asp:TextBox ID="txtDesktopHTML" runat="server" TextMode="MultiLine" Rows="10" Columns="80" />
