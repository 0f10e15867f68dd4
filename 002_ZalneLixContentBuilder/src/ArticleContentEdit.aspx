<%@ Page Language="C#" AutoEventWireup="false" %>
