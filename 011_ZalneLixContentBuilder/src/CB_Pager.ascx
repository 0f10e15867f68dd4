<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.CB_Pager" %>
<asp:Panel ID="Panel" runat="server" CssClass="Normal" />
