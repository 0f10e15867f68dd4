<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.CB.Store.UI.StoreCatList" %>
<%@ Register TagPrefix="cart" Namespace="ZalneLix.CB.ComponentArt.Web.UI" Assembly="ZalneLix.CB.ComponentArt.Web.UI" %>
<cart:SiteMap ID="_ctlSiteMap" runat="server" />
<asp:GridView ID="_grdList" runat="server" />
