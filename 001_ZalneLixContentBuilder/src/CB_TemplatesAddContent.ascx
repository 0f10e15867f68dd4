<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.CB_TemplatesAddContentEdit" %>
<table>
    <tr>
        <td>Template Name</td>
        <td>
            <asp:TextBox ID="txtTemplateName" runat="server" />
            <asp:RequiredFieldValidator ID="reqTemplateName" runat="server" ControlToValidate="txtTemplateName" Display="Dynamic" />
        </td>
    </tr>
    <tr>
        <td>Description</td>
        <td><asp:TextBox ID="txtDescTemplate" runat="server" TextMode="MultiLine" Rows="3" Columns="50" /></td>
    </tr>
    <tr>
        <td>Portal</td>
        <td><asp:DropDownList ID="_ddlPortals" runat="server" AutoPostBack="true" /></td>
    </tr>
    <tr>
        <td>Roles</td>
        <td><asp:ListBox ID="_lbxRolesFortemplate" runat="server" SelectionMode="Multiple" Rows="5" /></td>
    </tr>
</table>
<asp:GridView ID="dtgTabsList" runat="server" AutoGenerateColumns="false">
    <Columns>
        <asp:BoundField HeaderText="Tab" DataField="Name" />
        <asp:TemplateField>
            <ItemTemplate>
                <asp:HyperLink runat="server" NavigateUrl='<%# TabEditURL((string)Eval("Guid")) %>' Visible='<%# IsVisible((string)Eval("Guid")) %>' Text="Edit" />
                <asp:LinkButton runat="server" CommandName="DeleteTab" CommandArgument='<%# Eval("Guid") %>' Visible='<%# IsVisible((string)Eval("Guid")) %>' CausesValidation="false" Text="Delete" />
                <asp:LinkButton runat="server" CommandName="MoveUpTab" CommandArgument='<%# Eval("Guid") %>' Visible='<%# IsVisibleMoveUp((string)Eval("Guid")) %>' CausesValidation="false" Text="Up" />
                <asp:LinkButton runat="server" CommandName="MoveDownTab" CommandArgument='<%# Eval("Guid") %>' Visible='<%# IsVisibleMoveDown((string)Eval("Guid")) %>' CausesValidation="false" Text="Down" />
            </ItemTemplate>
        </asp:TemplateField>
    </Columns>
</asp:GridView>
<asp:HyperLink ID="cmdAddNewTab" runat="server" Text="Add New Tab" />
<p>
    <asp:LinkButton ID="cmdUpdate" runat="server" Text="Update" />
    <asp:LinkButton ID="cmdCancel" runat="server" Text="Cancel" CausesValidation="false" />
    <asp:LinkButton ID="cmdDelete" runat="server" Text="Delete" CausesValidation="false" />
</p>
