<%@ WebService Language="C#" Class="ZalneLix.ContentBuilder.CB_RolesService" %>
