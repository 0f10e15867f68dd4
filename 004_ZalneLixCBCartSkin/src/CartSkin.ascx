<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.CB.CartSkin.CartSkin" %>
