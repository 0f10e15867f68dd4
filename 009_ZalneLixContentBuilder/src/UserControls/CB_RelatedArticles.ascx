<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.UserControls.CB_RelatedArticles" %>
<asp:Panel ID="_pnlRelatedArticles" runat="server">
    <asp:GridView ID="_gdvArticles" runat="server" AutoGenerateColumns="false" ShowHeader="false" AllowPaging="true" PageSize="5">
        <Columns>
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:Image runat="server" ImageUrl='<%# ReturnImagePath(Eval("Image") as string) %>' Visible='<%# SetImageVisible(Eval("Image") as string) %>' />
                    <asp:HyperLink runat="server" NavigateUrl='<%# ReturnArticleViewUrl(Eval("ArticleID").ToString()) %>' Text='<%# Eval("Title") %>' />
                    <%# Eval("Description") %>
                    <asp:HyperLink runat="server" NavigateUrl='<%# ReturnArticleViewUrl(Eval("ArticleID").ToString()) %>' Text='<%# ReturnReadMoreLocalization() %>' />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <asp:GridView ID="_gdvExternalContent" runat="server" AutoGenerateColumns="false" ShowHeader="false">
        <Columns>
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:Image runat="server" ImageUrl='<%# ReturnImagePath(Eval("Image") as string) %>' Visible='<%# SetImageVisible(Eval("Image") as string) %>' />
                    <asp:HyperLink runat="server" NavigateUrl='<%# Eval("Url") %>' Text='<%# Eval("Title") %>' />
                    <%# Eval("Description") %>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Panel>
<asp:Panel ID="_pnlTelatedTemplates" runat="server">
    <asp:Literal ID="_litRelatedArticles" runat="server" />
    <asp:Literal ID="_litRelatedContent" runat="server" />
</asp:Panel>
