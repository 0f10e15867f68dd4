<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.UserControls.CB_GlobalSettings" %>
<%@ Register TagPrefix="cart" Namespace="ZalneLix.CB.ComponentArt.Web.UI" Assembly="ZalneLix.CB.ComponentArt.Web.UI" %>
<cart:TabStrip ID="tbstrMainGS" runat="server" MultiPageId="mpMainGS" />
<cart:MultiPage ID="mpMainGS" runat="server" />
