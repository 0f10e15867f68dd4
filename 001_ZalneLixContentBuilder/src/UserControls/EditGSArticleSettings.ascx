<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.UserControls.GSArticleSettings" %>
<%@ Register TagPrefix="dnn" TagName="Label" Src="~/controls/LabelControl.ascx" %>
<h3><dnn:Label ID="_dshImageSettins" runat="server" Text="Images" /></h3>
<table id="tblImageSettins" runat="server">
        <tr><td><dnn:Label ID="lblImageMaxWidth" runat="server" Text="Maximum photo width" /></td><td><asp:TextBox ID="txtImageMaxWidth" runat="server" Columns="6" /> <asp:RequiredFieldValidator ID="req1" runat="server" ControlToValidate="txtImageMaxWidth" Display="Dynamic" ErrorMessage="Required" /> <asp:CompareValidator ID="cmpval1" runat="server" ControlToValidate="txtImageMaxWidth" Operator="DataTypeCheck" Type="Integer" Display="Dynamic" ErrorMessage="A whole number, please" /></td></tr>
        <tr><td><dnn:Label ID="lblImageMaxHeight" runat="server" Text="Maximum photo height" /></td><td><asp:TextBox ID="txtImageMaxHeight" runat="server" Columns="6" /> <asp:RequiredFieldValidator ID="req2" runat="server" ControlToValidate="txtImageMaxHeight" Display="Dynamic" ErrorMessage="Required" /> <asp:CompareValidator ID="cmpval2" runat="server" ControlToValidate="txtImageMaxHeight" Operator="DataTypeCheck" Type="Integer" Display="Dynamic" ErrorMessage="A whole number, please" /></td></tr>
</table>
<h3><dnn:Label ID="_dshVersionsSettins" runat="server" Text="Versions" /></h3>
<table id="tblVersionsSettins" runat="server">
        <tr><td colspan="2"><asp:Label ID="lblVersioningInfo" runat="server" Text="Keeps earlier versions of articles." /></td></tr>
        <tr><td><dnn:Label ID="lblVersionsEnabled" runat="server" Text="Versions enabled" /></td><td><asp:CheckBox ID="_chkVersionsEnabled" runat="server" /></td></tr>
</table>
<h3><dnn:Label ID="_dshMutlilanguageSettins" runat="server" Text="Languages" /></h3>
<table id="tblMutlilanguageSettins" runat="server">
        <tr><td colspan="2"><asp:Label ID="_lblMutlilanguageInfo" runat="server" Text="Articles in several languages." /></td></tr>
        <tr><td><dnn:Label ID="lblMutlilanguageEnabled" runat="server" Text="Multilanguage enabled" /></td><td><asp:CheckBox ID="_chkMutlilanguageEnabled" runat="server" /></td></tr>
</table>
<h3><dnn:Label ID="dshVideoOptions" runat="server" Text="Videos" /></h3>
<table id="_tblVideoOptions" runat="server">
        <tr><td><dnn:Label ID="lblDisableEnableFileUploadHandler" runat="server" Text="File upload handler" /></td><td><asp:Button ID="_btnDisableEnable" runat="server" CausesValidation="false" OnClick="_btnDisableEnable_Click" /></td></tr>
        <tr><td><dnn:Label ID="lblVideoQuality" runat="server" Text="Video quality" /></td><td><asp:DropDownList ID="_ddlVideoQuality" runat="server" /></td></tr>
        <tr><td><dnn:Label ID="lblVideoWidth" runat="server" Text="Video width" /></td><td><asp:TextBox ID="_txtVideoWidth" runat="server" Columns="6" /> <asp:RequiredFieldValidator ID="reqVideoWidth" runat="server" ControlToValidate="_txtVideoWidth" Display="Dynamic" ErrorMessage="Required" /> <asp:CompareValidator ID="cmpVideoWidth" runat="server" ControlToValidate="_txtVideoWidth" Operator="DataTypeCheck" Type="Integer" Display="Dynamic" ErrorMessage="A whole number, please" /></td></tr>
        <tr><td><dnn:Label ID="lblVideoHeight" runat="server" Text="Video height" /></td><td><asp:TextBox ID="_txtVideoHeight" runat="server" Columns="6" /> <asp:RequiredFieldValidator ID="reqVideoHeight" runat="server" ControlToValidate="_txtVideoHeight" Display="Dynamic" ErrorMessage="Required" /> <asp:CompareValidator ID="cmpVideoHeight" runat="server" ControlToValidate="_txtVideoHeight" Operator="DataTypeCheck" Type="Integer" Display="Dynamic" ErrorMessage="A whole number, please" /></td></tr>
