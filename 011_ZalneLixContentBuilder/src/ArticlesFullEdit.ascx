<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.CB_ArticlesFullEdit" %>
<%@ Register TagPrefix="cb" TagName="TopOptions" Src="CB_ArticlesTopOptions.ascx" %>
<%@ Register TagPrefix="cb" TagName="Filters" Src="CB_FiltersConfiguration.ascx" %>
<cb:TopOptions ID="ListOptions" runat="server" />
<cb:Filters ID="FilterOptions" runat="server" />
<p>
    <asp:LinkButton ID="cmdUpdate" runat="server" Text="Update" />
    <asp:LinkButton ID="cmdCancel" runat="server" Text="Cancel" CausesValidation="false" />
</p>
