<%@ Control Language="C#" AutoEventWireup="false" Inherits="ZalneLix.ContentBuilder.UserControls.CB_AuthorsList" %>
<asp:HyperLink ID="cmdAddNewAuthor" runat="server" Text="Add New Author" />
<asp:GridView ID="dtgAuthorsList" runat="server" AutoGenerateColumns="false" AllowPaging="true">
    <Columns>
        <asp:TemplateField>
            <ItemTemplate>
                <asp:HyperLink runat="server" NavigateUrl='<%# AuthEditURL(Eval("AuthorID").ToString()) %>' Text="Edit" />
            </ItemTemplate>
        </asp:TemplateField>
        <asp:BoundField HeaderText="First Name" DataField="FirstName" />
        <asp:BoundField HeaderText="Last Name" DataField="LastName" />
        <asp:TemplateField HeaderText="Email">
            <ItemTemplate><%# FormatAuthorEmail(Eval("Email") as string) %></ItemTemplate>
        </asp:TemplateField>
    </Columns>
</asp:GridView>
