/*
 * Code-behind for a DotNetNuke module control that lists article templates and lets an editor add,
 * edit or delete them. On first load it binds the list box to the templates from the templates
 * controller, using TemplateID as the value and TemplateName as the text. Add and edit redirect to
 * the template edit control with an id in the URL. Delete first asks the data provider how many
 * posts use the template: it refuses with a localized warning when the count is above zero, and
 * otherwise deletes the template and rebinds the list.
 */
namespace ZalneLix.ContentBuilder.UserControls
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    using DotNetNuke;
    using DotNetNuke.Services;
    using DotNetNuke.Security;
    using DotNetNuke.Services.Exceptions;
    using DotNetNuke.Entities.Modules;
    using DotNetNuke.Entities.Modules.Actions;
    using DotNetNuke.Entities.Host;
    using DotNetNuke.Services.Localization;
    using DotNetNuke.Services.Log.EventLog;
    using DotNetNuke.Common.Utilities;


    using ZalneLix.ContentBuilder.LINQ;


    public class CB_TemplatesAddContent :DotNetNuke.Entities.Modules.PortalModuleBase
    {
        protected DotNetNuke.UI.UserControls.LabelControl lblTemplatesAddContentInfo;
        protected System.Web.UI.WebControls.ListBox lbxTemplates;
        protected System.Web.UI.WebControls.Panel pnlAdmin;
        protected System.Web.UI.WebControls.LinkButton lnkUpdate;
        protected System.Web.UI.WebControls.Label _lblWarning;

        /// <summary>
        /// Binding only when the request is not a postback keeps the user's selection, which the
        /// click handlers read after Load. The warning is hidden on every load, so it shows only on
        /// the request that sets it.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                GetTemplates();
            }
            _lblWarning.Visible = false;

        }
        /// <summary>
        /// The handlers are attached before base.OnInit, so the Load handler is already in place
        /// when the page raises Load.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.lnkUpdate.Click += new System.EventHandler(lnkUpdate_Click);
            this.Load += new EventHandler(Page_Load);
        }
        #region Private methods
        #region GlobalSettings
        private void LoadGlobalSettings()
        {
        }

        private void SaveGlobalSettings()
        {
        }
        #endregion GlobalSettings
        #endregion Private methods

        protected void lnkUpdate_Click(object sender, System.EventArgs e)
        {
        }

        protected void btnAddTemplate_Click(object sender, System.EventArgs e)
        {
            // Passes the literal text <new> as the template id instead of a number, so the edit
            // control must recognize that exact text as a request for a new template.
            Response.Redirect(EditUrl(Consts.CB_TEMPLATE_ID,"<new>", Consts.C_CB_TEMPLATESADDCONTENTEDIT));
        }

        protected void btnEditTemplate_Click(object sender, System.EventArgs e)
        {
            // SelectedValue is empty when no row is selected, so a click with nothing chosen does
            // nothing.
            if (lbxTemplates.SelectedValue != string.Empty)
                Response.Redirect(EditUrl(Consts.CB_TEMPLATE_ID, lbxTemplates.SelectedValue, Consts.C_CB_TEMPLATESADDCONTENTEDIT));
        }

        protected void btnDeleteTemplate_Click(object sender, System.EventArgs e)
        {
            if (lbxTemplates.SelectedValue == string.Empty)
                return;
            BAL.ZalneLix_CB_TemplatesController templatesController = new BAL.ZalneLix_CB_TemplatesController();
            //Check Is Template is used in some content
            int intTotalArticlesWithTheTemplate = DataProvider.Instance().ZalneLix_CB_TemplatesGet_ByPosts(Convert.ToInt32(lbxTemplates.SelectedValue));
            // Any count above zero blocks the delete. For example, a template used by 3 posts is
            // kept, and the warning text comes from the CantDeleteTemplate resource.
            if (intTotalArticlesWithTheTemplate > 0)
            {
                _lblWarning.Text = Localization.GetString("CantDeleteTemplate", base.LocalResourceFile);
                _lblWarning.Visible = true;
            }
            else
            {
                templatesController.Delete(Convert.ToInt32(lbxTemplates.SelectedValue));
                // Rebinding removes the deleted template from the list.
                GetTemplates();
            }
        }

        protected void GetTemplates()
        {
            BAL.ZalneLix_CB_TemplatesController templatesController = new BAL.ZalneLix_CB_TemplatesController();
            lbxTemplates.DataValueField = "TemplateID";
            lbxTemplates.DataTextField = "TemplateName";
            lbxTemplates.DataSource = templatesController.GetAll();
            lbxTemplates.DataBind();
        }
    }
}
