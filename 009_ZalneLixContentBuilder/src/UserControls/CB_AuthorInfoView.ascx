<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.UserControls.CB_AuthorInfoView" %>
<%@ Register TagPrefix="cart" Namespace="ZalneLix.CB.ComponentArt.Web.UI" Assembly="ZalneLix.CB.ComponentArt.Web.UI" %>
<asp:Panel ID="Panel1" runat="server">
    <asp:Panel ID="pnlPhoto" runat="server"><asp:Image ID="imPhoto" runat="server" /></asp:Panel>
    <asp:Panel ID="pnlAuthorsData" runat="server">
        <asp:Label ID="lblAuthor" runat="server" Text="Author:" CssClass="SubHead" /> <asp:Label ID="lblAuthorValue" runat="server" CssClass="Normal" />
        <asp:Panel ID="pnlHomePage" runat="server"><asp:Label ID="lblHomePage" runat="server" Text="Home page:" CssClass="SubHead" /> <asp:Label ID="lblHomePageValue" runat="server" CssClass="Normal" /></asp:Panel>
        <asp:Panel ID="pnlEmail" runat="server"><asp:Label ID="lblEmail" runat="server" Text="E-mail:" CssClass="SubHead" /> <asp:Label ID="lblEmailValue" runat="server" CssClass="Normal" /></asp:Panel>
        <asp:Literal ID="lblShortBio" runat="server" />
        <cart:Snap ID="snpDescription" runat="server">
            <Header><asp:Label ID="lblDescription" runat="server" Text="Description" CssClass="SubHead" /></Header>
            <Content><asp:Literal ID="lblDescriptionValue" runat="server" /></Content>
        </cart:Snap>
    </asp:Panel>
</asp:Panel>
