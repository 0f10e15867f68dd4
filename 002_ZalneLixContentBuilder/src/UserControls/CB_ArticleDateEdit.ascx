<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.UserControls.CB_ArticleDateEdit" %>
<%@ Register TagPrefix="dnn" TagName="Label" Src="~/controls/LabelControl.ascx" %>
<dnn:Label ID="pl_Date" runat="server" />
<asp:TextBox ID="txt_Date" runat="server" Columns="12" />
<asp:HyperLink ID="cmd_Date" runat="server" Text="Calendar" />
<asp:CompareValidator ID="val_Date" runat="server" ControlToValidate="txt_Date" Operator="DataTypeCheck" Type="Date" Display="Dynamic" ErrorMessage="Invalid date" />
