<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.UserControls.CB_ArticleImageEdit" %>
<%@ Register TagPrefix="dnn" TagName="Label" Src="~/controls/LabelControl.ascx" %>
<dnn:Label ID="pl_Tbx" runat="server" />
<input id="_cmdBrowseAdsImage" type="file" runat="server" />
<asp:Label ID="_lblWarning" runat="server" CssClass="NormalRed" />
