<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.UserControls.CB_ProductOptions" %>
SKU: <asp:Label ID="_lblProductSKU" runat="server" />
Price: <asp:Label ID="_lblPrice" runat="server" />
Sale price: <asp:Label ID="_lblSalePrice" runat="server" />
<asp:RadioButtonList ID="_rblProductOptions" runat="server" />
<asp:ImageButton ID="_imgAddToCart" runat="server" AlternateText="Add to cart" />
