<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.UserControls.CB_AuthorInfoEdit" %>
<%@ Register TagPrefix="dnn" TagName="TextEditor" Src="~/controls/TextEditor.ascx" %>
<table>
    <tr>
        <td>First Name</td>
        <td><asp:TextBox ID="txtFirstName" runat="server" /></td>
    </tr>
    <tr>
        <td>Last Name</td>
        <td><asp:TextBox ID="txtLastName" runat="server" /></td>
    </tr>
    <tr>
        <td>Home Page</td>
        <td><asp:TextBox ID="txtHomePage" runat="server" /></td>
    </tr>
    <tr>
        <td>Email</td>
        <td>
            <asp:TextBox ID="txtEmail" runat="server" />
            <asp:RegularExpressionValidator ID="regexpEmail" runat="server" ControlToValidate="txtEmail" Display="Dynamic"
                ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="Invalid e-mail address" />
        </td>
    </tr>
    <tr>
        <td>Photo</td>
        <td><input id="cmdBrowse" type="file" runat="server" /> <asp:Label ID="lblUpload" runat="server" /></td>
    </tr>
    <tr>
        <td>Short Biography</td>
        <td><dnn:TextEditor ID="textShortBiography" runat="server" /></td>
    </tr>
    <tr>
        <td>Description</td>
        <td><dnn:TextEditor ID="textDescription" runat="server" /></td>
    </tr>
</table>
<asp:Label ID="lblEditorNote" runat="server" />
<p>
    <asp:LinkButton ID="cmdUpdate" runat="server" Text="Update" />
    <asp:LinkButton ID="cmdCancel" runat="server" Text="Cancel" CausesValidation="false" />
    <asp:LinkButton ID="btnDelete" runat="server" Text="Delete" CausesValidation="false" />
</p>
