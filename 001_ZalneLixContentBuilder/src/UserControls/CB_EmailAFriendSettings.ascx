<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.UserControls.CB_EmailAFriendSettings" %>
<%@ Register TagPrefix="dnn" TagName="Label" Src="~/controls/LabelControl.ascx" %>
<table>
    <tr>
        <td><dnn:Label ID="lblEmailFromAddress" runat="server" Text="E-mail From Address" /></td>
        <td><asp:TextBox ID="txtEmailFromAdress" runat="server" Columns="40" /></td>
    </tr>
    <tr>
        <td>E-mail a Friend Enabled</td>
        <td><asp:CheckBox ID="_chkEmailEnabled" runat="server" /></td>
    </tr>
</table>
<asp:LinkButton ID="cmdUpdate" runat="server" Text="Update" />
