<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.UserControls.CB_ArticleMoneyBoxEdit" %>
<%@ Register TagPrefix="dnn" TagName="Label" Src="~/controls/LabelControl.ascx" %>
<dnn:Label ID="pl_Tbx" runat="server" /> <asp:TextBox ID="txt_Tbx" runat="server" />
<asp:Label ID="_lblWarning" runat="server" CssClass="NormalRed" />
