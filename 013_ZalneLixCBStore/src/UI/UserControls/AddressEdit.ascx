<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.CB.Store.UI.UserControls.AddressEdit" %>
<%@ Register TagPrefix="store" TagName="SimpleTextBox" Src="SimpleTextBox.ascx" %>
<%@ Register TagPrefix="store" TagName="EmailTextBox" Src="EmailTextBox.ascx" %>
<table class="AddressEdit">
    <tr><td>First name</td><td><store:SimpleTextBox ID="_txtFirstName" runat="server" /></td></tr>
    <tr><td>Last name</td><td><store:SimpleTextBox ID="_txtLastName" runat="server" /></td></tr>
    <tr><td>E-mail</td><td><store:EmailTextBox ID="_txtEmail" runat="server" /></td></tr>
    <tr><td>Phone</td><td><store:SimpleTextBox ID="_txtPhoneNumber" runat="server" /></td></tr>
    <tr><td>Fax</td><td><store:SimpleTextBox ID="_txtFaxNumber" runat="server" /></td></tr>
    <tr><td>Company</td><td><store:SimpleTextBox ID="_txtCompany" runat="server" /></td></tr>
    <tr><td>Address</td><td><store:SimpleTextBox ID="_txtAddress1" runat="server" /></td></tr>
    <tr><td>Address (line 2)</td><td><store:SimpleTextBox ID="_txtAddress2" runat="server" /></td></tr>
    <tr><td>City</td><td><store:SimpleTextBox ID="_txtCity" runat="server" /></td></tr>
    <tr><td>State or region</td><td><store:SimpleTextBox ID="_txtStateRegion" runat="server" /></td></tr>
    <tr><td>Zip code</td><td><store:SimpleTextBox ID="_txtZipCode" runat="server" /></td></tr>
    <tr><td>Country</td><td><store:SimpleTextBox ID="_txtCountry" runat="server" /></td></tr>
</table>
