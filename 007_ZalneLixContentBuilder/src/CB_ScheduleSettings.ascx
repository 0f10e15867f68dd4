<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.CB_ScheduleSettings" %>
<%@ Register TagPrefix="dnn" TagName="Label" Src="~/controls/LabelControl.ascx" %>
<dnn:Label ID="lblScheduleError" runat="server" Visible="false" />
<table>
    <tr>
        <td><dnn:Label ID="plEnableScheduler" runat="server" Text="Enabled" ControlName="cbxEnableScheduler" /></td>
        <td><asp:CheckBox ID="cbxEnableScheduler" runat="server" /></td>
    </tr>
    <tr>
        <td>Run every</td>
        <td>
            <asp:TextBox ID="txtTimeLapse" runat="server" Columns="5" />
            <asp:DropDownList ID="ddlTimeLapseMeasurement" runat="server">
                <asp:ListItem Value="s" Text="Seconds" />
                <asp:ListItem Value="m" Text="Minutes" />
                <asp:ListItem Value="h" Text="Hours" />
                <asp:ListItem Value="d" Text="Days" />
            </asp:DropDownList>
        </td>
    </tr>
    <tr>
        <td>Retry after failure</td>
        <td>
            <asp:TextBox ID="txtRetryTimeLapse" runat="server" Columns="5" />
            <asp:DropDownList ID="ddlRetryTimeLapseMeasurement" runat="server">
                <asp:ListItem Value="s" Text="Seconds" />
                <asp:ListItem Value="m" Text="Minutes" />
                <asp:ListItem Value="h" Text="Hours" />
                <asp:ListItem Value="d" Text="Days" />
            </asp:DropDownList>
        </td>
    </tr>
    <tr>
        <td>Keep history</td>
        <td>
            <asp:DropDownList ID="ddlRetainHistoryNum" runat="server">
                <asp:ListItem Value="0" Text="None" />
                <asp:ListItem Value="1" />
                <asp:ListItem Value="5" />
                <asp:ListItem Value="10" Selected="true" />
                <asp:ListItem Value="50" />
                <asp:ListItem Value="-1" Text="All" />
            </asp:DropDownList>
        </td>
    </tr>
    <tr>
        <td>Run on event</td>
        <td>
            <asp:DropDownList ID="ddlAttachToEvent" runat="server">
                <asp:ListItem Value="" Text="None" />
                <asp:ListItem Value="APPLICATION_START" Text="Application start" />
            </asp:DropDownList>
        </td>
    </tr>
</table>
<p>
    <asp:LinkButton ID="cmdAddToSchedule" runat="server" Text="Add to schedule" />
    <asp:LinkButton ID="cmdChangeInSchedule" runat="server" Text="Update schedule" />
    <asp:LinkButton ID="cmdRemoveFromSchedule" runat="server" Text="Remove from schedule" />
</p>
