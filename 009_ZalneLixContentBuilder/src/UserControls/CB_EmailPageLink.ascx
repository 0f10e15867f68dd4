<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.UserControls.CB_EmailPageLink" %>
<%@ Register TagPrefix="cart" Namespace="ZalneLix.CB.ComponentArt.Web.UI" Assembly="ZalneLix.CB.ComponentArt.Web.UI" %>
<cart:Snap ID="snpEmailPageLink" runat="server">
    <Header>E-mail this page to a friend</Header>
    <Content>
        E-mail address: <asp:TextBox ID="txtEmailAddress" runat="server" />
        <asp:Button ID="btnSendEmail" runat="server" Text="Send" OnClick="btnSendEmail_Click" />
        <cart:CallBack ID="SendEmailCallback" runat="server">
            <asp:PlaceHolder ID="pcSaveMessage" runat="server">
                <asp:Label ID="lblOK" runat="server" Text="The e-mail was sent." Visible="false" />
                <asp:Label ID="lblError" runat="server" Visible="false" />
            </asp:PlaceHolder>
        </cart:CallBack>
    </Content>
</cart:Snap>
