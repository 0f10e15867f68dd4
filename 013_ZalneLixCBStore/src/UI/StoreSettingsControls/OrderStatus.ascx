<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.CB.Store.UI.StoreSettingsControls.OrderStatusView" %>
<%@ Register TagPrefix="cart" Namespace="ZalneLix.CB.ComponentArt.Web.UI" Assembly="ZalneLix.CB.ComponentArt.Web.UI" %>
<asp:GridView ID="_grdList" runat="server" AutoGenerateColumns="false">
    <Columns>
        <asp:BoundField HeaderText="Status" DataField="StatusName" />
        <asp:BoundField HeaderText="Sequence" DataField="Sequence" />
        <asp:BoundField HeaderText="Colour" DataField="StatusColor" />
        <asp:TemplateField>
            <ItemTemplate>
                <asp:LinkButton runat="server" Text="Edit" CommandName="EditStatus" CommandArgument='<%# Eval("StatusId") %>' />
                <asp:LinkButton runat="server" Text="Delete" CommandName="DeleteStatus" CommandArgument='<%# Eval("StatusId") %>' />
            </ItemTemplate>
        </asp:TemplateField>
    </Columns>
</asp:GridView>
<asp:LinkButton ID="_btnCreateStatus" runat="server" />
<asp:Label ID="_lblInvalidStatus" runat="server" Visible="false" />
<asp:Panel ID="_pnlCreateEditStatus" runat="server" Visible="false">
    <table>
        <tr><td>Status</td><td><asp:TextBox ID="_txtStatusName" runat="server" /></td></tr>
        <tr><td>Sequence</td><td><asp:TextBox ID="_txtStatusSequence" runat="server" Columns="4" /></td></tr>
        <tr><td>Colour</td><td><asp:TextBox ID="_txtStatusColor" runat="server" Columns="8" /> <cart:ColorPicker ID="_clpckStatusColor" runat="server" /> <span id="hexoutput" runat="server"></span></td></tr>
    </table>
    <asp:LinkButton ID="_btnSave" runat="server" />
    <asp:LinkButton ID="_btnCancel" runat="server" CausesValidation="false" />
</asp:Panel>
