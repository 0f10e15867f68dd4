<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.UserControls.CB_ArticleCheckboxEdit" %>
<%@ Register TagPrefix="dnn" TagName="Label" Src="~/controls/LabelControl.ascx" %>
<dnn:Label ID="pl_Chbx" runat="server" /> <asp:CheckBox ID="ch_Chbx" runat="server" />
