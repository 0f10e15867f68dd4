<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.UserControls.CB_ArticleProductDiscountEdit" %>
<table>
    <tr><td>Name</td><td><asp:TextBox ID="_txtDiscountName" runat="server" /> <asp:Label ID="_lblInvalidDiscount" runat="server" CssClass="NormalRed" /></td></tr>
    <tr><td>Code</td><td><asp:TextBox ID="_txtDiscountCode" runat="server" /></td></tr>
    <tr><td>Amount</td><td><asp:TextBox ID="_txbPrice" runat="server" />
        <asp:RadioButtonList ID="_rblType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="%" Selected="True">%</asp:ListItem>
            <asp:ListItem Value="$">Amount</asp:ListItem>
        </asp:RadioButtonList></td></tr>
    <tr><td>Applies to</td><td>
        <asp:RadioButton ID="_rbAppliedToUser" runat="server" GroupName="AppliedTo" Text="User" /> <asp:DropDownList ID="_ddlUsers" runat="server" />
        <asp:RadioButton ID="_rbAppliedToRole" runat="server" GroupName="AppliedTo" Text="Role" /> <asp:DropDownList ID="_ddlRoles" runat="server" /></td></tr>
    <tr><td>Options</td><td>
        <asp:RadioButton ID="_rbGlobalAll" runat="server" GroupName="Global" Text="All" Checked="true" />
        <asp:RadioButton ID="_rbGlobalSelectedOption" runat="server" GroupName="Global" Text="Option" /> <asp:DropDownList ID="_ddlProductOptions" runat="server" /></td></tr>
    <tr><td>Start</td><td><asp:TextBox ID="_txtStart" runat="server" /> <asp:HyperLink ID="cmdStart" runat="server" Text="Calendar" /></td></tr>
    <tr><td>Stop</td><td><asp:TextBox ID="_txtStop" runat="server" /> <asp:HyperLink ID="cmdStop" runat="server" Text="Calendar" /></td></tr>
</table>
<asp:LinkButton ID="_btnSave" runat="server" /> <asp:LinkButton ID="_btnCancel" runat="server" CausesValidation="false" />
