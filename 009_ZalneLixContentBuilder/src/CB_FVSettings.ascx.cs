/*
 * Edits the comments module's settings. It lists the comment and related-content templates,
 * preselects the saved values and the related display option, and saves the choices as tab-module
 * settings. On first load it stores the referring URL in view state, so Update and Cancel both
 * redirect there, or to the current page's URL when none was recorded.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using DotNetNuke.Services.Exceptions;

namespace ZalneLix.ContentBuilder
{
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;

    public class CB_FVSettings : DotNetNuke.Entities.Modules.PortalModuleBase
    {
        protected ListBox lbxTemplates;
        protected Panel pnlAdmin;

        protected LinkButton lnkUpdate;
        protected ListBox lbxRelatedTemplates;
        protected RadioButtonList _rblShowRelatedTemplatesList;

        #region Private Methods
        protected void Page_Load(object sender, EventArgs e)
        {
            // The panel is forced visible, so the block below always runs.
            pnlAdmin.Visible = true;
            if (pnlAdmin.Visible)
            {
                if (!IsPostBack)
                {
                    BindTemplatesList();
                    bindRelatedTemplates();
                    loadSettings();
                }
                if (!Page.IsPostBack)
                {
                    try
                    {
                        // With no referrer, UrlReferrer is null and ToString throws, so the catch
                        // stores "".
                        ViewState["UrlReferrer"] = Request.UrlReferrer.ToString();
                    }
                    catch
                    {
                        ViewState["UrlReferrer"] = "";
                    }
                }

            }
        }

            /// <summary>
            /// Restores the saved related-display choice into the radio list.
            /// </summary>
            private void loadSettings()
            {
                if (Settings["CB_RELATED_SHOW_TYPE"] != null)
                {
                    _rblShowRelatedTemplatesList.SelectedValue = Settings["CB_RELATED_SHOW_TYPE"].ToString();
                }
            }
            private void bindRelatedTemplates()
            {
                // Fills the list from the related-content templates folder, then reselects the
                // saved template if it is still listed.
                Utils.BindDataFromFolder(lbxRelatedTemplates, Server.MapPath(ResolveUrl(Consts._c_RelatedContentTemplates_Path)), "tpl", false, PortalId);
                if (Settings["CB_RELATED_TEMPLATE"] != null && lbxRelatedTemplates.Items.Count > 0)
                {
                    ListItem item = lbxRelatedTemplates.Items.FindByValue(Settings["CB_RELATED_TEMPLATE"].ToString());
                    if (item != null)
                    {
                        lbxRelatedTemplates.ClearSelection();
                        item.Selected = true;
                    }
                }
            }

        protected void cmdCancel_Click(object sender, EventArgs e)
        {
            // Uses the referrer saved on first load. An empty value falls back to NavigateURL.
            string _finalRedirect = ViewState["UrlReferrer"].ToString();
            if (string.IsNullOrEmpty(_finalRedirect))
                _finalRedirect = DotNetNuke.Common.Globals.NavigateURL();
            Response.Redirect(_finalRedirect, true);
        }

        private void lnkUpdate_Click(object sender, EventArgs e)
        {
            UpdateSettings();
            string _finalRedirect = ViewState["UrlReferrer"].ToString();
            if (string.IsNullOrEmpty(_finalRedirect))
                _finalRedirect = DotNetNuke.Common.Globals.NavigateURL();
            Response.Redirect(_finalRedirect, true);
        }

        /// <summary>
        /// SaveConfiguration - writes the new configuration settings back into the database
        /// </summary>
        private void UpdateSettings()
        {
            try
            {
                var objTabMod = new DotNetNuke.Entities.Modules.ModuleController();
                // CB_TEMPLATE is read by CB_CommentsEx.loadTemplateFromDisk. An empty selection
                // saves "", which leaves the comments list without a template.
                objTabMod.UpdateTabModuleSetting(TabModuleId, "CB_TEMPLATE", lbxTemplates.SelectedValue);
                objTabMod.UpdateTabModuleSetting(TabModuleId, "CB_RELATED_TEMPLATE", lbxRelatedTemplates.SelectedValue); 
                objTabMod.UpdateTabModuleSetting(TabModuleId, "CB_RELATED_SHOW_TYPE", _rblShowRelatedTemplatesList.SelectedValue);                
            }
            catch (Exception exc)
            {
                // Errors are shown as a module message, and lnkUpdate_Click still redirects
                // afterwards.
                Exceptions.ProcessModuleLoadException(this, exc);
            }
        }

        #endregion

        #region Event Handlers

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
        }

        /// <summary>
        /// Fills the comments template list from its folder and reselects the saved CB_TEMPLATE
        /// value if it is still present.
        /// </summary>
        private void BindTemplatesList()
        {
            Utils.BindDataFromFolder(lbxTemplates, Server.MapPath(ResolveUrl(Consts._c_CommentsTemplates_Path)), "tpl", false, PortalId);

            if (Settings["CB_TEMPLATE"] != null && lbxTemplates.Items.Count > 0)
            {
                ListItem item = lbxTemplates.Items.FindByValue(Settings["CB_TEMPLATE"].ToString());
                if (item != null)
                {
                    lbxTemplates.ClearSelection();
                    item.Selected = true;
                }
            }
        }

        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Load += new System.EventHandler(Page_Load);
            lnkUpdate.Click += new EventHandler(lnkUpdate_Click);
        }

        #endregion
    }
}
