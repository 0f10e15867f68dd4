<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.CB_ArticlesTopOptions" %>
<%@ Register TagPrefix="dnn" TagName="Label" Src="~/controls/LabelControl.ascx" %>
<table>
    <tr>
        <td>Articles per page</td>
        <td>
            <asp:TextBox ID="txtMaxResults" runat="server" Text="20" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtMaxResults" Display="Dynamic" ErrorMessage="Required" />
        </td>
    </tr>
    <tr>
        <td>Sort by</td>
        <td>
            <asp:RadioButtonList ID="rblTopListSerachParams" runat="server" RepeatDirection="Horizontal">
                <asp:ListItem Value="Date" Selected="True">Date</asp:ListItem>
                <asp:ListItem Value="Title">Title</asp:ListItem>
                <asp:ListItem Value="Visited">Visited</asp:ListItem>
                <asp:ListItem Value="Rate">Rate</asp:ListItem>
            </asp:RadioButtonList>
        </td>
    </tr>
    <tr>
        <td>Show</td>
        <td>
            <asp:CheckBoxList ID="chblDescription" runat="server" RepeatDirection="Horizontal">
                <asp:ListItem>Short description</asp:ListItem>
                <asp:ListItem>Long description</asp:ListItem>
                <asp:ListItem>Last updated</asp:ListItem>
            </asp:CheckBoxList>
        </td>
    </tr>
    <tr><td>Show pager</td><td><asp:CheckBox ID="chbShowPager" runat="server" Checked="true" /></td></tr>
    <tr><td>Show categories</td><td><asp:CheckBox ID="chbCategoriesOnOff" runat="server" /></td></tr>
    <tr>
        <td>Date format</td>
        <td>
            <asp:DropDownList ID="ddlFormatsDates" runat="server">
                <asp:ListItem Value="d">Short date</asp:ListItem>
                <asp:ListItem Value="D">Long date</asp:ListItem>
                <asp:ListItem Value="g">Date and time</asp:ListItem>
            </asp:DropDownList>
        </td>
    </tr>
    <tr><td>Show number of articles</td><td><asp:CheckBox ID="chbNoOfArticlesOnOff" runat="server" /></td></tr>
    <tr><td>Content sharing</td><td><asp:CheckBox ID="chbContentSharingOnOff" runat="server" /></td></tr>
    <tr><td>Show category path</td><td><asp:CheckBox ID="chbShowCatPath" runat="server" /></td></tr>
    <tr>
        <td>Image location</td>
        <td>
            <asp:RadioButtonList ID="rblImageLocation" runat="server" RepeatDirection="Horizontal">
                <asp:ListItem Value="0">Article's folder</asp:ListItem>
                <asp:ListItem Value="1">Portal's home folder</asp:ListItem>
            </asp:RadioButtonList>
        </td>
    </tr>
    <tr><td>Show created date</td><td><asp:CheckBox ID="chbShowCreatedDAte" runat="server" /></td></tr>
    <tr><td>Show author</td><td><asp:CheckBox ID="chbShowAuthorWithArticle" runat="server" /></td></tr>
    <tr><td>Show editor's note</td><td><asp:CheckBox ID="chbShowEditorsNoteOnOff" runat="server" /></td></tr>
    <tr><td>Show short biography</td><td><asp:CheckBox ID="chbShortBioOnOff" runat="server" /></td></tr>
    <tr><td>Show all as one page</td><td><asp:CheckBox ID="cbhShowAllAsOnePage" runat="server" /></td></tr>
    <tr><td>Show title</td><td><asp:CheckBox ID="chbShowTile" runat="server" /></td></tr>
    <tr><td colspan="2"><asp:Label ID="lbImagesSettings" runat="server" Text="Images" /></td></tr>
    <tr><td><dnn:Label ID="lbApproveImage" runat="server" Text="Approved" /></td><td><asp:TextBox ID="txtApproveImage" runat="server" /></td></tr>
    <tr><td><dnn:Label ID="lbFeatureImage" runat="server" Text="Featured" /></td><td><asp:TextBox ID="txtFeatureImage" runat="server" /></td></tr>
    <tr><td><dnn:Label ID="lbNewImage" runat="server" Text="New" /></td><td><asp:TextBox ID="txtNewImage" runat="server" /></td></tr>
    <tr><td><dnn:Label ID="lbPublishImage" runat="server" Text="Published" /></td><td><asp:TextBox ID="txtPublishImage" runat="server" /></td></tr>
    <tr><td><dnn:Label ID="lbRequiredAuthImage" runat="server" Text="Subscribers only" /></td><td><asp:TextBox ID="txtRequiredAuthImage" runat="server" /></td></tr>
    <tr><td>Read more</td><td><asp:TextBox ID="txtReadMoreImage" runat="server" /></td></tr>
</table>
