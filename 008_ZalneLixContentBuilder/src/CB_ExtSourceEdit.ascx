<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.CB_ExtSourceEdit" %>
<%@ Register TagPrefix="dnn" TagName="Label" Src="~/controls/LabelControl.ascx" %>
<%@ Register TagPrefix="cb" TagName="ConnDatabaseEdit" Src="UserControls/CB_ConnDatabaseEdit.ascx" %>
<%@ Register TagPrefix="cart" Namespace="ZalneLix.CB.ComponentArt.Web.UI" Assembly="ZalneLix.CB.ComponentArt.Web.UI" %>
<cb:ConnDatabaseEdit ID="ctlConnDatabase" runat="server" />
<table>
    <tr>
        <td><dnn:Label ID="lbQueryWizard" runat="server" Text="Query wizard" /></td>
        <td>
            <cart:CallBack ID="selectWizardCallback" runat="server">
                <asp:PlaceHolder ID="PlaceHolder1" runat="server">
                    Select columns: <asp:ListBox ID="lbxSelectedColumns" runat="server" Rows="5" onchange="selectWizard('SELECT', this.value)" />
                    Where column: <asp:ListBox ID="lbxWhereColumns" runat="server" Rows="5" onchange="selectWizard('WHERE', this.value)" />
                </asp:PlaceHolder>
            </cart:CallBack>
            <input type="button" value="Add checked columns to select" onclick="selectWizard('ADD_SELECT', '')" />
            <input type="button" value="Add checked column to where" onclick="selectWizard('ADD_WHERE', '')" />
            <br />
            <asp:DropDownList ID="ddlWhere" runat="server" onchange="selectWizard('DDL', this.value)">
                <asp:ListItem Value="equal" Text="equals" />
                <asp:ListItem Value="contains" Text="contains" />
            </asp:DropDownList>
            <asp:TextBox ID="txtWhereCondition" runat="server" />
            <asp:CheckBox ID="cbTop10Rows" runat="server" Text="Top 10 rows" />
            <asp:Button ID="Button1" runat="server" Text="Build query" CausesValidation="false" />
        </td>
    </tr>
    <tr>
        <td><dnn:Label ID="plQuery" runat="server" Text="Query" ControlName="txtQuery" /></td>
        <td>
            <asp:TextBox ID="txtQuery" runat="server" TextMode="MultiLine" Rows="6" Columns="80" />
            <asp:RequiredFieldValidator ID="reqvalQuery" runat="server" ValidationGroup="ExtSource" ControlToValidate="txtQuery" ErrorMessage="Enter a query" Display="Dynamic" />
        </td>
    </tr>
    <tr>
        <td><dnn:Label ID="plDescription" runat="server" Text="Description" ControlName="txtDescription" /></td>
        <td><asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" Rows="3" Columns="80" /></td>
    </tr>
</table>
<asp:GridView ID="GridView1" runat="server" Visible="false" />
<p>
    <asp:LinkButton ID="cmdUpdate" runat="server" ValidationGroup="ExtSource" Text="Update" />
    <asp:LinkButton ID="cmdCancel" runat="server" Text="Cancel" CausesValidation="false" />
    <asp:LinkButton ID="cmdPreview" runat="server" Text="Preview" CausesValidation="false" />
</p>
<script type="text/javascript">
    function selectWizard(action, value) { <%= selectWizardCallback.ClientID %>.callback(action + ':' + value); }
</script>
