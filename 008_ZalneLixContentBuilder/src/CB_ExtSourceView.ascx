<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.CB_ExtSourceView" %>
<%@ Register TagPrefix="cart" Namespace="ZalneLix.CB.ComponentArt.Web.UI" Assembly="ZalneLix.CB.ComponentArt.Web.UI" %>
<cart:CallBack ID="tvGridListCallback" runat="server">
    <cart:Grid ID="grdList" runat="server">
        <Levels>
            <cart:GridLevel>
                <Columns>
                    <cart:GridColumn DataField="ExternalSourceID" HeadingText="" DataCellServerTemplateId="EditTemplate" />
                    <cart:GridColumn DataField="SourceName" HeadingText="Name" />
                    <cart:GridColumn DataField="SourceDescription" HeadingText="Description" />
                </Columns>
            </cart:GridLevel>
        </Levels>
        <ServerTemplates>
            <cart:GridServerTemplate ID="EditTemplate">
                <Template><asp:LinkButton runat="server" Text="Edit" CommandName='<%# Container.DataItem["ExternalSourceID"] %>' /></Template>
            </cart:GridServerTemplate>
        </ServerTemplates>
    </cart:Grid>
</cart:CallBack>
