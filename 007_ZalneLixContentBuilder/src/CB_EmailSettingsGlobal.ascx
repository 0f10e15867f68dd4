<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.CB_EmailSettingsGlobal" %>
<%@ Register TagPrefix="cb" TagName="ScheduleSettings" Src="CB_ScheduleSettings.ascx" %>
<asp:Panel ID="pnlContent" runat="server">
    <asp:Label ID="lbError" runat="server" />
    <h3><asp:Label ID="lbGlobalSettings" runat="server" Text="Global settings" /></h3>
    <p>From address: <asp:TextBox ID="txtFromAddress" runat="server" /></p>
    <p>E-mail template: <asp:DropDownList ID="cmbSelectEmailTemplate" runat="server" /></p>
    <p>
        <asp:LinkButton ID="cmdUpdate" runat="server" Text="Update" OnClick="cmdUpdate_Click" />
        <asp:LinkButton ID="cmdCancel" runat="server" Text="Cancel" OnClick="cmdCancel_Click" />
        <asp:LinkButton ID="btnEditEmailTemplates" runat="server" Text="Edit e-mail templates" OnClick="btnEditEmailTemplates_Click" />
    </p>
    <h3><asp:Label ID="lbLocalSettings" runat="server" Text="Sending schedule" /></h3>
    <cb:ScheduleSettings ID="CB_ScheduleSettings" runat="server" />
</asp:Panel>
