<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.UserControls.ExtRelatedContentView" %>
<%@ Register TagPrefix="dnn" TagName="TextEditor" Src="~/controls/TextEditor.ascx" %>
<%@ Register TagPrefix="dnn" TagName="Url" Src="~/controls/URLControl.ascx" %>
<asp:GridView ID="_grdList" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10">
    <Columns>
        <asp:BoundField DataField="Title" HeaderText="Title" />
        <asp:BoundField DataField="Url" HeaderText="Link" />
        <asp:TemplateField>
            <ItemTemplate>
                <asp:LinkButton runat="server" CommandName="EditExternalRelated" CommandArgument='<%# Eval("ExternalRelatedId") %>' Text="Edit" />
                <asp:LinkButton runat="server" CommandName="DeleteExternalRelated" CommandArgument='<%# Eval("ExternalRelatedId") %>' Text="Delete" />
            </ItemTemplate>
        </asp:TemplateField>
    </Columns>
</asp:GridView>
<asp:LinkButton ID="_btnCreateAbout" runat="server" />
<asp:Label ID="_lblInvalidAbout" runat="server" />
<asp:Panel ID="_pnlCreateEditAbout" runat="server" Visible="false">
    <table>
        <tr><td>Title</td><td><asp:TextBox ID="txtTitle" runat="server" Columns="60" /></td></tr>
        <tr><td>Description</td><td><dnn:TextEditor ID="rdDescription" runat="server" /></td></tr>
        <tr><td>Image</td><td><dnn:Url ID="urlImageURL" runat="server" /></td></tr>
        <tr><td>Link</td><td><dnn:Url ID="urlExternal" runat="server" /></td></tr>
    </table>
    <asp:LinkButton ID="_btnSave" runat="server" />
    <asp:LinkButton ID="_btnCancel" runat="server" />
</asp:Panel>
