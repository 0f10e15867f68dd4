<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.CB_TickerViewOptions" %>
<%@ Register TagPrefix="dnn" TagName="Label" Src="~/controls/LabelControl.ascx" %>
<%@ Register TagPrefix="cart" Namespace="ZalneLix.CB.ComponentArt.Web.UI" Assembly="ZalneLix.CB.ComponentArt.Web.UI" %>
<table>
    <tr>
        <td><dnn:Label ID="lblView" runat="server" Text="Number of articles" ControlName="txtNumberOfArts" /></td>
        <td>
            <asp:TextBox ID="txtNumberOfArts" runat="server" Columns="5" Text="10" />
            <asp:RequiredFieldValidator ID="reqNumberOfArts" runat="server" ControlToValidate="txtNumberOfArts" ErrorMessage="Required" Display="Dynamic" />
            <asp:CompareValidator ID="cmpNumberOfArts" runat="server" ControlToValidate="txtNumberOfArts" Operator="DataTypeCheck" Type="Integer" ErrorMessage="Enter a number" Display="Dynamic" />
            <asp:RadioButtonList ID="rblTypeOfDisplay" runat="server">
                <asp:ListItem Value="LatestX" Text="Latest" Selected="true" />
                <asp:ListItem Value="MostVisitedX" Text="Most visited" />
                <asp:ListItem Value="TopRatedX" Text="Top rated" />
            </asp:RadioButtonList>
        </td>
    </tr>
    <tr>
        <td><dnn:Label ID="lblWidth" runat="server" Text="Width" ControlName="txtWidth" /></td>
        <td>
            <asp:TextBox ID="txtWidth" runat="server" Columns="5" />
            <asp:RequiredFieldValidator ID="reqWidth" runat="server" ControlToValidate="txtWidth" ErrorMessage="Required" Display="Dynamic" />
            <asp:CompareValidator ID="cmpWidth" runat="server" ControlToValidate="txtWidth" Operator="DataTypeCheck" Type="Integer" ErrorMessage="Enter a number" Display="Dynamic" />
        </td>
    </tr>
    <tr>
        <td><dnn:Label ID="lblHeight" runat="server" Text="Height" ControlName="txtHeight" /></td>
        <td>
            <asp:TextBox ID="txtHeight" runat="server" Columns="5" />
            <asp:RequiredFieldValidator ID="reqHeight" runat="server" ControlToValidate="txtHeight" ErrorMessage="Required" Display="Dynamic" />
            <asp:CompareValidator ID="cmpHeight" runat="server" ControlToValidate="txtHeight" Operator="DataTypeCheck" Type="Integer" ErrorMessage="Enter a number" Display="Dynamic" />
        </td>
    </tr>
    <tr>
        <td><dnn:Label ID="lblRotationType" runat="server" Text="Rotation type" /></td>
        <td>
            <asp:RadioButton ID="rbSimpleRotator" runat="server" GroupName="RotationType" Checked="true" /><dnn:Label ID="lblSimpleRotator" runat="server" Text="Simple rotator" ControlName="rbSimpleRotator" /><br />
            <asp:RadioButton ID="rbRotatorWithTickers" runat="server" GroupName="RotationType" /><dnn:Label ID="lblRotatorWithTickers" runat="server" Text="Rotator with tickers" ControlName="rbRotatorWithTickers" /><br />
            <asp:RadioButton ID="rbVerticalHeadlinesRotator" runat="server" GroupName="RotationType" /><dnn:Label ID="lblVerticalHeadlinesRotator" runat="server" Text="Vertical headlines" ControlName="rbVerticalHeadlinesRotator" /><br />
            <asp:RadioButton ID="rbHorizontalHeadlinesRotator" runat="server" GroupName="RotationType" /><dnn:Label ID="lblHorizontalHeadlinesRotator" runat="server" Text="Horizontal headlines" ControlName="rbHorizontalHeadlinesRotator" />
        </td>
    </tr>
    <tr>
        <td>Show</td>
        <td>
            <asp:CheckBox ID="chbShowAutor" runat="server" Text="Author" />
            <asp:CheckBox ID="chbShowDate" runat="server" Text="Date" />
            <asp:CheckBox ID="chbShowDescription" runat="server" Text="Description" />
        </td>
    </tr>
    <tr>
        <td><dnn:Label ID="lblCategories" runat="server" Text="Categories" /></td>
        <td>
            <cart:CallBack ID="tvCategoriesCallback" runat="server">
                <asp:PlaceHolder ID="PlaceHolder1" runat="server">
                    <cart:TreeView ID="tvCategories" runat="server" />
                </asp:PlaceHolder>
            </cart:CallBack>
        </td>
    </tr>
</table>
<p>
    <asp:LinkButton ID="cmdUpdate" runat="server" Text="Update" />
    <asp:LinkButton ID="cmdCancel" runat="server" Text="Cancel" CausesValidation="false" />
</p>
<script type="text/javascript">
    function <%= tvCategoriesCallback.ClientID %>CategoriesTreeNodeSelect(node) { <%= tvCategoriesCallback.ClientID %>.callback(node.Value); }
</script>
