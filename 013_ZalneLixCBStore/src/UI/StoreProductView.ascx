<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.CB.Store.UI.StoreProductView" %>
<%@ Register TagPrefix="store" TagName="ShoppingCartSimple" Src="UserControls/ShoppingCartSimple.ascx" %>
<store:ShoppingCartSimple ID="_ctlShoppingCartSimple" runat="server" />
<asp:HyperLink ID="_hlProductList" runat="server" Text="Back to the products" />
<asp:HyperLink ID="_hlEditProduct" runat="server" Text="Edit" Visible="false" />
<asp:Literal ID="_litTitle" runat="server" />
<asp:Image ID="_imgPhoto" runat="server" AlternateText="" />
<table class="Product">
    <tr><td>SKU</td><td><asp:Label ID="_lblSKU" runat="server" /></td></tr>
    <tr><td>Price</td><td><asp:Label ID="_lblPrice" runat="server" /></td></tr>
    <tr><td>Sale price</td><td><asp:Label ID="_lblSalePrice" runat="server" /></td></tr>
</table>
<asp:ImageButton ID="_imgAddToCart" runat="server" AlternateText="Add to cart" />
<asp:Literal ID="_litDescription" runat="server" />
<asp:Literal ID="_litFullInfo" runat="server" />
