<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.CB_CategoriesTree" %>
<%@ Register TagPrefix="cart" Namespace="ZalneLix.CB.ComponentArt.Web.UI" Assembly="ZalneLix.CB.ComponentArt.Web.UI" %>
<asp:Label ID="lblTitle" runat="server" Text='<%# Title %>' />
<asp:Panel ID="pnlView" runat="server">
    <cart:CallBack ID="TreeViewCallback" runat="server">
        <asp:PlaceHolder ID="PlaceHolder1" runat="server">
            <div id="divTree" runat="server"><cart:TreeView ID="tvCategories" runat="server" /></div>
        </asp:PlaceHolder>
    </cart:CallBack>
    <asp:PlaceHolder runat="server">
        <script type="text/javascript">
            function <%= TreeViewCallback.ClientObjectId %>CategoriesTreeNodeSelect(node) { <%= TreeViewCallback.ClientObjectId %>.callback(node.Value); }
        </script>
    </asp:PlaceHolder>
    <asp:LinkButton ID="btnCmd" runat="server" Text='<%# CommandLabel %>' Visible='<%# ShowCommandButton %>' />
</asp:Panel>
<asp:Panel ID="pnlEditTree" runat="server" Visible='<%# ShowEditor %>'>
    <asp:LinkButton ID="btnEdit" runat="server" Text="Edit" CommandName="Edit" />
    <asp:LinkButton ID="btnDelete" runat="server" Text="Delete" CommandName="Delete" />
    <asp:Panel ID="pnlEdit" runat="server">
        <asp:TextBox ID="txtNewNode" runat="server" />
        <asp:LinkButton ID="btnAddRoot" runat="server" Text="Add root" />
        <asp:LinkButton ID="btnAddSelected" runat="server" Text="Add to selected" />
        <asp:LinkButton ID="btnSave" runat="server" Text="Save" CommandName="Save" />
        <asp:LinkButton ID="btnCancel" runat="server" Text="Cancel" CommandName="Cancel" />
    </asp:Panel>
</asp:Panel>
