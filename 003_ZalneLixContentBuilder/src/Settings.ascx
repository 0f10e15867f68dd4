<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.CB_AuthorsBrowserSettings" %>
<table>
    <tr><td>Width</td><td><asp:TextBox ID="txtWidth" runat="server" Columns="6" /></td></tr>
    <tr><td>Height</td><td><asp:TextBox ID="txtHeight" runat="server" Columns="6" /></td></tr>
    <tr><td>Page size</td><td><asp:TextBox ID="txtPageSize" runat="server" Columns="4" /></td></tr>
    <tr>
        <td>Search operator</td>
        <td>
            <asp:RadioButtonList ID="rblSearchOperator" runat="server" RepeatDirection="Horizontal">
                <asp:ListItem Value="AND" />
                <asp:ListItem Value="OR" />
            </asp:RadioButtonList>
        </td>
    </tr>
</table>
<asp:RadioButtonList ID="rblDetailView" runat="server" />
<asp:RadioButtonList ID="rblAllowEdit" runat="server" />
<asp:Table ID="mainTable" runat="server">
    <asp:TableHeaderRow>
        <asp:TableHeaderCell>Shown field</asp:TableHeaderCell>
        <asp:TableHeaderCell>Characters</asp:TableHeaderCell>
        <asp:TableHeaderCell>Search 1<br /><asp:LinkButton ID="unselect1" runat="server" /></asp:TableHeaderCell>
        <asp:TableHeaderCell>Search 2<br /><asp:LinkButton ID="unselect2" runat="server" /></asp:TableHeaderCell>
        <asp:TableHeaderCell>Search 3<br /><asp:LinkButton ID="unselect3" runat="server" /></asp:TableHeaderCell>
    </asp:TableHeaderRow>
</asp:Table>
<asp:HyperLink ID="HyperLink1" runat="server" />
<p>
    <asp:LinkButton ID="lnkUpdate" runat="server" />
    <asp:LinkButton ID="lnkCancel" runat="server" />
</p>
