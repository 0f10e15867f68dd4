<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.UserControls.CB_ArticleProductDiscounts" %>
<asp:GridView ID="_grdList" runat="server" AutoGenerateColumns="false">
    <Columns>
        <asp:BoundField DataField="DiscountName" HeaderText="Discount" />
        <asp:BoundField DataField="Amount" HeaderText="Amount" />
        <asp:TemplateField>
            <ItemTemplate>
                <asp:LinkButton ID="_btnEdit" runat="server" CommandName="EditDiscount" CommandArgument='<%# Eval("DiscountId") %>' Text="Edit" />
                <asp:LinkButton ID="_btnDelete" runat="server" CommandName="DeleteDiscount" CommandArgument='<%# Eval("DiscountId") %>' Text="Delete" />
            </ItemTemplate>
        </asp:TemplateField>
    </Columns>
</asp:GridView>
<asp:LinkButton ID="_btnCreateOption" runat="server" />
