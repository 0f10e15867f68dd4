<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.CB_ArticleContentEditEx" %>
<%@ Register TagPrefix="dnnweb" Namespace="DotNetNuke.Web.UI.WebControls" Assembly="DotNetNuke" %>
<asp:Panel ID="_pnlSelectTemplate" runat="server">
    Template: <asp:DropDownList ID="_ddlTemplates" runat="server" />
    <asp:ImageButton ID="_btnNext" runat="server" AlternateText="Next" />
    <asp:LinkButton ID="_lnkNext" runat="server" />
    <asp:ImageButton ID="_btnCancel" runat="server" AlternateText="Cancel" CausesValidation="false" />
    <asp:LinkButton ID="_lnkCancel" runat="server" CausesValidation="false" />
</asp:Panel>
<asp:Panel ID="_pnlContent" runat="server">
    <table>
        <tr id="_trMultilanguage" runat="server">
            <td>Language: <asp:DropDownList ID="_ddlArticleLanguage" runat="server" AutoPostBack="true" /></td>
        </tr>
        <tr id="_trVersions" runat="server">
            <td>
                <dnnweb:DnnGrid ID="dgVersions" runat="server">
                    <ItemTemplate>
                        <%# Eval("Version") %>
                        <asp:ImageButton ID="_btnPreview" runat="server" CommandName="preview" AlternateText="Preview" />
                        <asp:ImageButton ID="_btnRollback" runat="server" CommandName="rollback" AlternateText="Rollback" />
                        <asp:ImageButton ID="_btnRemove" runat="server" CommandName="remove" AlternateText="Remove" />
                    </ItemTemplate>
                </dnnweb:DnnGrid>
            </td>
        </tr>
    </table>
    <asp:PlaceHolder ID="_plhMultipageContent" runat="server" />
    <asp:Label ID="_lblWarning" runat="server" CssClass="NormalRed" />
    <p>
        <asp:LinkButton ID="_cmdUpdate" runat="server" Text="Update" />
        <asp:LinkButton ID="_cmdUpdateAndExit" runat="server" Text="Update and exit" />
        <asp:LinkButton ID="_cmdCancel" runat="server" Text="Cancel" CausesValidation="false" />
        <asp:LinkButton ID="_cmdDelete" runat="server" Text="Delete" CausesValidation="false" />
    </p>
</asp:Panel>
