<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.UserControls.CB_ArticleProductLMApplications" %>
<asp:GridView ID="_grdList" runat="server" AutoGenerateColumns="false">
    <Columns>
        <asp:BoundField DataField="ApplicationName" HeaderText="Application" />
        <asp:TemplateField>
            <ItemTemplate>
                <asp:LinkButton ID="_btnEdit" runat="server" CommandName="EditLMApp" CommandArgument='<%# Eval("LMAppId") %>' Text="Edit" />
                <asp:LinkButton ID="_btnDelete" runat="server" CommandName="DeleteLMApp" CommandArgument='<%# Eval("LMAppId") %>' Text="Delete" />
            </ItemTemplate>
        </asp:TemplateField>
    </Columns>
</asp:GridView>
<asp:LinkButton ID="_btnCreateLMApp" runat="server" />
<asp:Panel ID="_pnlCreateEditLMApp" runat="server" Visible="false">
    <asp:DropDownList ID="_ddlLMApps" runat="server" /> <asp:Label ID="_lblInvalidLMApp" runat="server" CssClass="NormalRed" />
    <asp:LinkButton ID="_btnSave" runat="server" /> <asp:LinkButton ID="_btnCancel" runat="server" CausesValidation="false" />
</asp:Panel>
