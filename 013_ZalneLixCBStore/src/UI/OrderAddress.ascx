<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.CB.Store.UI.OrderAddress" %>
<%@ Register TagPrefix="store" TagName="OrderProgress" Src="UserControls/OrderProgressControl.ascx" %>
<%@ Register TagPrefix="store" TagName="AddressDisplay" Src="UserControls/AddressDisplay.ascx" %>
<%@ Register TagPrefix="store" TagName="AddressEdit" Src="UserControls/AddressEdit.ascx" %>
<store:OrderProgress ID="_ctlOrderProgressControl" runat="server" />
<asp:Panel ID="pnlSelectShippingAddress" runat="server">
    <asp:DataList ID="dlAddress" runat="server" RepeatColumns="3">
        <ItemTemplate>
            <store:AddressDisplay runat="server" Address='<%# Container.DataItem %>' />
            <asp:Button runat="server" Text="Use this address" CommandArgument='<%# Eval("AddressID") %>' OnCommand="btnSelect_Command" ValidationGroup="SelectAddress" />
        </ItemTemplate>
    </asp:DataList>
</asp:Panel>
<asp:Label ID="lEnterShippingAddress" runat="server" />
<store:AddressEdit ID="AddressDisplayCtrl" runat="server" />
<asp:Button ID="btnNextStep" runat="server" OnClick="btnNextStep_Click" />
