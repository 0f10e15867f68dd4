<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.CB_EmailEditTemplates" %>
<asp:Panel ID="pnlAdmin" runat="server">
    <p><asp:ListBox ID="lbxTemplates" runat="server" Rows="8" /></p>
    <p>
        <asp:LinkButton ID="btnAddTemplate" runat="server" Text="Add" OnClick="btnAddTemplate_Click" />
        <asp:LinkButton ID="btnEditTemplate" runat="server" Text="Edit" OnClick="btnEditTemplate_Click" />
        <asp:LinkButton ID="btnDeleteTemplate" runat="server" Text="Delete" OnClick="btnDeleteTemplate_Click" />
        <asp:LinkButton ID="cmdCancel" runat="server" Text="Cancel" OnClick="cmdCancel_Click" />
    </p>
</asp:Panel>
