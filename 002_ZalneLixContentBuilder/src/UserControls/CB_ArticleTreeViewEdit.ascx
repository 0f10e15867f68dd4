<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.UserControls.CB_ArticleTreeViewEdit" %>
<%@ Register TagPrefix="dnn" TagName="Label" Src="~/controls/LabelControl.ascx" %>
<%@ Register TagPrefix="cart" Namespace="ZalneLix.CB.ComponentArt.Web.UI" Assembly="ZalneLix.CB.ComponentArt.Web.UI" %>
<dnn:Label ID="pl_Tv" runat="server" />
<cart:TreeView ID="_tvNew" runat="server" WebService="ZalneLix.ContentBuilder.CB_RolesService" WebServiceMethod="BuildCategoriesTree" ClientSideOnNodeCheckChanged="SetNodeCheckedUnchecked" />
<cart:TreeView ID="_tvAuth" runat="server" WebService="ZalneLix.ContentBuilder.CB_RolesService" WebServiceMethod="BuildAuthorsTree" ClientSideOnNodeCheckChanged="SetAuthorNodeCheckedUnchecked" />
