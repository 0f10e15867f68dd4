<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.UserControls.CommentTemplateEdit" %>
<%@ Register TagPrefix="dnn" TagName="Label" Src="~/controls/LabelControl.ascx" %>
<%@ Register TagPrefix="dnn" TagName="TextEditor" Src="~/controls/TextEditor.ascx" %>
<table>
    <tr>
        <td><dnn:Label ID="lblTemplateName" runat="server" Text="Template Name" /></td>
        <td><asp:TextBox ID="txtTemplateName" runat="server" /> <asp:LinkButton ID="lnkSaveTemplate" runat="server" Visible="false" /></td>
    </tr>
    <tr>
        <td>Main Template</td>
        <td><dnn:TextEditor ID="txtMainTemplate" runat="server" /></td>
        <td valign="top"><asp:Panel ID="pnlDataFields" runat="server" /></td>
    </tr>
    <tr>
        <td><dnn:Label ID="lblcommentTemplate" runat="server" Text="Comment Template" /></td>
        <td><dnn:TextEditor ID="txtTemplate" runat="server" /></td>
        <td valign="top"><asp:Panel ID="pnlFields" runat="server" /></td>
    </tr>
    <tr>
        <td>Page Size</td>
        <td><asp:TextBox ID="txtPageSize" runat="server" Columns="4" /></td>
    </tr>
    <tr>
        <td>Paging Enabled</td>
        <td><asp:CheckBox ID="chkPagingEnabled" runat="server" /></td>
    </tr>
</table>
<p>
    <asp:LinkButton ID="lnkUpdate" runat="server" Text="Update" />
    <asp:LinkButton ID="lnkCancel" runat="server" Text="Cancel" />
</p>
