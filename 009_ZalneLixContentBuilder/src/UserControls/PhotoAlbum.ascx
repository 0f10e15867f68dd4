<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.UserControls.PhotoAlbum" %>
<asp:Literal ID="_litPhotos" runat="server" />
