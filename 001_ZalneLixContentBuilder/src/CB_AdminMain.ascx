<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.CB_AdminMain" %>
<%@ Register TagPrefix="cart" Namespace="ZalneLix.CB.ComponentArt.Web.UI" Assembly="ZalneLix.CB.ComponentArt.Web.UI" %>
<%@ Register TagPrefix="cb" TagName="CategoriesEdit" Src="CB_CategoriesEdit.ascx" %>
<%@ Register TagPrefix="cb" TagName="AuthorsList" Src="UserControls/CB_AuthorsList.ascx" %>
<%@ Register TagPrefix="cb" TagName="CommentsTemplatesSettings" Src="UserControls/ZalneLix.CB.CommentsTemplatesSettings.ascx" %>
<%@ Register TagPrefix="cb" TagName="RelatedContentTemplatesSettings" Src="UserControls/RelatedContentTemplatesSettings.ascx" %>
<%@ Register TagPrefix="cb" TagName="License" Src="UserControls/License.ascx" %>
<%@ Register TagPrefix="cb" TagName="AdminFullView" Src="UserControls/CB_AdminFullView.ascx" %>
<%@ Register TagPrefix="cb" TagName="EmailSubscriptionSettings" Src="UserControls/CB_EmailSubscriptionSettings.ascx" %>
<%@ Register TagPrefix="cb" TagName="EmailAFriendSettings" Src="UserControls/CB_EmailAFriendSettings.ascx" %>
<%@ Register TagPrefix="cb" TagName="GSPermissions" Src="UserControls/CB_GS_Permissions.ascx" %>
<%@ Register TagPrefix="cb" TagName="TemplatesAddContent" Src="UserControls/CB_TemplatesAddContentEdit.ascx" %>
<%@ Register TagPrefix="cb" TagName="GSArticleSettings" Src="UserControls/EditGSArticleSettings.ascx" %>
<cart:TabStrip ID="tbstrMain" runat="server" MultiPageId="mpMain">
    <Tabs>
        <cart:TabStripTab ID="tabCategories" />
        <cart:TabStripTab ID="tabAuthors" />
        <cart:TabStripTab ID="tabGlobalSettings" />
        <cart:TabStripTab ID="tabCommentsTemplates" />
        <cart:TabStripTab ID="tabRelatedContentTemplates" />
        <cart:TabStripTab ID="tabLicense" />
    </Tabs>
</cart:TabStrip>
<cart:MultiPage ID="mpMain" runat="server">
    <cart:PageView ID="pvCategories" runat="server"><cb:CategoriesEdit ID="ctlCategoriesEdit" runat="server" /></cart:PageView>
    <cart:PageView ID="pvAuthors" runat="server"><cb:AuthorsList ID="ctlAuthorsList" runat="server" /></cart:PageView>
    <cart:PageView ID="pvGlobalSettings" runat="server">
        <cart:TabStrip ID="tbstrMainGS" runat="server" MultiPageId="mpMainGS">
            <Tabs>
                <cart:TabStripTab ID="tabFullViews" />
                <cart:TabStripTab ID="tabOthersSettings" />
                <cart:TabStripTab ID="tabEmailAFriendSettings" />
                <cart:TabStripTab ID="tabPermissions" />
                <cart:TabStripTab ID="tabTemplates" />
                <cart:TabStripTab ID="tabArticleSettings" />
            </Tabs>
        </cart:TabStrip>
        <cart:MultiPage ID="mpMainGS" runat="server">
            <cart:PageView ID="pvFullViews" runat="server"><cb:AdminFullView ID="ctlAdminFullView" runat="server" /></cart:PageView>
            <cart:PageView ID="pvOthersSettings" runat="server"><cb:EmailSubscriptionSettings ID="ctlEmailSubscriptionSettings" runat="server" /></cart:PageView>
            <cart:PageView ID="pvEmailAFriendSettings" runat="server"><cb:EmailAFriendSettings ID="ctlEmailAFriendSettings" runat="server" /></cart:PageView>
            <cart:PageView ID="pvPermissions" runat="server"><cb:GSPermissions ID="ctlCBGSPermissions" runat="server" /></cart:PageView>
            <cart:PageView ID="pvTemplates" runat="server"><cb:TemplatesAddContent ID="ctlTemplatesAddContent" runat="server" /></cart:PageView>
            <cart:PageView ID="pvArticleSettings" runat="server"><cb:GSArticleSettings ID="ctlGSArticleSettings" runat="server" /></cart:PageView>
        </cart:MultiPage>
    </cart:PageView>
    <cart:PageView ID="pvCommentsTemplates" runat="server"><cb:CommentsTemplatesSettings ID="_ctlCommentsTemplatesSettings" runat="server" /></cart:PageView>
    <cart:PageView ID="pvRelatedContentTemplates" runat="server"><cb:RelatedContentTemplatesSettings ID="_ctlRelatedContentTemplatesSettings" runat="server" /></cart:PageView>
    <cart:PageView ID="pvLicense" runat="server"><cb:License ID="_ctlCBLicense" runat="server" /></cart:PageView>
</cart:MultiPage>
