<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.UserControls.CB_EmailSubscriptionSettings" %>
<%@ Register TagPrefix="dnn" TagName="Label" Src="~/controls/LabelControl.ascx" %>
<table>
    <tr>
        <td><dnn:Label ID="lblSelectEmailTemplate" runat="server" Text="E-mail Template" /></td>
        <td><asp:DropDownList ID="ddlEmailTemplates" runat="server" /></td>
    </tr>
    <tr>
        <td><dnn:Label ID="lblEmailFromAddress" runat="server" Text="E-mail From Address" /></td>
        <td><asp:TextBox ID="txtEmailFromAdress" runat="server" Columns="40" /></td>
    </tr>
</table>
<asp:LinkButton ID="cmdUpdate" runat="server" Text="Update" />
