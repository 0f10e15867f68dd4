<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.CB.Store.UI.ShippingMethods" %>
<%@ Register TagPrefix="store" TagName="OrderProgress" Src="UserControls/OrderProgressControl.ascx" %>
<store:OrderProgress ID="_ctlOrderProgressControl" runat="server" />
<asp:Panel ID="phSelectShippingMethod" runat="server">
    <asp:DataList ID="dlShippingOptions" runat="server">
        <ItemTemplate>
            <asp:RadioButton ID="rdShippingOption" runat="server" GroupName="ShippingOption" Checked='<%# ReturnChecked() %>' />
            <asp:Label ID="lblShippingOption" runat="server" Visible="false" Text='<%# Eval("ShippingMethodId") %>' />
            <strong><%# Eval("ShippingMethodName") %></strong> <%# FormatShippingOption((ZalneLix.CB.Store.Utilities.ShippingOption)Container.DataItem) %>
            <br /><%# Eval("ShippingMethodDescription") %>
        </ItemTemplate>
    </asp:DataList>
    <asp:Literal ID="lError" runat="server" />
    <asp:Button ID="btnNextStep" runat="server" OnClick="btnNextStep_Click" />
</asp:Panel>
<asp:Panel ID="phShippingIsNotAllowed" runat="server" Visible="false">Shipping is not allowed.</asp:Panel>
