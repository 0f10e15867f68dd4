<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.CB_EmailSetting" %>
<asp:Panel ID="pnlContent" runat="server">
    <asp:Label ID="lbError" runat="server" />
    <p><asp:CheckBox ID="cbxUseGlobalSettings" runat="server" Text="Use global settings" AutoPostBack="true" /></p>
    <asp:Panel ID="pnlLocalSettings" runat="server">
        <h3><asp:Label ID="lbLocalSettings" runat="server" Text="Settings of this module" /></h3>
        <p>From address: <asp:TextBox ID="txtFromAddress" runat="server" /></p>
        <p>E-mail template: <asp:DropDownList ID="cmbSelectEmailTemplate" runat="server" /></p>
    </asp:Panel>
    <p>
        <asp:LinkButton ID="cmdUpdate" runat="server" Text="Update" OnClick="cmdUpdate_Click" />
        <asp:LinkButton ID="cmdCancel" runat="server" Text="Cancel" OnClick="cmdCancel_Click" />
        <asp:LinkButton ID="btnEditEmailTemplates" runat="server" Text="Edit e-mail templates" OnClick="btnEditEmailTemplates_Click" />
    </p>
</asp:Panel>
