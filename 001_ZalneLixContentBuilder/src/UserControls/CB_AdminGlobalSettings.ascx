<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.UserControls.CB_GlobalSettings" %>
<%@ Register TagPrefix="cart" Namespace="ZalneLix.CB.ComponentArt.Web.UI" Assembly="ZalneLix.CB.ComponentArt.Web.UI" %>
<%@ Register TagPrefix="cb" TagName="AdminFullView" Src="CB_AdminFullView.ascx" %>
<%@ Register TagPrefix="cb" TagName="EmailSubscriptionSettings" Src="CB_EmailSubscriptionSettings.ascx" %>
<%@ Register TagPrefix="cb" TagName="EmailAFriendSettings" Src="CB_EmailAFriendSettings.ascx" %>
<%@ Register TagPrefix="cb" TagName="GSPermissions" Src="CB_GS_Permissions.ascx" %>
<%@ Register TagPrefix="cb" TagName="TemplatesAddContent" Src="CB_TemplatesAddContentEdit.ascx" %>
<%@ Register TagPrefix="cb" TagName="GSArticleSettings" Src="EditGSArticleSettings.ascx" %>
<cart:TabStrip ID="tbstrMainGS" runat="server" MultiPageId="mpMainGS">
    <Tabs>
        <cart:TabStripTab ID="tabFullViews" Text="Full Views" />
        <cart:TabStripTab ID="tabOthersSettings" Text="E-mail Subscription" />
        <cart:TabStripTab ID="tabEmailAFriendSettings" Text="E-mail a Friend" />
        <cart:TabStripTab ID="tabPermissions" Text="Permissions" />
        <cart:TabStripTab ID="tabTemplates" Text="Article Templates" />
        <cart:TabStripTab ID="tabArticleSettings" Text="Article Settings" />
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
