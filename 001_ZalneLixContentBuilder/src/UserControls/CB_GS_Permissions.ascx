<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.UserControls.CB_GS_Permissions" %>
<%@ Register TagPrefix="cart" Namespace="ZalneLix.CB.ComponentArt.Web.UI" Assembly="ZalneLix.CB.ComponentArt.Web.UI" %>
<%@ Register TagPrefix="dnn" TagName="Label" Src="~/controls/LabelControl.ascx" %>
<%@ Register TagPrefix="cb" TagName="GSListView" Src="CB_GS_ListView.ascx" %>
<script type="text/javascript">
    function <%= TreeViewCallback.ClientID %>CategoriesTreeNodeSelect(node) { <%= TreeViewCallback.ClientObjectId %>.callback(node.Value); }
    function GSPortalChanged(list) { <%= TreeViewCallback.ClientObjectId %>.callback('PORTAL_ID' + list.value); }
</script>
<dnn:Label ID="lblPortals" runat="server" Text="Portal" />
<asp:DropDownList ID="ddlPortals" runat="server" onchange="GSPortalChanged(this)" />
<table>
    <tr>
        <td valign="top"><cart:TreeView ID="tvCategories" runat="server" /></td>
        <td valign="top">
            <cart:CallBack ID="TreeViewCallback" runat="server">
                <asp:PlaceHolder ID="PlaceHolder1" runat="server"><cb:GSListView ID="ctlCBGSListView" runat="server" Visible="false" /></asp:PlaceHolder>
            </cart:CallBack>
        </td>
    </tr>
</table>
