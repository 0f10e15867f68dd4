<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.CB_ExtSourcesList" %>
<%@ Register TagPrefix="cart" Namespace="ZalneLix.CB.ComponentArt.Web.UI" Assembly="ZalneLix.CB.ComponentArt.Web.UI" %>
<%@ Register TagPrefix="dnn" TagName="Label" Src="~/controls/LabelControl.ascx" %>
<dnn:Label ID="pl_Ext" runat="server" />
<asp:ListBox ID="lbxSources" runat="server" />
<cart:CallBack ID="sourceCallback" runat="server">
    <asp:PlaceHolder ID="PlaceHolder1" runat="server">
        <asp:TextBox ID="txtSourceDefinition" runat="server" />
    </asp:PlaceHolder>
</cart:CallBack>
