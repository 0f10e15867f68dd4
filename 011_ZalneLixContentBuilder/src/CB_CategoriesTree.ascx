<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.CB_CategoriesTree" %>
<%@ Register TagPrefix="cart" Namespace="ZalneLix.CB.ComponentArt.Web.UI" Assembly="ZalneLix.CB.ComponentArt.Web.UI" %>
<asp:Panel ID="pnlView" runat="server">
    <asp:Label ID="lblTitle" runat="server" Text='<%# Title %>' />
    <asp:LinkButton ID="btnCmd" runat="server" Text='<%# CommandLabel %>' Visible='<%# ShowCommandButton %>' />
    <div id="divTree" runat="server">
        <cart:CallBack ID="TreeViewCallback" runat="server">
            <asp:PlaceHolder ID="PlaceHolder1" runat="server">
                <cart:TreeView ID="tvCategories" runat="server" />
            </asp:PlaceHolder>
        </cart:CallBack>
    </div>
</asp:Panel>
<asp:Panel ID="pnlEditTree" runat="server" Visible='<%# ShowEditor %>'>
    <asp:LinkButton ID="btnEdit" runat="server" Text="Edit" />
    <asp:LinkButton ID="btnDelete" runat="server" Text="Delete" />
    <asp:Panel ID="pnlEdit" runat="server" Visible="false">
        <asp:TextBox ID="txtNewNode" runat="server" />
        <asp:LinkButton ID="btnAddRoot" runat="server" Text="Add root" />
        <asp:LinkButton ID="btnAddSelected" runat="server" Text="Add to selected" />
        <asp:LinkButton ID="btnSave" runat="server" Text="Save" />
        <asp:LinkButton ID="btnCancel" runat="server" Text="Cancel" />
    </asp:Panel>
</asp:Panel>
