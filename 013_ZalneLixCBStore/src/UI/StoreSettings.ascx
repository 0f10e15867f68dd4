<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.CB.Store.UI.StoreSettings" %>
<%@ Register TagPrefix="cart" Namespace="ZalneLix.CB.ComponentArt.Web.UI" Assembly="ZalneLix.CB.ComponentArt.Web.UI" %>
<%@ Register TagPrefix="store" TagName="CurrencySettings" Src="StoreSettingsControls/CurrencySettings.ascx" %>
<%@ Register TagPrefix="store" TagName="ShippingMethodsView" Src="StoreSettingsControls/ShippingMethodsView.ascx" %>
<%@ Register TagPrefix="store" TagName="OrderStatus" Src="StoreSettingsControls/OrderStatus.ascx" %>
<%@ Register TagPrefix="store" TagName="PayPalSettings" Src="StoreSettingsControls/PayPalSettings.ascx" %>
<%@ Register TagPrefix="store" TagName="DefaultRole" Src="StoreSettingsControls/DefaultRole.ascx" %>
<%@ Register TagPrefix="store" TagName="RequiredAddressFields" Src="StoreSettingsControls/RequiredAddressFields.ascx" %>
<%@ Register TagPrefix="store" TagName="EmailNotifySettings" Src="StoreSettingsControls/EmailNotifySettings.ascx" %>
<%@ Register TagPrefix="store" TagName="AdditionalLinks" Src="StoreSettingsControls/AdditionalLinks.ascx" %>
<%@ Register TagPrefix="store" TagName="OtherSettings" Src="StoreSettingsControls/OtherSettings.ascx" %>
<cart:TabStrip ID="_tbstrMain" runat="server" MultiPageId="_mpMain">
    <Tabs>
        <cart:TabStripTab ID="tabCurrency" />
        <cart:TabStripTab ID="tabShipping" />
        <cart:TabStripTab ID="tabOrderStatus" />
        <cart:TabStripTab ID="tabPayPal" />
        <cart:TabStripTab ID="tabDefaultRole" />
        <cart:TabStripTab ID="tabAddressFields" />
        <cart:TabStripTab ID="tabEmail" />
        <cart:TabStripTab ID="tabLinks" />
        <cart:TabStripTab ID="tabOther" />
    </Tabs>
</cart:TabStrip>
<cart:MultiPage ID="_mpMain" runat="server">
    <cart:PageView ID="pvCurrency" runat="server"><store:CurrencySettings ID="_ctlCurrencySettings" runat="server" /></cart:PageView>
    <cart:PageView ID="pvShipping" runat="server"><store:ShippingMethodsView ID="_ctlShippingMethodsView" runat="server" /></cart:PageView>
    <cart:PageView ID="pvOrderStatus" runat="server"><store:OrderStatus ID="_ctlOrderStatusView" runat="server" /></cart:PageView>
    <cart:PageView ID="pvPayPal" runat="server"><store:PayPalSettings ID="_ctlPayPalSettings" runat="server" /></cart:PageView>
    <cart:PageView ID="pvDefaultRole" runat="server"><store:DefaultRole ID="_ctlDefaultRole" runat="server" /></cart:PageView>
    <cart:PageView ID="pvAddressFields" runat="server"><store:RequiredAddressFields ID="_ctlRequiredAddressFields" runat="server" /></cart:PageView>
    <cart:PageView ID="pvEmail" runat="server"><store:EmailNotifySettings ID="_ctlEmailNotifySettings" runat="server" /></cart:PageView>
    <cart:PageView ID="pvLinks" runat="server"><store:AdditionalLinks ID="_ctlAdditionalLinks" runat="server" /></cart:PageView>
    <cart:PageView ID="pvOther" runat="server"><store:OtherSettings ID="_ctlOtherSettings" runat="server" /></cart:PageView>
</cart:MultiPage>
