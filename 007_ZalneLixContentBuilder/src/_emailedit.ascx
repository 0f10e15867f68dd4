<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.CB_EmailEdit" %>
<%@ Register TagPrefix="cb" TagName="CategoriesTreeView" Src="CB_CategoriesTreeView.ascx" %>
<cb:CategoriesTreeView ID="ctlCategories" runat="server" />
<p>E-mail format: <asp:DropDownList ID="ddlEmailFormat" runat="server" /></p>
<p>
    <asp:LinkButton ID="cmdUpdate" runat="server" Text="Update" OnClick="cmdUpdate_Click" />
    <asp:LinkButton ID="cmdCancel" runat="server" Text="Cancel" OnClick="cmdCancel_Click" />
    <asp:LinkButton ID="btnSendTestEmail" runat="server" Text="Send test e-mail" OnClick="btnSendTestEmail_Click" />
</p>
