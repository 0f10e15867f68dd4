<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.CB_ExtSourcesList" %>
<%@ Register TagPrefix="dnn" TagName="Label" Src="~/controls/LabelControl.ascx" %>
<%@ Register TagPrefix="cart" Namespace="ZalneLix.CB.ComponentArt.Web.UI" Assembly="ZalneLix.CB.ComponentArt.Web.UI" %>
<dnn:Label ID="pl_Ext" runat="server" Text="External source:" ControlName="lbxSources" />
<cart:CallBack ID="sourceCallback" runat="server">
    <asp:PlaceHolder ID="PlaceHolder1" runat="server">
        <asp:ListBox ID="lbxSources" runat="server" Rows="5" onchange="extSourceSelect(this.value)" />
        <asp:TextBox ID="txtSourceDefinition" runat="server" Columns="40" />
    </asp:PlaceHolder>
</cart:CallBack>
<script type="text/javascript">
    function extSourceSelect(id) { <%= sourceCallback.ClientID %>.callback(id); }
</script>
