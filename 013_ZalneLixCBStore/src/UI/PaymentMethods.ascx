<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.CB.Store.UI.PaymentMethods" %>
<%@ Register TagPrefix="store" TagName="OrderProgress" Src="UserControls/OrderProgressControl.ascx" %>
<store:OrderProgress ID="_ctlOrderProgressControl" runat="server" />
<asp:RadioButtonList ID="rbPaymentMethods" runat="server">
    <asp:ListItem Value="CreditCard" Text="Credit card" />
    <asp:ListItem Value="PayPal" Text="PayPal" />
    <asp:ListItem Value="CashOnDelivery" Text="Cash on delivery" />
</asp:RadioButtonList>
<asp:Button ID="btnNextStep" runat="server" OnClick="btnNextStep_Click" />
