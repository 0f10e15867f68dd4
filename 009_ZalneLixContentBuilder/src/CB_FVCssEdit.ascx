<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.CB_FVCssEdit" %>
<%@ Register TagPrefix="dnn" TagName="Label" Src="~/controls/LabelControl.ascx" %>
<asp:Panel ID="pnlFields" runat="server">
    <dnn:Label ID="lblTemplateName" runat="server" Text="Name" />
    <asp:TextBox ID="txtTemplateName" runat="server" />
    <asp:Panel ID="pnlDataFields" runat="server">
        <dnn:Label ID="lblArticleTemplate" runat="server" Text="Style sheet" /><br />
        <asp:TextBox ID="txtCss" runat="server" TextMode="MultiLine" Rows="20" Columns="80" />
    </asp:Panel>
</asp:Panel>
<asp:LinkButton ID="lnkUpdate" runat="server" Text="Update" />
<asp:LinkButton ID="lnkCancel" runat="server" Text="Cancel" />
