/*
 * Lets an editor pick which CSS file from the templates folder this module instance uses, and add,
 * edit or delete those files. The list is filled from the folder and preselects the value of the
 * tab-module setting CB_LV_CSS. Update stores the selected file name there and returns to the
 * page. Add and edit hand off to the LVCssEdit view through the CB_TEMPLATE_ID query value, which
 * is "<new>" for a new file.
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
    public class CB_LVCssSettings : PortalModuleBase
    {
        protected ListBox lbxTemplates;
        protected Panel pnlAdmin;
        protected LinkButton lnkUpdate;

        #region PAGE_LOAD
        protected void Page_Load(object sender, EventArgs e)
        {

                // The panel is made visible unconditionally, so the list is bound on every first
                // request.
                pnlAdmin.Visible = true;
                if (pnlAdmin.Visible)
                {
                    if (!IsPostBack)
                    {
                        this.BindTemplatesList();
                    }
                }
        }
        #endregion

        #region COMMON_METHODS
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
            // "<new>" tells the editor to start from module.css instead of an existing file.
            Response.Redirect(this.EditUrl("CB_TEMPLATE_ID", "<new>", "LVCssEdit"));
        }

        protected void btnEditTemplate_Click(object sender, EventArgs e)
        {
            // Nothing happens when no file is selected.
            if (lbxTemplates.SelectedItem != null)
            {
                string templateName = lbxTemplates.SelectedValue;
                Response.Redirect(this.EditUrl("CB_TEMPLATE_ID", templateName, "LVCssEdit"));
            }
        }

        protected void btnDeleteTemplate_Click(object sender, EventArgs e)
        {
            if (lbxTemplates.SelectedItem != null)
            {
                // The selected file name is resolved inside the templates folder. A name that
                // resolves elsewhere gives null and nothing is deleted, and a missing file is
                // skipped. The list is rebound either way so it shows the folder's current
                // contents.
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
            // The trailing separator keeps a sibling folder whose name starts with "templates"
            // from passing; case is ignored.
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

                // Stored per tab module, so each placement of the module keeps its own choice.
                // With nothing selected, SelectedValue is empty and that empty value is stored.
                objModules.UpdateTabModuleSetting(TabModuleId, "CB_LV_CSS", lbxTemplates.SelectedValue);
                Response.Redirect(DotNetNuke.Common.Globals.NavigateURL(), true);
            }
            catch (Exception exc) //Module failed to load
            {
                // Errors are passed to the platform's module exception handling instead of
                // escaping the click handler.
                DotNetNuke.Services.Exceptions.Exceptions.ProcessModuleLoadException(this, exc);
            }
        }
        #endregion

        private void BindTemplatesList() 
        {
            // Files with the "css" extension in the templates folder are bound to the list through
            // the shared helper.
            Utils.BindDataFromFolder(lbxTemplates, Server.MapPath(ResolveUrl("templates"))+"//","css",false,PortalId);
            if (Settings["CB_LV_CSS"] != null && lbxTemplates.Items.Count>0)
            {
                // The stored file is selected only if it is still in the list; otherwise the
                // selection stays as bound.
                System.Web.UI.WebControls.ListItem item = lbxTemplates.Items.FindByValue(Settings["CB_LV_CSS"].ToString());

                if (item != null)
                {
                    lbxTemplates.ClearSelection();
                    item.Selected = true;
                }
            }

        }
    }
}
