<%@ Page Language="C#" AutoEventWireup="true" Inherits="ZalneLix.CB.Store.UI.Notify" %>
