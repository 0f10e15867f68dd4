<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.CB.Store.UI.StoreProductList" %>
<%@ Register TagPrefix="store" TagName="Paging" Src="UserControls/PagingControl.ascx" %>
<asp:DataList ID="_dlstProducts" runat="server" RepeatDirection="Horizontal">
    <ItemTemplate>
        <a href='<%# ReturnViewUrl(Eval("PostId")) %>'><img src='<%# ReturnValidImagePath(Eval("IconUrl")) %>' alt="" width="100" /></a><br />
        <a href='<%# ReturnViewUrl(Eval("PostId")) %>'><strong><%# Eval("Title") %></strong></a><br />
        <%# RemoveHTML(Convert.ToString(Eval("Description"))) %><br />
        <del><%# ReturnCurrency() %><%# Eval("Price", "{0:0.00}") %></del> <strong><%# ReturnCurrency() %><%# Eval("SalePrice", "{0:0.00}") %></strong>
        <asp:HyperLink runat="server" NavigateUrl='<%# ReturnEditUrl(Eval("PostId")) %>' Text="Edit" Visible='<%# IsEditable %>' />
    </ItemTemplate>
</asp:DataList>
<store:Paging ID="_ctlPaging" runat="server" OnPageChanged="Paging_Click" />
<asp:Label ID="lblDisplay" runat="server" />
<asp:Button ID="_btnTestLM" runat="server" Text="Test licences" Visible="false" />
