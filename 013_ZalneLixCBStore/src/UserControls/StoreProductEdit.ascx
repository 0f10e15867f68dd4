<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.CB.Store.UserControls.StoreProductEdit" %>
<%@ Register TagPrefix="dnn" TagName="TextEditor" Src="~/controls/TextEditor.ascx" %>
<asp:Label ID="_lblWarning" runat="server" CssClass="NormalRed" Visible="false" />
<table>
    <tr><td>Title</td><td><asp:TextBox ID="_txtTitle" runat="server" Columns="60" /></td></tr>
    <tr><td>Category</td><td><asp:DropDownList ID="_ddlCategory" runat="server" /></td></tr>
    <tr><td>SKU</td><td><asp:TextBox ID="_txtProductSKU" runat="server" /></td></tr>
    <tr><td>Price</td><td><asp:TextBox ID="_txtProductPrice" runat="server" Columns="8" /></td></tr>
    <tr><td>Sale price</td><td><asp:TextBox ID="_txtProductSalePrice" runat="server" Columns="8" /></td></tr>
    <tr><td>Picture</td><td><input type="file" id="_cmdBrowseAdsImage" runat="server" /> <asp:Image ID="_imgCurrentImage" runat="server" AlternateText="" /></td></tr>
    <tr><td>Teaser</td><td><dnn:TextEditor ID="_textTeaser" runat="server" /></td></tr>
    <tr><td>Description</td><td><dnn:TextEditor ID="_txtCommentBody" runat="server" /></td></tr>
    <tr><td>Display</td><td><asp:CheckBox ID="_chkDisplay" runat="server" />
        from <asp:TextBox ID="_txtDisplayStartDate" runat="server" Columns="10" /> <asp:HyperLink ID="_cmdDisplayStartDate" runat="server" Text="Calendar" />
        to <asp:TextBox ID="_txtDisplayEndDate" runat="server" Columns="10" /> <asp:HyperLink ID="_cmdDisplayEndDate" runat="server" Text="Calendar" /></td></tr>
    <tr><td>Hidden</td><td><asp:CheckBox ID="_chkIsHidden" runat="server" /></td></tr>
    <tr><td>Locked</td><td><asp:CheckBox ID="_chkIsLocked" runat="server" /></td></tr>
</table>
<asp:LinkButton ID="_lnkUpdate" runat="server" Text="Update" />
<asp:LinkButton ID="_lnkCancel" runat="server" Text="Cancel" CausesValidation="false" />
<asp:LinkButton ID="_lnkDelete" runat="server" Text="Delete" Visible="false" CausesValidation="false" />
