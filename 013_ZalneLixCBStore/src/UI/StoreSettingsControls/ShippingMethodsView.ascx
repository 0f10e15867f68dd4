<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.CB.Store.UI.StoreSettingsControls.ShippingMethodsView" %>
<asp:GridView ID="_grdList" runat="server" AutoGenerateColumns="false">
    <Columns>
        <asp:BoundField HeaderText="Name" DataField="ShippingMethodName" />
        <asp:BoundField HeaderText="Description" DataField="ShippingMethodDescription" />
        <asp:BoundField HeaderText="Price" DataField="Price" DataFormatString="{0:0.00}" />
        <asp:TemplateField>
            <ItemTemplate>
                <asp:LinkButton runat="server" Text="Edit" CommandName="EditShippingMethod" CommandArgument='<%# Eval("ShippingMethodId") %>' />
                <asp:LinkButton runat="server" Text="Delete" CommandName="DeleteShippingMethod" CommandArgument='<%# Eval("ShippingMethodId") %>' />
            </ItemTemplate>
        </asp:TemplateField>
    </Columns>
</asp:GridView>
<asp:LinkButton ID="_btnCreateShippingMethod" runat="server" />
<asp:Label ID="_lblInvalidShippingMethod" runat="server" Visible="false" />
<asp:Panel ID="_pnlCreateEditShippingMethod" runat="server" Visible="false">
    <table>
        <tr><td>Name</td><td><asp:TextBox ID="_txtShippingMethodName" runat="server" /></td></tr>
        <tr><td>Description</td><td><asp:TextBox ID="_txtShippingMethodDescription" runat="server" Columns="50" /></td></tr>
        <tr><td>Price</td><td><asp:TextBox ID="_txtShippingMethodPrice" runat="server" Columns="8" /></td></tr>
    </table>
    <asp:LinkButton ID="_btnSave" runat="server" />
    <asp:LinkButton ID="_btnCancel" runat="server" CausesValidation="false" />
</asp:Panel>
