<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.CB_CommentsEx" %>
<%@ Register TagPrefix="cart" Namespace="ZalneLix.CB.ComponentArt.Web.UI" Assembly="ZalneLix.CB.ComponentArt.Web.UI" %>
<asp:Literal ID="litStyle" runat="server" />
<asp:PlaceHolder ID="plcList" runat="server">
    <cart:CallBack ID="callBackData" runat="server"><asp:Literal ID="litList" runat="server" /></cart:CallBack>
</asp:PlaceHolder>
<cart:CallBack ID="CommentsCallback" runat="server">
    <asp:PlaceHolder ID="PlaceHolder1" runat="server">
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
            function <%= callBackData.ClientID %>_runCallBack(parameter) { <%= callBackData.ClientID %>.callback(parameter); }
        </script>
    </asp:PlaceHolder>
</cart:CallBack>
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="CommentTitle" ErrorMessage="Title required. " />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="CommentAuthorName" ErrorMessage="Name required. " />
<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="CommentBody" ErrorMessage="Comment required." />
