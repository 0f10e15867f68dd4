<%@ WebService Language="C#" Class="ZalneLix.ContentBuilder.Store_Service, ZalneLix.CB.Admin" %>
