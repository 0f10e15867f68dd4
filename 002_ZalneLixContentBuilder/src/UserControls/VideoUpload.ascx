<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.UserControls.VideoUpload" %>
<%@ Register TagPrefix="dnn" TagName="Label" Src="~/controls/LabelControl.ascx" %>
<%@ Register TagPrefix="fu" Namespace="FlashUpload" Assembly="FlashUpload" %>
<dnn:Label ID="lblSelectVideoSource" runat="server" Text="Video source:" />
<asp:RadioButtonList ID="_rblVideoType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
    <asp:ListItem Value="Url" Selected="True">Url</asp:ListItem>
    <asp:ListItem Value="Upload">Upload</asp:ListItem>
</asp:RadioButtonList>
<asp:Panel ID="_pnlUrlControls" runat="server">
    <dnn:Label ID="lblVideoUrl" runat="server" Text="Video URL:" />
    <asp:TextBox ID="_txtVideoUrl" runat="server" Columns="60" />
    <asp:RegularExpressionValidator ID="regVideoUrl" runat="server" ControlToValidate="_txtVideoUrl" Display="Dynamic"
        ValidationExpression="https?://\S+" ErrorMessage="Invalid URL" />
</asp:Panel>
<asp:Panel ID="_pnlUploadControls" runat="server">
    <asp:Panel ID="_pnlUploadFile" runat="server">
        <asp:Literal ID="_litUploadInfo" runat="server" />
        <fu:FlashUpload ID="flashUpload" runat="server" />
        <asp:LinkButton ID="LinkButton1" runat="server" OnClick="LinkButton1_Click" />
    </asp:Panel>
    <asp:Panel ID="_pnlUploadFileStandard" runat="server">
        <asp:FileUpload ID="Upload" runat="server" />
        <asp:Button ID="btnUpload" runat="server" Text="Upload" OnClick="btnUpload_Click" CausesValidation="false" />
        <asp:Label ID="lblError" runat="server" CssClass="NormalRed" Visible="false" />
    </asp:Panel>
    <asp:Panel ID="_pnlUploadedFileInfo" runat="server" Visible="false">
        <asp:UpdatePanel ID="_upStatus" runat="server">
            <ContentTemplate>
                <asp:Timer ID="_tmrStatus" runat="server" Interval="3000" Enabled="false" />
                <asp:Literal ID="_litStatus" runat="server" />
            </ContentTemplate>
        </asp:UpdatePanel>
    </asp:Panel>
</asp:Panel>
