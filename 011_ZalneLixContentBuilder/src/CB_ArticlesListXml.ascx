<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.CB_ArticlesListXml" %>
<%@ Register TagPrefix="cb" TagName="Pager" Src="CB_Pager.ascx" %>
<%@ Register TagPrefix="cart" Namespace="ZalneLix.CB.ComponentArt.Web.UI" Assembly="ZalneLix.CB.ComponentArt.Web.UI" %>
<asp:Literal ID="litStyle" runat="server" />
<asp:Label ID="lblErrorWarning" runat="server" CssClass="NormalRed" />
<asp:Panel ID="Panel1" runat="server">
    <span id="lblList" runat="server"></span>
    <asp:Panel ID="pnlList" runat="server">
        <cb:Pager ID="PagerTop" runat="server" />
        <asp:PlaceHolder ID="plcList" runat="server">
            <cart:CallBack ID="callBackData" runat="server"><asp:Literal ID="litList" runat="server" /></cart:CallBack>
            <script type="text/javascript">
                function <%= callBackData.ClientObjectId %>_runCallBack(parameter) { <%= callBackData.ClientObjectId %>.callback(parameter); }
            </script>
        </asp:PlaceHolder>
        <cb:Pager ID="PagerBottom" runat="server" />
    </asp:Panel>
</asp:Panel>
