<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.CB.Store.UI.UserControls.AddressDisplay" %>
<div class="AddressDisplay">
    <strong><asp:Literal ID="_lFullName" runat="server" /></strong>
    <asp:Button ID="_btnEditAddress" runat="server" Visible='<%# ShowEditButton %>' />
    <asp:Button ID="_btnDeleteAddress" runat="server" Visible='<%# ShowDeleteButton %>' /><br />
    <asp:Literal ID="_lFirstName" runat="server" /> <asp:Literal ID="_lLastName" runat="server" /><br />
    <asp:Literal ID="_lEmail" runat="server" /> <asp:Literal ID="_lPhoneNumber" runat="server" /> <asp:Literal ID="_lFaxNumber" runat="server" /><br />
    <asp:Panel ID="_pnlCompany" runat="server"><asp:Literal ID="_lCompany" runat="server" /></asp:Panel>
    <asp:Literal ID="_lAddress1" runat="server" /><br />
    <asp:Panel ID="_pnlAddress2" runat="server"><asp:Literal ID="_lAddress2" runat="server" /></asp:Panel>
    <asp:Literal ID="_lZipPostalCode" runat="server" /> <asp:Literal ID="_lCity" runat="server" /> <asp:Literal ID="_lStateProvince" runat="server" />
    <asp:Panel ID="_pnlCountry" runat="server"><asp:Literal ID="_lCountry" runat="server" /></asp:Panel>
</div>
