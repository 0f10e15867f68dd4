<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.CB_LVTemplateEdit" %>
<%@ Register TagPrefix="dnn" TagName="Label" Src="~/controls/LabelControl.ascx" %>
<%@ Register TagPrefix="dnn" TagName="TextEditor" Src="~/controls/TextEditor.ascx" %>
<table>
    <tr>
        <td><dnn:Label ID="lblTemplateName" runat="server" Text="Template name" /></td>
        <td><asp:TextBox ID="txtTemplateName" runat="server" /> .tpl</td>
    </tr>
    <tr>
        <td>Main template</td>
        <td><dnn:TextEditor ID="txtMainTemplate" runat="server" /></td>
        <td><asp:Panel ID="pnlDataFields" runat="server" /></td>
    </tr>
    <tr>
        <td><dnn:Label ID="lblArticleTemplate" runat="server" Text="Article template" /></td>
        <td><dnn:TextEditor ID="txtTemplate" runat="server" /></td>
        <td><asp:Panel ID="pnlFields" runat="server" /></td>
    </tr>
</table>
<p>
    <asp:LinkButton ID="lnkSaveTemplate" runat="server" Visible="false" />
    <asp:LinkButton ID="lnkUpdate" runat="server" Text="Update" />
    <asp:LinkButton ID="lnkCancel" runat="server" Text="Cancel" />
</p>
