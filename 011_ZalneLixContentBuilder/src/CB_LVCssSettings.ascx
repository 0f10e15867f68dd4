<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.CB_LVCssSettings" %>
<asp:Panel ID="pnlAdmin" runat="server">
    <p>List style sheets:</p>
    <asp:ListBox ID="lbxTemplates" runat="server" Rows="8" />
    <p>
        <asp:LinkButton ID="btnAddTemplate" runat="server" Text="Add" OnClick="btnAddTemplate_Click" />
        <asp:LinkButton ID="btnEditTemplate" runat="server" Text="Edit" OnClick="btnEditTemplate_Click" />
        <asp:LinkButton ID="btnDeleteTemplate" runat="server" Text="Delete" OnClick="btnDeleteTemplate_Click" OnClientClick="return confirm('Delete this style sheet?');" />
    </p>
    <p>
        <asp:LinkButton ID="lnkUpdate" runat="server" Text="Update" />
        <asp:LinkButton ID="cmdCancel" runat="server" Text="Cancel" OnClick="cmdCancel_Click" />
    </p>
</asp:Panel>
