/*
 * Lets an editor pick which .tpl template from the module's templates folder this module instance
 * uses, and add, edit or delete template files. The list preselects the tab-module setting
 * CB_TEMPLATE, and Update stores the selected file name there and returns to the page. Adding
 * opens the LVTemplateEdit view without a template id, so it starts empty. Editing passes the
 * selected file name as CB_TEMPLATE_ID.
 */
using System;
using DotNetNuke.Entities.Modules;
using DotNetNuke.UI.Skins;
using System.IO;
using DotNetNuke.Common.Utilities;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace ZalneLix.ContentBuilder
{
    public class CB_TemplatesSettings : PortalModuleBase
    {
        protected ListBox lbxTemplates;
        protected Panel pnlAdmin;
        protected LinkButton lnkUpdate;

        #region protected    
        protected void Page_Load(object sender, EventArgs e)
        {
                // Made visible unconditionally, so the list is bound on every first request.
                pnlAdmin.Visible = true;
                if (pnlAdmin.Visible)
                {
                    if (!IsPostBack)
                    {
                        this.BindTemplatesList();                        
                    }
                }
        }


        protected void cmdCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect(DotNetNuke.Common.Globals.NavigateURL(), true);
        }

        private void InitializeComponent() {
            this.Load += new System.EventHandler(this.Page_Load);
            this.lnkUpdate.Click += new System.EventHandler(this.lnkUpdate_Click);
        }


        override protected void OnInit(EventArgs e)
        {
            base.OnInit(e);
            InitializeComponent();
        }

        protected void btnAddTemplate_Click(object sender, EventArgs e)
        {
            // No CB_TEMPLATE_ID is passed, so the editor loads nothing and opens with empty
            // fields.
            Response.Redirect(this.EditUrl("LVTemplateEdit"));
        }

        protected void btnEditTemplate_Click(object sender, EventArgs e)
        {
            // Nothing happens when no template is selected.
            if (lbxTemplates.SelectedItem != null)
            {
                string templateName = lbxTemplates.SelectedValue;
                Response.Redirect(this.EditUrl("CB_TEMPLATE_ID", templateName, "LVTemplateEdit"));
            }
        }

        protected void btnDeleteTemplate_Click(object sender, EventArgs e)
        {
            if (lbxTemplates.SelectedItem != null)
            {
                // Resolved inside the templates folder; a name pointing elsewhere gives null and
                // nothing is deleted. The list is rebound afterwards either way.
                string filename = GetTemplateFilePath(lbxTemplates.SelectedValue);
                if (filename != null && File.Exists(filename))
                {
                    File.Delete(filename);
                }
                BindTemplatesList();
            }
        }

        private string GetTemplateFilePath(string fileName)
        {
            string folder = Path.GetFullPath(Server.MapPath(ResolveUrl("templates")));
            string path = Path.GetFullPath(Path.Combine(folder, fileName));
            // Only paths below the folder followed by a separator pass, ignoring case, so
            // "..\a.tpl" or a sibling folder such as "templates2" yields null.
            if (!path.StartsWith(folder.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            return path;
        }

        private void lnkUpdate_Click(object sender, EventArgs e)
        {
            UpdateSettings();
            Response.Redirect(DotNetNuke.Common.Globals.NavigateURL(),true);
        }

        private void UpdateSettings()
        {
            try
            {
              
                DotNetNuke.Entities.Modules.ModuleController objModules = new DotNetNuke.Entities.Modules.ModuleController();

                // Kept per tab module, so each placement of the module has its own template; an
                // empty selection stores an empty string.
                objModules.UpdateTabModuleSetting(TabModuleId, "CB_TEMPLATE", lbxTemplates.SelectedValue);
                Response.Redirect(DotNetNuke.Common.Globals.NavigateURL(), true);
            }
            catch (Exception exc) //Module failed to load
            {
                // Errors go to the platform's module exception handling instead of escaping the
                // click handler.
                DotNetNuke.Services.Exceptions.Exceptions.ProcessModuleLoadException(this, exc);
            }
        }
        #endregion

        private void BindTemplatesList() 
        {
            // Binds the files with the "tpl" extension in the templates folder through the shared
            // helper.
            Utils.BindDataFromFolder(lbxTemplates, Server.MapPath(ResolveUrl("templates")),"tpl",false,PortalId);
            if (Settings["CB_TEMPLATE"] != null && lbxTemplates.Items.Count>0)
            {
                // Preselects the saved template only when it is still listed; otherwise the list
                // keeps the selection it was bound with.
                System.Web.UI.WebControls.ListItem item = lbxTemplates.Items.FindByValue(Settings["CB_TEMPLATE"].ToString());

                if (item != null)
                {
                    lbxTemplates.ClearSelection();
                    item.Selected = true;
                }
            }

        }
    }
}
