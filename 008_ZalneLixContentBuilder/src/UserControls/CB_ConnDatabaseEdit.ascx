<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.UserControls.CB_ConnDatabaseEdit" %>
<%@ Register TagPrefix="dnn" TagName="Label" Src="~/controls/LabelControl.ascx" %>
<%@ Register TagPrefix="cart" Namespace="ZalneLix.CB.ComponentArt.Web.UI" Assembly="ZalneLix.CB.ComponentArt.Web.UI" %>
<table>
    <tr>
        <td><dnn:Label ID="plEditText" runat="server" Text="Source name" ControlName="txtEditText" /></td>
        <td>
            <asp:TextBox ID="txtEditText" runat="server" />
            <asp:RequiredFieldValidator ID="reqvalName" runat="server" ValidationGroup="ExtSource" ControlToValidate="txtEditText" ErrorMessage="Enter a name" Display="Dynamic" />
        </td>
    </tr>
    <tr>
        <td><dnn:Label ID="plDefinedConnections" runat="server" Text="Connection" /></td>
        <td>
            <cart:CallBack ID="connectionsCallback" runat="server">
                <asp:PlaceHolder ID="PlaceHolder1" runat="server">
                    <asp:ListBox ID="lbxDefinedConnections" runat="server" Rows="4" onchange="connDatabase(this.value)" /><br />
                    <dnn:Label ID="plConnectionName" runat="server" Text="Connection name" ControlName="txtConnectionName" />
                    <asp:TextBox ID="txtConnectionName" runat="server" />
                    <asp:RequiredFieldValidator ID="reqConnectionName" runat="server" ValidationGroup="Connection" ControlToValidate="txtConnectionName" ErrorMessage="Enter a connection name" Display="Dynamic" /><br />
                    <asp:RadioButton ID="rbLocal" runat="server" GroupName="Location" Text="This site's database server" onclick="connDatabase('LISTDB:')" />
                    <asp:RadioButton ID="rbRemote" runat="server" GroupName="Location" Text="Connection string:" />
                    <asp:TextBox ID="txtConnectionstring" runat="server" Columns="60" /><br />
                    <asp:ListBox ID="lbxDataBases" runat="server" Rows="4" onchange="tablesList('DATABASE:' + this.value + ':' + this.options[this.selectedIndex].text)" />
                </asp:PlaceHolder>
            </cart:CallBack>
        </td>
    </tr>
    <tr>
        <td></td>
        <td>
            <asp:PlaceHolder ID="PlaceHolder3" runat="server">
                <asp:LinkButton ID="cmdConnectToDatabase" runat="server" ValidationGroup="Connection" Text="Connect to database" />
                <asp:Label ID="lblWarning" runat="server" />
            </asp:PlaceHolder>
        </td>
    </tr>
    <tr>
        <td><dnn:Label ID="lbTables" runat="server" Text="Tables and columns" /></td>
        <td>
            <cart:CallBack ID="tablesListCallback" runat="server">
                <asp:PlaceHolder ID="PlaceHolder2" runat="server">
                    <asp:ListBox ID="lbxTables" runat="server" Rows="6" onchange="tablesList('TABLE:' + this.value)" />
                    <asp:ListBox ID="lbxColumns" runat="server" Rows="6" onchange="tablesList('COLUMN:' + this.value)" />
                </asp:PlaceHolder>
            </cart:CallBack>
            <asp:Button ID="btnSelectColumns" runat="server" Text="Select columns" OnClientClick="if (window.selectWizard) selectWizard('ADD_SELECT', ''); return false;" />
        </td>
    </tr>
</table>
<script type="text/javascript">
    function connDatabase(parameter) { <%= connectionsCallback.ClientID %>.callback(parameter); }
    function tablesList(parameter) { <%= tablesListCallback.ClientID %>.callback(parameter); }
</script>
