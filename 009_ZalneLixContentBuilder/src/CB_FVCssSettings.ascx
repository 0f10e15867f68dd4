<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.CB_FVCssSettings" %>
<asp:Panel ID="pnlAdmin" runat="server">
    Style sheet<br />
    <asp:ListBox ID="lbxTemplates" runat="server" Rows="5" /><br />
    <asp:LinkButton ID="btnAddTemplate" runat="server" Text="Add" OnClick="btnAddTemplate_Click" />
    <asp:LinkButton ID="btnEditTemplate" runat="server" Text="Edit" OnClick="btnEditTemplate_Click" />
    <asp:LinkButton ID="btnDeleteTemplate" runat="server" Text="Delete" OnClick="btnDeleteTemplate_Click" /><br />
    <asp:LinkButton ID="lnkUpdate" runat="server" Text="Update" />
    <asp:LinkButton ID="cmdCancel" runat="server" Text="Cancel" OnClick="cmdCancel_Click" />
</asp:Panel>
