<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.CB.Store.UI.PaymentOrder" %>
<%@ Register TagPrefix="store" TagName="OrderProgress" Src="UserControls/OrderProgressControl.ascx" %>
<%@ Register TagPrefix="store" TagName="CreditCard" Src="PaymentUserControls/CreditCardControl.ascx" %>
<store:OrderProgress ID="_ctlOrderProgressControl" runat="server" />
<store:CreditCard ID="_ctlCreditCardControl" runat="server" />
<asp:Literal ID="_litCashOnDelivery" runat="server" />
<asp:Literal ID="_litPayPal" runat="server" />
<asp:Button ID="btnNextStep" runat="server" OnClick="btnNextStep_Click" />
