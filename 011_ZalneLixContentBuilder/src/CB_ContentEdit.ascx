<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.CB_ContentEdit" %>
<%@ Register TagPrefix="dnn" TagName="Label" Src="~/controls/LabelControl.ascx" %>
<%@ Register TagPrefix="dnn" TagName="TextEditor" Src="~/controls/TextEditor.ascx" %>
<%@ Register TagPrefix="dnn" TagName="URL" Src="~/controls/URLControl.ascx" %>
<%@ Register TagPrefix="cart" Namespace="ZalneLix.CB.ComponentArt.Web.UI" Assembly="ZalneLix.CB.ComponentArt.Web.UI" %>
<asp:Label ID="lblErrorMessage" runat="server" CssClass="NormalRed" />
<table>
    <tr><td>Title</td><td><asp:TextBox ID="txtTitle" runat="server" Columns="60" /></td></tr>
    <tr><td>Description</td><td><dnn:TextEditor ID="teDescription" runat="server" /></td></tr>
    <tr><td>Editor</td><td>
        <asp:RadioButtonList ID="rblEditor" runat="server" AutoPostBack="true" RepeatDirection="Horizontal">
            <asp:ListItem Value="0">Rich text</asp:ListItem>
            <asp:ListItem Value="1" Selected="True">Text</asp:ListItem>
        </asp:RadioButtonList></td></tr>
    <tr><td>Content</td><td>
        <asp:Panel ID="pnlTextContent" runat="server">
            Public part<br /><asp:TextBox ID="txtPublicPart" runat="server" TextMode="MultiLine" Rows="10" Columns="80" /><br />
            Subscribers part<br /><asp:TextBox ID="txtSubscribersPart" runat="server" TextMode="MultiLine" Rows="10" Columns="80" />
        </asp:Panel>
        <asp:Panel ID="pnlRichContent" runat="server" Visible="false">
            Public part<br /><dnn:TextEditor ID="ftPublicPart" runat="server" /><br />
            Subscribers part<br /><dnn:TextEditor ID="ftSubscribersPart" runat="server" />
        </asp:Panel></td></tr>
    <tr><td>Subscribers only</td><td><asp:CheckBox ID="chkRequiredAuth" runat="server" /></td></tr>
    <tr><td>Editor's note</td><td><dnn:TextEditor ID="textEditorNote" runat="server" /></td></tr>
    <tr><td>Categories</td><td>
        <cart:CallBack ID="TreeViewCallback" runat="server">
            <asp:PlaceHolder ID="PlaceHolder1" runat="server"><cart:TreeView ID="tvCategories" runat="server" /></asp:PlaceHolder>
        </cart:CallBack></td></tr>
    <tr><td>Authors</td><td>
        <cart:CallBack ID="AuthorsCallback" runat="server"><cart:TreeView ID="tvAuthors" runat="server" /></cart:CallBack></td></tr>
    <tr><td>Portals</td><td><asp:CheckBoxList ID="chlbxArticlesPortals" runat="server" /></td></tr>
    <tr><td>Image</td><td><dnn:URL ID="urlImageURL" runat="server" /></td></tr>
    <tr><td>External link</td><td><dnn:URL ID="urlExternal" runat="server" /> Text: <asp:TextBox ID="txtExternalLink" runat="server" /></td></tr>
    <tr><td>Flags</td><td>
        <asp:CheckBox ID="chbApproved" runat="server" Text="Approved" />
        <asp:CheckBox ID="chbPublished" runat="server" Text="Published" />
        <asp:CheckBox ID="chbIsFeatured" runat="server" Text="Featured" />
        <asp:CheckBox ID="chbIsNew" runat="server" Text="New" />
        <asp:CheckBox ID="chbIsVideo" runat="server" Text="Video" /></td></tr>
    <tr><td><dnn:Label ID="plIsFeaturedExpiryDate" runat="server" Text="Featured until:" /></td><td><asp:TextBox ID="txtIsFeaturedExpiryDate" runat="server" Columns="12" /> <asp:HyperLink ID="cmdIsFeaturedExpiryDateCalendar" runat="server" Text="Calendar" />
        <asp:CompareValidator ID="valtxtIsFeaturedExpiryDate" runat="server" ControlToValidate="txtIsFeaturedExpiryDate" Operator="DataTypeCheck" Type="Date" Display="Dynamic" ErrorMessage="Invalid date" /></td></tr>
    <tr><td><dnn:Label ID="plIsNewExpiryDate" runat="server" Text="New until:" /></td><td><asp:TextBox ID="txtIsNewExpiryDate" runat="server" Columns="12" /> <asp:HyperLink ID="cmdIsNewExpiryDateCalendar" runat="server" Text="Calendar" />
        <asp:CompareValidator ID="valtxtIsNewExpiryDate" runat="server" ControlToValidate="txtIsNewExpiryDate" Operator="DataTypeCheck" Type="Date" Display="Dynamic" ErrorMessage="Invalid date" /></td></tr>
    <tr><td><dnn:Label ID="plStartPublishing" runat="server" Text="Start publishing:" /></td><td><asp:TextBox ID="txtStartPublishing" runat="server" Columns="12" /> <asp:HyperLink ID="cmdStartPublishing" runat="server" Text="Calendar" />
        <asp:CompareValidator ID="valStartPublishing" runat="server" ControlToValidate="txtStartPublishing" Operator="DataTypeCheck" Type="Date" Display="Dynamic" ErrorMessage="Invalid date" /></td></tr>
    <tr><td><dnn:Label ID="plArchiveOnDate" runat="server" Text="Archive on:" /></td><td><asp:TextBox ID="txtArchiveOnDate" runat="server" Columns="12" /> <asp:HyperLink ID="cmdArchiveOnDate" runat="server" Text="Calendar" />
        <asp:CompareValidator ID="valArchiveOnDate" runat="server" ControlToValidate="txtArchiveOnDate" Operator="DataTypeCheck" Type="Date" Display="Dynamic" ErrorMessage="Invalid date" /></td></tr>
    <tr><td>Created</td><td><asp:Label ID="lblCreatedBy" runat="server" /> <asp:Label ID="lblCreatedDate" runat="server" /></td></tr>
    <tr><td>Created date</td><td><asp:TextBox ID="txtCreatedDate" runat="server" Columns="12" />
        <asp:ImageButton ID="cmdCreatedDate" runat="server" ImageUrl="images/calendar.gif" AlternateText="Calendar" CausesValidation="false" />
        <asp:CompareValidator ID="valCreatedDateFrom" runat="server" ControlToValidate="txtCreatedDate" Operator="DataTypeCheck" Type="Date" Display="Dynamic" ErrorMessage="Invalid date" />
        <asp:Calendar ID="calCreatedDate" runat="server" Visible="false" /></td></tr>
</table>
<p>
    <asp:LinkButton ID="cmdAdd" runat="server" Text="Add" />
    <asp:LinkButton ID="cmdUpdate" runat="server" Text="Update" />
    <asp:LinkButton ID="cmdCancel" runat="server" Text="Cancel" CausesValidation="false" />
    <asp:LinkButton ID="cmdDelete" runat="server" Text="Delete" CausesValidation="false" />
</p>
