<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.CB.Store.UI.OrderConfirm" %>
<%@ Register TagPrefix="store" TagName="OrderProgress" Src="UserControls/OrderProgressControl.ascx" %>
<store:OrderProgress ID="_ctlOrderProgressControl" runat="server" />
<asp:CheckBox ID="_chkAcceptTerms" runat="server" /> <asp:Label ID="_lblAcceptTerms" runat="server" />
<asp:Button ID="btnNextStep" runat="server" OnClick="btnNextStep_Click" />
