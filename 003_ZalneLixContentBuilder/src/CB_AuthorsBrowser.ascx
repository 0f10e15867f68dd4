<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.CB_AuthorsBrowser" %>
<%@ Register TagPrefix="cart" Namespace="ZalneLix.CB.ComponentArt.Web.UI" Assembly="ZalneLix.CB.ComponentArt.Web.UI" %>
<script type="text/javascript">
    function AuthorsSearch() {
        var rows = [['<%= ddSearch1.ClientID %>', '<%= ddOperator1.ClientID %>', '<%= txtSearch1.ClientID %>'],
                    ['<%= ddSearch2.ClientID %>', '<%= ddOperator2.ClientID %>', '<%= txtSearch2.ClientID %>'],
                    ['<%= ddSearch3.ClientID %>', '<%= ddOperator3.ClientID %>', '<%= txtSearch3.ClientID %>']];
        var filter = [];
        for (var i = 0; i < rows.length; i++) {
            var field = document.getElementById(rows[i][0]);
            if (!field) continue;
            var value = document.getElementById(rows[i][2]).value;
            filter.push(field.value + ';' + document.getElementById(rows[i][1]).value + ';' + (value == '' ? '_#CLEAR#_' : value));
        }
        var arg = 'filter:' + filter.join('|');
        <%= Page.ClientScript.GetPostBackEventReference(grdAuthors, "ARG").Replace("'ARG'", "arg") %>;
    }
</script>
<table>
    <tr>
        <td id="tdSearch" runat="server" valign="top">
            <table>
                <tr id="tr1" runat="server"><td><asp:DropDownList ID="ddSearch1" runat="server" /> <asp:DropDownList ID="ddOperator1" runat="server" /> <asp:TextBox ID="txtSearch1" runat="server" /></td></tr>
                <tr id="tr2" runat="server"><td><asp:DropDownList ID="ddSearch2" runat="server" /> <asp:DropDownList ID="ddOperator2" runat="server" /> <asp:TextBox ID="txtSearch2" runat="server" /></td></tr>
                <tr id="tr3" runat="server"><td><asp:DropDownList ID="ddSearch3" runat="server" /> <asp:DropDownList ID="ddOperator3" runat="server" /> <asp:TextBox ID="txtSearch3" runat="server" /></td></tr>
            </table>
            <input type="button" value="<%= _search %>" onclick="AuthorsSearch()" />
        </td>
    </tr>
</table>
<cart:Grid ID="grdAuthors" runat="server">
    <Levels><cart:GridLevel /></Levels>
</cart:Grid>
