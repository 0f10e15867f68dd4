<%@ Page Language="C#" AutoEventWireup="false" Inherits="ZalneLix.Host.DefaultPage" %>
<%@ Register TagPrefix="dnn" TagName="CART" Src="~/DesktopModules/ZalneLix.CB.CartSkin/CartSkin.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>ZalneLix CB</title>
</head>
<body>
    <form id="Form" runat="server">
        <asp:ScriptManager ID="ScriptManager" runat="server" />
        <dnn:CART ID="dnnCART" runat="server" />
        <asp:PlaceHolder ID="ContentPane" runat="server" />
    </form>
</body>
</html>