</table>
<h3><dnn:Label ID="dshImageGalleryOptions" runat="server" Text="Image galleries" /></h3>
<table id="_tblImageGalleryOptions" runat="server">
        <tr><td><dnn:Label ID="lblDisableEnableImageGalleryFileUploadHandler" runat="server" Text="Gallery upload handler" /></td><td><asp:Button ID="_btnImageGalleryFileUploadDisableEnable" runat="server" CausesValidation="false" Visible="false" /></td></tr>
        <tr><td><dnn:Label ID="lblThumbImageGalleryMaxWidth" runat="server" Text="Thumbnail maximum width" /></td><td><asp:TextBox ID="_txtThumbImageGalleryMaxWidth" runat="server" Columns="6" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="_txtThumbImageGalleryMaxWidth" Display="Dynamic" ErrorMessage="Required" /> <asp:CompareValidator ID="CompareValidator3" runat="server" ControlToValidate="_txtThumbImageGalleryMaxWidth" Operator="DataTypeCheck" Type="Integer" Display="Dynamic" ErrorMessage="A whole number, please" /></td></tr>
        <tr><td><dnn:Label ID="lblThumbImageGalleryMaxHeight" runat="server" Text="Thumbnail maximum height" /></td><td><asp:TextBox ID="_txtThumbImageGalleryMaxHeight" runat="server" Columns="6" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="_txtThumbImageGalleryMaxHeight" Display="Dynamic" ErrorMessage="Required" /> <asp:CompareValidator ID="CompareValidator4" runat="server" ControlToValidate="_txtThumbImageGalleryMaxHeight" Operator="DataTypeCheck" Type="Integer" Display="Dynamic" ErrorMessage="A whole number, please" /></td></tr>
        <tr><td><dnn:Label ID="lblImageGalleryMaxWidth" runat="server" Text="Image maximum width" /></td><td><asp:TextBox ID="_txtImageGalleryMaxWidth" runat="server" Columns="6" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="_txtImageGalleryMaxWidth" Display="Dynamic" ErrorMessage="Required" /> <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="_txtImageGalleryMaxWidth" Operator="DataTypeCheck" Type="Integer" Display="Dynamic" ErrorMessage="A whole number, please" /></td></tr>
        <tr><td><dnn:Label ID="lblImageGalleryMaxHeight" runat="server" Text="Image maximum height" /></td><td><asp:TextBox ID="_txtImageGalleryMaxHeight" runat="server" Columns="6" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="_txtImageGalleryMaxHeight" Display="Dynamic" ErrorMessage="Required" /> <asp:CompareValidator ID="CompareValidator2" runat="server" ControlToValidate="_txtImageGalleryMaxHeight" Operator="DataTypeCheck" Type="Integer" Display="Dynamic" ErrorMessage="A whole number, please" /></td></tr>
        <tr><td><dnn:Label ID="lblEnableAddingGalleryToarticles" runat="server" Text="Galleries in articles" /></td><td><asp:CheckBox ID="_chkEnableAddingGalleryToArticles" runat="server" /></td></tr>
</table>
<asp:LinkButton ID="cmdUpdate" runat="server" Text="Update" />
