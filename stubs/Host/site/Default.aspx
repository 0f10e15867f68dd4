<%@ Page Language="C#" AutoEventWireup="false" Inherits="ZalneLix.Host.DefaultPage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>ZalneLix CB</title>
</head>
<body>
    <form id="Form" runat="server">
        <asp:ScriptManager ID="ScriptManager" runat="server" />
        <asp:PlaceHolder ID="ContentPane" runat="server" />
    </form>
</body>
</html>
