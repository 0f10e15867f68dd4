<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.UserControls.CB_GS_ListView" %>
<%@ Register TagPrefix="cart" Namespace="ZalneLix.CB.ComponentArt.Web.UI" Assembly="ZalneLix.CB.ComponentArt.Web.UI" %>
<%@ Register TagPrefix="dnn" TagName="Label" Src="~/controls/LabelControl.ascx" %>
<dnn:Label ID="lblClassification" runat="server" />
<table>
    <tr><td><dnn:Label ID="lblShowComments" runat="server" Text="Show Comments" /></td><td><asp:CheckBox ID="chbShowComments" runat="server" /></td></tr>
    <tr><td><dnn:Label ID="lblRatingsOnOff" runat="server" Text="Ratings On" /></td><td><asp:CheckBox ID="chbRatingsOnOff" runat="server" /></td></tr>
    <tr><td><dnn:Label ID="lblAddNewArticleRoles" runat="server" Text="Add New Article Roles" /></td><td><asp:ListBox ID="lstAddNewArticleRoles" runat="server" SelectionMode="Multiple" Rows="4" /></td></tr>
    <tr><td><dnn:Label ID="lblEditArticlesRoles" runat="server" Text="Edit Articles Roles" /></td><td><asp:ListBox ID="lstEditArticlesRoles" runat="server" SelectionMode="Multiple" Rows="4" /></td></tr>
    <tr><td><dnn:Label ID="lblApproveArticlesRoles" runat="server" Text="Approve Articles Roles" /></td><td><asp:ListBox ID="lstApproveArticlesRoles" runat="server" SelectionMode="Multiple" Rows="4" /></td></tr>
    <tr><td><dnn:Label ID="lblDeleteArticlesRoles" runat="server" Text="Delete Articles Roles" /></td><td><asp:ListBox ID="lstDeleteArticlesRoles" runat="server" SelectionMode="Multiple" Rows="4" /></td></tr>
    <tr><td><dnn:Label ID="lblPublishArticlesRoles" runat="server" Text="Publish Articles Roles" /></td><td><asp:ListBox ID="lstPublishArticlesRoles" runat="server" SelectionMode="Multiple" Rows="4" /></td></tr>
    <tr><td><dnn:Label ID="lblCommentsRoles" runat="server" Text="Comments Roles" /></td><td><asp:ListBox ID="lstCommentsRoles" runat="server" SelectionMode="Multiple" Rows="4" /></td></tr>
    <tr><td><dnn:Label ID="lblRatingRoles" runat="server" Text="Rating Roles" /></td><td><asp:ListBox ID="lstRatingRoles" runat="server" SelectionMode="Multiple" Rows="4" /></td></tr>
    <tr><td>View Articles Roles</td><td><asp:ListBox ID="lstViewArticlesRoles" runat="server" SelectionMode="Multiple" Rows="4" /></td></tr>
    <tr><td>View Subscriber Roles</td><td><asp:ListBox ID="lstViewSubscriberRoles" runat="server" SelectionMode="Multiple" Rows="4" /></td></tr>
    <tr><td>Editing Comments Roles</td><td><asp:ListBox ID="lstEditingComments" runat="server" SelectionMode="Multiple" Rows="4" /></td></tr>
</table>
<cart:CallBack ID="UpdateCallback" runat="server"><asp:PlaceHolder ID="pcSaveMessage" runat="server" /></cart:CallBack>
<asp:LinkButton ID="cmdUpdate" runat="server" Text="Update" />
