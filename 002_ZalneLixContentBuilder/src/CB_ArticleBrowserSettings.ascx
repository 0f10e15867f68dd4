<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.CB_ArticleBrowserSettings" %>
<table>
    <tr><td>Width</td><td><asp:TextBox ID="txtWidth" runat="server" /></td></tr>
    <tr><td>Height</td><td><asp:TextBox ID="txtHeight" runat="server" /></td></tr>
    <tr><td>Page size</td><td><asp:TextBox ID="txtPageSize" runat="server" /></td></tr>
</table>
<p>Columns (shown, width):</p>
<asp:PlaceHolder ID="_phColumns" runat="server" />
<p>
    <asp:LinkButton ID="lnkUpdate" runat="server" />
    <asp:LinkButton ID="lnkCancel" runat="server" />
</p>
