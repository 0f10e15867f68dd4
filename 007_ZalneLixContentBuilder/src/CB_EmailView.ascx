<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.CB_EmailView" %>
<asp:ImageButton ID="btnSubscribeImage" runat="server" ImageUrl="images/subscribe.gif" AlternateText="Subscribe" OnClick="btnSubscribe_Click" />
<asp:LinkButton ID="btnSubscribe" runat="server" Text="Subscribe to new articles" OnClick="btnSubscribe_Click" />
