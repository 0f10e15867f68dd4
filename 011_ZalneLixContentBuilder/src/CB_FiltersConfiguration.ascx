<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.CB_FiltersConfiguration" %>
<%@ Register TagPrefix="cb" TagName="CategoriesTree" Src="CB_CategoriesTree.ascx" %>
<asp:ListBox ID="lstUserCategories" runat="server" />
<asp:LinkButton ID="btnPreConfigure" runat="server" Text="Add filter" />
<asp:Repeater ID="rptPreConf" runat="server">
    <ItemTemplate> <cb:CategoriesTree ID="ctlTree" runat="server" RootId='<%# Eval("ClassificationID") %>' Title='<%# Eval("Name") %>' /><asp:LinkButton ID="btnRemoveFilter" runat="server" CommandArgument='<%# Eval("ClassificationID") %>' Text="Remove" /></ItemTemplate>
</asp:Repeater>
