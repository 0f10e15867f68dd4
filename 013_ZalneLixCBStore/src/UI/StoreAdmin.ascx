<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.CB.Store.UI.StoreAdmin" %>
<%@ Register TagPrefix="cart" Namespace="ZalneLix.CB.ComponentArt.Web.UI" Assembly="ZalneLix.CB.ComponentArt.Web.UI" %>
Status: <asp:DropDownList ID="_ddlOrderStatus" runat="server" />
<cart:Grid ID="_grdPosts" runat="server" RunningMode="WebService" WebService="ZalneLix.ContentBuilder.Store_Service" WebServiceSelectMethod="GetRecords">
    <Levels>
        <cart:GridLevel>
            <Columns>
                <cart:GridColumn DataField="OrderID" HeadingText="Order" />
                <cart:GridColumn DataField="OrderDate" HeadingText="Date" />
                <cart:GridColumn DataField="Username" HeadingText="User" />
                <cart:GridColumn DataField="PaymentType" HeadingText="Payment" />
                <cart:GridColumn DataField="StatusName" HeadingText="Status" />
            </Columns>
        </cart:GridLevel>
    </Levels>
</cart:Grid>
