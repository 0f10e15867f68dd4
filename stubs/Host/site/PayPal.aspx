<%@ Page Language="C#" AutoEventWireup="false" Inherits="ZalneLix.Host.PayPalPage" %>
