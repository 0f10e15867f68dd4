<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.UserControls.CB_ArticleProductLMApplicationEdit" %>
Application: <asp:DropDownList ID="_ddlLMApps" runat="server" /> <asp:Label ID="_lblInvalidLMApp" runat="server" CssClass="NormalRed" />
<br /><asp:LinkButton ID="_btnSave" runat="server" /> <asp:LinkButton ID="_btnCancel" runat="server" CausesValidation="false" />
