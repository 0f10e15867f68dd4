namespace ZalneLix.ContentBuilder.UserControls
{
    public partial class RelatedContentTemplatesSettings
    {
        protected System.Web.UI.WebControls.ListBox lbxTemplates;
        protected System.Web.UI.WebControls.Panel pnlAdmin;
    }
}
