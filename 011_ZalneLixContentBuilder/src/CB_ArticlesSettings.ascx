<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.CB_ArticlesSettings" %>
<%@ Register TagPrefix="cb" TagName="ArticlesTopOptions" Src="CB_ArticlesTopOptions.ascx" %>
<%@ Register TagPrefix="cb" TagName="FiltersConfiguration" Src="CB_FiltersConfiguration.ascx" %>
<asp:Panel ID="pnlOptions" runat="server">
    <cb:ArticlesTopOptions ID="ListOptions" runat="server" />
    <cb:FiltersConfiguration ID="FilterOptions" runat="server" />
</asp:Panel>
<p>
    <asp:LinkButton ID="cmdUpdate" runat="server" Text="Update" />
    <asp:LinkButton ID="cmdCancel" runat="server" Text="Cancel" CausesValidation="false" />
</p>
