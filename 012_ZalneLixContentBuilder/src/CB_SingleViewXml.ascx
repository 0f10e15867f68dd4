<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.CB_SingleViewXml" %>
<%@ Register TagPrefix="cb" TagName="ProductOptions" Src="~/DesktopModules/ZalneLix.CB.FullView/UserControls/CB_ProductOptions.ascx" %>
<%@ Register TagPrefix="cb" TagName="RelatedArticles" Src="~/DesktopModules/ZalneLix.CB.FullView/UserControls/CB_RelatedArticles.ascx" %>
<%@ Register TagPrefix="cb" TagName="PhotoAlbum" Src="~/DesktopModules/ZalneLix.CB.FullView/UserControls/PhotoAlbum.ascx" %>
<asp:Literal ID="litLicInfo" runat="server" />
<asp:Panel ID="pnlAll" runat="server">
    <asp:LinkButton ID="_lnkEditArt" runat="server" Text="Edit article" />
    <asp:Label ID="_lblTitle" runat="server" />
    <cb:ProductOptions ID="_ctlCB_ProductOptions" runat="server" Visible="false" />
    <asp:Label ID="lblView" runat="server" />
    <asp:PlaceHolder ID="plhMultipageContent" runat="server" />
    <asp:Panel ID="pnlAuthors" runat="server" Visible="false" />
    <table><tr id="_trPhotos" runat="server"><td><cb:PhotoAlbum ID="_ctlPhotoAlbum" runat="server" /></td></tr></table>
    <div id="_pnlRelated" runat="server"><cb:RelatedArticles ID="_ctlCB_RelatedArticles" runat="server" /></div>
    <script type="text/javascript">
        function GoTo(page) {
            var views = document.querySelectorAll('[data-pageview]');
            for (var i = 0; i < views.length; i++) views[i].style.display = i == page - 1 ? '' : 'none';
        }
    </script>
</asp:Panel>
