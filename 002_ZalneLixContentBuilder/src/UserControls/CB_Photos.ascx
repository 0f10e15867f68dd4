<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.UserControls.CB_Photos" %>
<%@ Register TagPrefix="dnn" TagName="Label" Src="~/controls/LabelControl.ascx" %>
<asp:GridView ID="_gdvCB_Photos" runat="server" AutoGenerateColumns="false">
    <Columns>
        <asp:TemplateField>
            <ItemTemplate><asp:Image ID="_imgPhoto" runat="server" ImageUrl='<%# ReturnPhotoPath(Eval("FileId").ToString(), Eval("Filename").ToString()) %>' /></ItemTemplate>
        </asp:TemplateField>
        <asp:BoundField DataField="Title" HeaderText="Title" />
        <asp:TemplateField>
            <ItemTemplate>
                <asp:LinkButton ID="_btnPhotoEdit" runat="server" CommandName="PhotoEdit" CommandArgument='<%# Eval("FileId") %>' Text="Edit" />
                <asp:LinkButton ID="_btnPhotoDelete" runat="server" CommandName="PhotoDelete" CommandArgument='<%# Eval("FileId") %>' Text="Delete" />
            </ItemTemplate>
        </asp:TemplateField>
    </Columns>
</asp:GridView>
<asp:LinkButton ID="_btnCreatePhoto" runat="server" />
<asp:Panel ID="_pnlCreateEditPhoto" runat="server" Visible="false">
    <dnn:Label ID="lblCreateEditPhoto" runat="server" Text="Photo" />
    <table>
        <tr><td><dnn:Label ID="lblPhotoTitle" runat="server" Text="Title:" /></td><td><asp:TextBox ID="_txtPhotoTitle" runat="server" /></td></tr>
        <tr><td><dnn:Label ID="lblPhotoDescription" runat="server" Text="Description:" /></td><td><asp:TextBox ID="_txtPhotoDescription" runat="server" TextMode="MultiLine" /></td></tr>
        <tr><td><dnn:Label ID="lblPhotoApproved" runat="server" Text="Approved:" /></td><td><asp:CheckBox ID="_chkPhotoApproved" runat="server" /></td></tr>
        <tr><td></td><td><asp:FileUpload ID="filePhoto1" runat="server" /></td></tr>
    </table>
    <asp:LinkButton ID="_btnSave" runat="server" /> <asp:LinkButton ID="_btnCancel" runat="server" CausesValidation="false" />
</asp:Panel>
<asp:LinkButton ID="_lnkReturn" runat="server" Text="Return" CausesValidation="false" />
