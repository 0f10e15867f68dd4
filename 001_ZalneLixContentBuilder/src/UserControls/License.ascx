<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.UserControls.CBLicense" %>
<table>
    <tr>
        <td><asp:Literal ID="_litEvaldDaysInUse" runat="server" /></td>
    </tr>
    <tr>
        <td>
            License key: <asp:TextBox ID="_txtLicenseKey" runat="server" Columns="50" />
            <asp:Button ID="_btnCheck" runat="server" Text="Check" />
        </td>
    </tr>
    <tr id="_trRegisterLinkPanel" runat="server">
        <td><asp:Label ID="_lblRegisterInfo" runat="server" /> <asp:HyperLink ID="_hlRegisterLink" runat="server" /></td>
    </tr>
    <tr id="_trProperLicense" runat="server">
        <td><asp:Label ID="_lblProperLicense" runat="server" /> <asp:HyperLink ID="_hlProperLicense" runat="server" /></td>
    </tr>
</table>
<asp:Panel ID="_pnlBuyLicense" runat="server">
    <asp:HyperLink ID="_hlBuyLicense" runat="server" Text="Buy a license" />
</asp:Panel>
