<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.UserControls.CB_TemplatesAddContent" %>
<%@ Register TagPrefix="dnn" TagName="Label" Src="~/controls/LabelControl.ascx" %>
<asp:Panel ID="pnlAdmin" runat="server">
    <dnn:Label ID="lblTemplatesAddContentInfo" runat="server" Text="Article Templates" />
    <br /><asp:ListBox ID="lbxTemplates" runat="server" Rows="8" Width="300" />
    <br /><asp:Label ID="_lblWarning" runat="server" CssClass="NormalRed" />
    <p>
        <asp:LinkButton ID="btnAddTemplate" runat="server" Text="Add" OnClick="btnAddTemplate_Click" />
        <asp:LinkButton ID="btnEditTemplate" runat="server" Text="Edit" OnClick="btnEditTemplate_Click" />
        <asp:LinkButton ID="btnDeleteTemplate" runat="server" Text="Delete" OnClick="btnDeleteTemplate_Click" />
        <asp:LinkButton ID="lnkUpdate" runat="server" Visible="false" />
    </p>
</asp:Panel>
