<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.CB_TickerView" %>
<%@ Register TagPrefix="cart" Namespace="ZalneLix.CB.ComponentArt.Web.UI" Assembly="ZalneLix.CB.ComponentArt.Web.UI" %>
<cart:Rotator ID="rtrSimpleRotator" runat="server">
    <SlideTemplate>
        <p><a href='<%# ArticlesLink(Eval("ArticleID").ToString()) %>'><%# Eval("Title") %></a> <%# ReturnShortCreatedDate(Eval("CreatedDate").ToString()) %><br /><%# ReturnDescription(Eval("Description").ToString()) %></p>
    </SlideTemplate>
</cart:Rotator>
<cart:Rotator ID="rtrWithTickers" runat="server">
    <SlideTemplate>
        <p><a href='<%# ArticlesLink(Eval("ArticleID").ToString()) %>'><%# Eval("Title") %></a> <%# ReturnShortCreatedDate(Eval("CreatedDate").ToString()) %><br /><%# ReturnDescription(Eval("Description").ToString()) %></p>
    </SlideTemplate>
</cart:Rotator>
<cart:Ticker ID="TitleTicker" runat="server" />
<cart:Ticker ID="CategoriesTicker" runat="server" />
<cart:Ticker ID="DateTicker" runat="server" />
<cart:Rotator ID="rtrVerticalHeadlinesRotator" runat="server">
    <SlideTemplate>
        <p><a href='<%# ArticlesLink(Eval("ArticleID").ToString()) %>'><%# Eval("Title") %></a> <%# ReturnShortCreatedDate(Eval("CreatedDate").ToString()) %></p>
    </SlideTemplate>
</cart:Rotator>
<cart:Rotator ID="rtrHorizontalHeadlinesRotator" runat="server">
    <SlideTemplate>
        <span><a href='<%# ArticlesLink(Eval("ArticleID").ToString()) %>'><%# Eval("Title") %></a> <%# ReturnShortCreatedDate(Eval("CreatedDate").ToString()) %></span>
    </SlideTemplate>
</cart:Rotator>
