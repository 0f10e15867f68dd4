<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.CB_ContentRate" %>
<table>
    <tr valign="bottom">
        <td><asp:Image ID="Rate1" runat="server" Width="12" Height="2" /></td>
        <td><asp:Image ID="Rate2" runat="server" Width="12" Height="2" /></td>
        <td><asp:Image ID="Rate3" runat="server" Width="12" Height="2" /></td>
        <td><asp:Image ID="Rate4" runat="server" Width="12" Height="2" /></td>
        <td><asp:Image ID="Rate5" runat="server" Width="12" Height="2" /></td>
    </tr>
    <tr>
        <td><asp:Label ID="lblRate1" runat="server" Text="1" /></td>
        <td><asp:Label ID="lblRate2" runat="server" Text="2" /></td>
        <td><asp:Label ID="lblRate3" runat="server" Text="3" /></td>
        <td><asp:Label ID="lblRate4" runat="server" Text="4" /></td>
        <td><asp:Label ID="lblRate5" runat="server" Text="5" /></td>
    </tr>
    <tr>
        <td><asp:LinkButton ID="btnRate1" runat="server" CommandArgument="1" Text="Rate" Visible='<%# CanVote %>' /></td>
        <td><asp:LinkButton ID="btnRate2" runat="server" CommandArgument="2" Text="Rate" Visible='<%# CanVote %>' /></td>
        <td><asp:LinkButton ID="btnRate3" runat="server" CommandArgument="3" Text="Rate" Visible='<%# CanVote %>' /></td>
        <td><asp:LinkButton ID="btnRate4" runat="server" CommandArgument="4" Text="Rate" Visible='<%# CanVote %>' /></td>
        <td><asp:LinkButton ID="btnRate5" runat="server" CommandArgument="5" Text="Rate" Visible='<%# CanVote %>' /></td>
    </tr>
</table>
Rating: <asp:Label ID="lblRating" runat="server" />, votes: <asp:Label ID="lblRatingNo" runat="server" />
