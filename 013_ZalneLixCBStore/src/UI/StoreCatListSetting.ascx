<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.CB.Store.UI.StoreCatListSetting" %>
<%@ Register TagPrefix="cart" Namespace="ZalneLix.CB.ComponentArt.Web.UI" Assembly="ZalneLix.CB.ComponentArt.Web.UI" %>
Categories: <asp:DropDownList ID="_ddlDefaultCategory" runat="server" />
<cart:TreeView ID="_tvNew" runat="server" WebService="ZalneLix.ContentBuilder.CB_RolesService" WebServiceMethod="BuildCategoriesTreeSettings" ClientSideOnNodeCheckChanged="SetNodeCheckedUncheckedSettings" />
<asp:LinkButton ID="_cmdUpdate" runat="server" Text="Update" />
<asp:LinkButton ID="_cmdCancel" runat="server" Text="Cancel" CausesValidation="false" />
