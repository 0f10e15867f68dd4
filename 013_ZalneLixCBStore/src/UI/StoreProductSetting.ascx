<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.CB.Store.UI.StoreProductSetting" %>
<%@ Register TagPrefix="cart" Namespace="ZalneLix.CB.ComponentArt.Web.UI" Assembly="ZalneLix.CB.ComponentArt.Web.UI" %>
<table>
    <tr><td>Default category</td><td><asp:DropDownList ID="_ddlDefaultCategory" runat="server" /><cart:TreeView ID="_tvNew" runat="server" WebService="ZalneLix.ContentBuilder.CB_RolesService" WebServiceMethod="BuildCategoriesTreeSettings" ClientSideOnNodeCheckChanged="SetNodeCheckedUncheckedSettings" /></td></tr>
    <tr><td>Default category only</td><td><asp:CheckBox ID="_chkDefaultCategoryOnly" runat="server" /></td></tr>
    <tr><td>Products per page</td><td><asp:TextBox ID="_txtPageSize" runat="server" Columns="4" /></td></tr>
    <tr><td>Columns</td><td><asp:TextBox ID="_txtNumberOfColumns" runat="server" Columns="4" /></td></tr>
</table>
<asp:LinkButton ID="_cmdUpdate" runat="server" Text="Update" />
<asp:LinkButton ID="_cmdCancel" runat="server" Text="Cancel" CausesValidation="false" />
