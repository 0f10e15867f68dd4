<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.CB_FiltersConfiguration" %>
<%@ Register TagPrefix="cb" TagName="CategoriesTree" Src="CB_CategoriesTree.ascx" %>
<p>
    Categories visitors can filter by:
    <asp:ListBox ID="lstUserCategories" runat="server" />
    <asp:LinkButton ID="btnPreConfigure" runat="server" Text="Add" CausesValidation="false" />
</p>
<asp:Repeater ID="rptPreConf" runat="server">
    <ItemTemplate><div><cb:CategoriesTree runat="server" RootId='<%# Convert.ToInt32(Eval("ClassificationID")) %>' Title='<%# Eval("Name") %>' CategoriesString='<%# GetPreconfiguredCategories(Convert.ToInt32(Eval("ClassificationID"))) %>' /><asp:LinkButton runat="server" Text="Remove" CommandArgument='<%# Eval("ClassificationID") %>' CausesValidation="false" /></div></ItemTemplate>
</asp:Repeater>
