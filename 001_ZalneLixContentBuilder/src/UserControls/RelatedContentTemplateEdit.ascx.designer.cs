namespace ZalneLix.ContentBuilder.UserControls
{
    public partial class RelatedContentTemplateEdit
    {
        protected DotNetNuke.UI.UserControls.LabelControl lblTemplateName;
        protected DotNetNuke.UI.UserControls.LabelControl lblcommentTemplate;
        protected System.Web.UI.WebControls.TextBox txtTemplateName;
        protected System.Web.UI.WebControls.LinkButton lnkSaveTemplate;
        protected DotNetNuke.UI.UserControls.TextEditor txtMainTemplate;
        protected DotNetNuke.UI.UserControls.TextEditor txtTemplate;
        protected System.Web.UI.WebControls.Panel pnlDataFields;
        protected System.Web.UI.WebControls.Panel pnlFields;
        protected System.Web.UI.WebControls.LinkButton lnkUpdate;
        protected System.Web.UI.WebControls.LinkButton lnkCancel;
    }
}
