<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.CB_LVCssEdit" %>
<%@ Register TagPrefix="dnn" TagName="Label" Src="~/controls/LabelControl.ascx" %>
<table>
    <tr>
        <td><dnn:Label ID="lblTemplateName" runat="server" Text="Style sheet name" /></td>
        <td><asp:TextBox ID="txtTemplateName" runat="server" /> .css</td>
    </tr>
    <tr>
        <td><dnn:Label ID="lblArticleTemplate" runat="server" Text="Style sheet" /></td>
        <td><asp:TextBox ID="txtCss" runat="server" TextMode="MultiLine" Rows="20" Columns="80" /></td>
    </tr>
</table>
<p>
    <asp:LinkButton ID="lnkUpdate" runat="server" Text="Update" />
    <asp:LinkButton ID="lnkCancel" runat="server" Text="Cancel" />
</p>
