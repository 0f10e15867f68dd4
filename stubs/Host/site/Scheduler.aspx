<%@ Page Language="C#" AutoEventWireup="false" Inherits="ZalneLix.Host.SchedulerPage" %>
<!DOCTYPE html>
<html>
<head><title>Scheduler</title></head>
<body>
    <p><a href="Default.aspx">Modules</a></p>
    <h2>Scheduler</h2>
    <form method="post" action="Scheduler.aspx">
        <asp:Literal ID="Tasks" runat="server" />
    </form>
    <asp:Literal ID="History" runat="server" />
</body>
</html>
