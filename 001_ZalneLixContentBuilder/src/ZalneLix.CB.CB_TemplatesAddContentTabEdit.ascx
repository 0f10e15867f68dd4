<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.CB_TemplatesAddContentTabEdit" %>
<p>Tab Name: <asp:TextBox ID="txtTemplateName" runat="server" /></p>
<table>
    <tr>
        <td>Available Columns<br /><asp:ListBox ID="lbxAvailableColumns" runat="server" Rows="10" /></td>
        <td>
            <asp:ImageButton ID="btnRight" runat="server" ImageUrl="~/images/rt.gif" AlternateText="&gt;" /><br />
            <asp:ImageButton ID="btnLeft" runat="server" ImageUrl="~/images/lt.gif" AlternateText="&lt;" />
        </td>
        <td>Selected Columns<br /><asp:ListBox ID="lbxSelectedColumns" runat="server" Rows="10" /></td>
        <td>
            <asp:ImageButton ID="_btnUp" runat="server" ImageUrl="~/images/up.gif" AlternateText="Up" /><br />
            <asp:ImageButton ID="_btnDown" runat="server" ImageUrl="~/images/dn.gif" AlternateText="Down" />
        </td>
    </tr>
</table>
<p>
    <asp:LinkButton ID="lnkUpdate" runat="server" Text="Update" />
    <asp:LinkButton ID="lnkCancel" runat="server" Text="Cancel" />
</p>
