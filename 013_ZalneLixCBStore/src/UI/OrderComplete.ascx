<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.CB.Store.UI.OrderComplete" %>
<%@ Register TagPrefix="store" TagName="OrderProgress" Src="UserControls/OrderProgressControl.ascx" %>
<store:OrderProgress ID="_ctlOrderProgressControl" runat="server" />
<h3><asp:Literal ID="_litThanks" runat="server" /></h3>
<asp:Literal ID="_litConfirm" runat="server" />
