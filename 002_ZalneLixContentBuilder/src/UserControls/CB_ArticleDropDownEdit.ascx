<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.UserControls.CB_ArticleDropDownEdit" %>
<%@ Register TagPrefix="dnn" TagName="Label" Src="~/controls/LabelControl.ascx" %>
<dnn:Label ID="pl_Chbx" runat="server" /> <asp:DropDownList ID="dl_Ddl" runat="server" />
