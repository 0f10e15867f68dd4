<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.UserControls.CB_ArticleProductOptions" %>
<asp:GridView ID="_grdList" runat="server" AutoGenerateColumns="false">
    <Columns>
        <asp:BoundField DataField="OptionName" HeaderText="Option" />
        <asp:BoundField DataField="AdditionalPrice" HeaderText="Additional price" />
        <asp:TemplateField>
            <ItemTemplate>
                <asp:LinkButton ID="_btnEdit" runat="server" CommandName="EditOption" CommandArgument='<%# Eval("OptionId") %>' Text="Edit" />
                <asp:LinkButton ID="_btnRoles" runat="server" CommandName="RolesOption" CommandArgument='<%# Eval("OptionId") %>' Text="Roles" />
                <asp:LinkButton ID="_btnDelete" runat="server" CommandName="DeleteOption" CommandArgument='<%# Eval("OptionId") %>' Text="Delete" />
            </ItemTemplate>
        </asp:TemplateField>
    </Columns>
</asp:GridView>
<asp:LinkButton ID="_btnCreateOption" runat="server" />
<asp:Panel ID="_pnlCreateEditOption" runat="server" Visible="false">
<table>
    <tr><td>Name</td><td><asp:TextBox ID="_txtOptionName" runat="server" /> <asp:Label ID="_lblInvalidOption" runat="server" CssClass="NormalRed" /></td></tr>
    <tr><td>Display</td><td><asp:TextBox ID="_txtDisplay" runat="server" /></td></tr>
    <tr><td>Additional price</td><td><asp:TextBox ID="_txbPrice" runat="server" /></td></tr>
    <tr><td>View order</td><td><asp:TextBox ID="_txtViewOrder" runat="server" /></td></tr>
    <tr><td>Text box message</td><td><asp:TextBox ID="_txtTextBoxMessage" runat="server" /></td></tr>
    <tr><td></td><td><asp:CheckBox ID="_chkActive" runat="server" Text="Active" /> <asp:CheckBox ID="_chkIsDefault" runat="server" Text="Default" /> <asp:CheckBox ID="_chkAddTextBox" runat="server" Text="Add text box" /></td></tr>
</table>
<asp:LinkButton ID="_btnSave" runat="server" /> <asp:LinkButton ID="_btnCancel" runat="server" CausesValidation="false" />
</asp:Panel>
