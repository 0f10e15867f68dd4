<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.UserControls.CB_ArticleProductRolesEdit" %>
<%@ Register TagPrefix="dnn" TagName="Label" Src="~/controls/LabelControl.ascx" %>
<dnn:Label ID="pl_Chbx" runat="server" />
<asp:DropDownList ID="_ddlPortals" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="_ddlRoles" runat="server" />
expires in <asp:TextBox ID="_txtSubscriptionTime" runat="server" Columns="4" />
<asp:RadioButtonList ID="_rlbExpiryMonthYear" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
    <asp:ListItem Value="M" Selected="True">Months</asp:ListItem>
    <asp:ListItem Value="Y">Years</asp:ListItem>
</asp:RadioButtonList>
<asp:LinkButton ID="_lnkUpdate" runat="server" Text="Add" OnClick="_lnkUpdate_Click" />
<br /><asp:ListBox ID="_lbcArtRoles" runat="server" />
<asp:LinkButton ID="_lnkDelete" runat="server" Text="Delete" />
