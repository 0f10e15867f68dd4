<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.CB_ArticlesFullList" %>
<%@ Register TagPrefix="cb" TagName="ArticlesListXml" Src="CB_ArticlesListXml.ascx" %>
<asp:HyperLink ID="hlAddNewContent" runat="server" Text="Add new content" />
<asp:Panel ID="pnlArticlesCount" runat="server">Articles: <asp:Label ID="lblArticlesCount" runat="server" /></asp:Panel>
<cb:ArticlesListXml ID="FullListXml" runat="server" />
