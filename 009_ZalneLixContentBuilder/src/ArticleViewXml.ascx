<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.CB_ArticleViewXml" %>
<%@ Register TagPrefix="cart" Namespace="ZalneLix.CB.ComponentArt.Web.UI" Assembly="ZalneLix.CB.ComponentArt.Web.UI" %>
<%@ Register TagPrefix="cb" TagName="ContentRate" Src="CB_ContentRate.ascx" %>
<%@ Register TagPrefix="cb" TagName="CommentsEx" Src="CB_CommentsEx.ascx" %>
<%@ Register TagPrefix="cb" TagName="EmailPageLink" Src="UserControls/CB_EmailPageLink.ascx" %>
<%@ Register TagPrefix="cb" TagName="ProductOptions" Src="UserControls/CB_ProductOptions.ascx" %>
<%@ Register TagPrefix="cb" TagName="RelatedArticles" Src="UserControls/CB_RelatedArticles.ascx" %>
<%@ Register TagPrefix="cb" TagName="PhotoAlbum" Src="UserControls/PhotoAlbum.ascx" %>
<%@ Register TagPrefix="cb" TagName="AuthorInfoView" Src="UserControls/CB_AuthorInfoView.ascx" %>
<asp:Literal ID="litLicInfo" runat="server" />
<asp:Panel ID="pnlAll" runat="server">
    <asp:LinkButton ID="_lnkEditArt" runat="server" Text="Edit article" />
    <asp:Label ID="_lblTitle" runat="server" />
    <cb:ProductOptions ID="_ctlCB_ProductOptions" runat="server" Visible="false" />
    <asp:Label ID="lblView" runat="server" />
    <asp:PlaceHolder ID="plhMultipageContent" runat="server" />
    <asp:Literal ID="_litPlayer" runat="server" />
    <table><tr id="_trPhotos" runat="server"><td><cb:PhotoAlbum ID="_ctlPhotoAlbum" runat="server" /></td></tr></table>
    <asp:Panel ID="pnlAuthors" runat="server" Visible="false">
        <asp:Repeater ID="Repeater1" runat="server">
            <ItemTemplate><cb:AuthorInfoView runat="server" AuthorId='<%# (int)Container.DataItem %>' ShowAuthorWithArticle='<%# showAuthorWithArticle.ToString() %>' ShowShortBio='<%# showShortBio.ToString() %>' /></ItemTemplate>
        </asp:Repeater>
    </asp:Panel>
    <cb:EmailPageLink ID="ctrEmailPageLink" runat="server" />
    <span onchange="CB_SetCommentsEnabled()">
        <asp:CheckBox ID="_chkCommentsEnabled" runat="server" />
        <asp:CheckBox ID="_chkIsCommentsExpanded" runat="server" />
        <asp:CheckBox ID="_chkIsRelatedContentExpanded" runat="server" />
    </span>
    <cart:CallBack ID="callBackCommentsEnabled" runat="server" />
    <cart:Snap ID="snpRating" runat="server">
        <Header>Rating</Header>
        <Content><cb:ContentRate ID="Rate" runat="server" /></Content>
    </cart:Snap>
    <cart:Snap ID="snpComments" runat="server">
        <Header>Comments</Header>
        <Content><cb:CommentsEx ID="_ctlComments" runat="server" /></Content>
    </cart:Snap>
    <cart:Snap ID="snpRelatedArticles" runat="server">
        <Header>Related content</Header>
        <Content><cb:RelatedArticles ID="_ctlCB_RelatedArticles" runat="server" /></Content>
    </cart:Snap>
    <asp:HyperLink ID="cmdReturn" runat="server" />
    <script type="text/javascript">
        function GoTo(page) {
            var views = document.querySelectorAll('[data-pageview]');
            for (var i = 0; i < views.length; i++) views[i].style.display = i == page - 1 ? '' : 'none';
        }
        function CB_SetCommentsEnabled() {
            var checked = function (id) { return document.getElementById(id).checked; };
            <%= callBackCommentsEnabled.ClientID %>.callback(checked('<%= _chkCommentsEnabled.ClientID %>') + '|'
                + checked('<%= _chkIsCommentsExpanded.ClientID %>') + '|' + checked('<%= _chkIsRelatedContentExpanded.ClientID %>'));
        }
    </script>
</asp:Panel>
