<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.CB_EmailTemplateEdit" %>
<%@ Register TagPrefix="dnn" TagName="TextEditor" Src="~/controls/TextEditor.ascx" %>
<asp:Panel ID="pnlAdmin" runat="server">
    <p>Template name: <asp:TextBox ID="txtTemplateName" runat="server" /></p>
    <p>Subject: <asp:TextBox ID="txtSubject" runat="server" Columns="60" /></p>
    <p>Text body:<br /><asp:TextBox ID="editBodyText" runat="server" TextMode="MultiLine" Rows="8" Columns="80" /></p>
    <p>HTML body:<br /><dnn:TextEditor ID="editBodyHtml" runat="server" /></p>
    <p>Variables: %UserName%, %PortalName%, %ArticlesList%, %Date%, %LongDate%</p>
    <p>
        <asp:LinkButton ID="cmdUpdate" runat="server" Text="Update" OnClick="cmdUpdate_Click" />
        <asp:LinkButton ID="cmdCancel" runat="server" Text="Cancel" OnClick="cmdCancel_Click" />
        <asp:LinkButton ID="btnGetDefaultTemplate" runat="server" Text="Default template" OnClick="btnGetDefaultTemplate_Click" />
    </p>
</asp:Panel>
