<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.UserControls.RelatedContentTemplatesSettings" %>
<asp:Panel ID="pnlAdmin" runat="server">
    Related Content Templates<br />
    <asp:ListBox ID="lbxTemplates" runat="server" Rows="8" Width="300" />
    <p>
        <asp:LinkButton ID="btnAddTemplate" runat="server" Text="Add" OnClick="btnAddTemplate_Click" />
        <asp:LinkButton ID="btnEditTemplate" runat="server" Text="Edit" OnClick="btnEditTemplate_Click" />
        <asp:LinkButton ID="btnDeleteTemplate" runat="server" Text="Delete" OnClick="btnDeleteTemplate_Click" />
        <asp:LinkButton ID="cmdCancel" runat="server" Text="Cancel" OnClick="cmdCancel_Click" />
    </p>
</asp:Panel>
