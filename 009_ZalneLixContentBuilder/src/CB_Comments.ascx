<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.CB_Comments" %>
<%@ Register TagPrefix="cart" Namespace="ZalneLix.CB.ComponentArt.Web.UI" Assembly="ZalneLix.CB.ComponentArt.Web.UI" %>
<cart:CallBack ID="CommentsCallback" runat="server">
    <asp:PlaceHolder ID="PlaceHolder1" runat="server">
        <asp:Repeater ID="rptComments" runat="server">
            <ItemTemplate>
                <p><b><%# Eval("CommentTitle") %></b> (<%# Eval("CommentAuthorName") %>, <%# Eval("CommentDate") %>)<br />
                <%# Eval("CommentBody") %>
                <asp:LinkButton runat="server" CommandName="hide" CommandArgument='<%# Eval("CommentID") %>' OnCommand="CommandHide" Visible='<%# IsAdmin %>' Text="Hide/show" /></p>
            </ItemTemplate>
        </asp:Repeater>
        <table>
            <tr><td>Title</td><td><asp:TextBox ID="CommentTitle" runat="server" /></td></tr>
            <tr><td>Name</td><td><asp:TextBox ID="CommentAuthorName" runat="server" /></td></tr>
            <tr><td>Comment</td><td><asp:TextBox ID="CommentBody" runat="server" TextMode="MultiLine" Rows="5" Columns="50" /></td></tr>
        </table>
        <asp:LinkButton ID="AddComment" runat="server" Text="Add comment" />
        <script type="text/javascript">
            function SaveComment() {
                if (window.event) window.event.preventDefault();
                if (typeof Page_ClientValidate == 'function' && !Page_ClientValidate()) return;
                var text = function (id) { return document.getElementById(id).value; };
                <%= CommentsCallback.ClientID %>.callback('<CommentTitle>' + text('<%= CommentTitle.ClientID %>') + '</CommentTitle><CommentAuthorName>'
                    + text('<%= CommentAuthorName.ClientID %>') + '</CommentAuthorName><CommentBody>' + text('<%= CommentBody.ClientID %>') + '</CommentBody>');
            }
        </script>
    </asp:PlaceHolder>
</cart:CallBack>
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="CommentTitle" ErrorMessage="Title required. " />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="CommentAuthorName" ErrorMessage="Name required. " />
<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="CommentBody" ErrorMessage="Comment required." />
