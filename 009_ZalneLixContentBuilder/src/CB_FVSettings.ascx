<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.CB_FVSettings" %>
<asp:Panel ID="pnlAdmin" runat="server">
    <table>
        <tr><td>Comments template</td><td><asp:ListBox ID="lbxTemplates" runat="server" Rows="5" /></td></tr>
        <tr><td>Related content shows as</td><td>
            <asp:RadioButtonList ID="_rblShowRelatedTemplatesList" runat="server">
                <asp:ListItem Value="GridView" Text="Lists" Selected="True" />
                <asp:ListItem Value="Template" Text="Related content template" />
            </asp:RadioButtonList></td></tr>
        <tr><td>Related content template</td><td><asp:ListBox ID="lbxRelatedTemplates" runat="server" Rows="5" /></td></tr>
    </table>
    <asp:LinkButton ID="lnkUpdate" runat="server" Text="Update" />
    <asp:LinkButton ID="cmdCancel" runat="server" Text="Cancel" OnClick="cmdCancel_Click" />
</asp:Panel>
