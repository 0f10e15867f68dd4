/*
 * Lists the related-content template files and lets an admin add, edit or delete one. Add and edit
 * redirect to the template edit control, edit passing the selected file name as CB_TEMPLATE_ID.
 * Delete removes the file only when its path resolves inside the template folder, then rebinds the
 * list. The Session SelectedTab value keeps the settings UI on the templates tab when the user
 * comes back.
 */
#region Usings

using System;
using System.IO;
using System.Web;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlTypes;

using DotNetNuke;
using DotNetNuke.Common;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Security;
using DotNetNuke.Security.Roles;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Users;
using DotNetNuke.Framework;
using DotNetNuke.Services.Localization;
using DotNetNuke.Services.Search ;
using DotNetNuke.UI.Skins ;
using DotNetNuke.UI.Skins.Controls ;
using DotNetNuke.UI.UserControls;

using Microsoft.ApplicationBlocks.Data;

using ZalneLix.ContentBuilder;
using ZalneLix.ContentBuilder.Utilities ;

using Brandon = BrandonHaynes.ModelAdapter; 

#endregion

namespace ZalneLix.ContentBuilder.UserControls
{
	/// <summary>
	/// Summary description for RelatedContentTemplatesSettings.
	/// </summary>
	public partial class RelatedContentTemplatesSettings : PortalModuleBase
	{
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // The panel is always made visible, so the check that follows always passes.
            pnlAdmin.Visible = true;

            if (pnlAdmin.Visible)
            {
                // Binds the list only on the first request, so the selection survives the postback
                // that edit or delete needs.
                if (!IsPostBack)
                {
                    BindTemplatesList();
                }
            }

        }

        protected void cmdCancel_Click(object sender, System.EventArgs e)
        {
            // Passing true ends the current response after the redirect.
            Response.Redirect(DotNetNuke.Common.Globals.NavigateURL(), true);
        }

        #region Web Form Designer generated code

        private void InitializeComponent()
        {
            this.Load +=new EventHandler(this.Page_Load);
        }

        /// <summary>
        /// Unlike the other controls, the base init runs before the Load handler is wired.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            InitializeComponent();
        }
		#endregion


        protected void btnAddTemplate_Click(object sender, System.EventArgs e)
        {
            //Ensure we stay on the template Tab of the settings systems
            Session["SelectedTab"] = "tabRelatedContentTemplates";

            string returnUrl = "";
            // With friendly URLs, "mid" and the module id are passed as a name/value pair.
            // Otherwise they are passed as one "mid=" string.
            if (DotNetNuke.Entities.Host.Host.UseFriendlyUrls)
            {
                returnUrl += DotNetNuke.Common.Globals.NavigateURL(this.TabId, Consts._c_RelatedContentTemplateEdit_ControlKey   , "mid", this.ModuleId.ToString());
            }
            else
            {
                returnUrl += DotNetNuke.Common.Globals.NavigateURL(this.TabId, Consts._c_RelatedContentTemplateEdit_ControlKey , "mid=" + this.ModuleId);
            }
            Response.Redirect(returnUrl);
        }

        protected void btnEditTemplate_Click(object sender, System.EventArgs e)
        {
            //Ensure we stay on the template Tab of the settings systems
            Session["SelectedTab"] = "tabRelatedContentTemplates";
            // With nothing selected, the click does nothing and no redirect happens.
            if (lbxTemplates.SelectedItem != null)
            {
                string templateName = lbxTemplates.SelectedValue;
                Response.Redirect(EditUrl("CB_TEMPLATE_ID", templateName, Consts._c_RelatedContentTemplateEdit_ControlKey ));
            }

        }

        protected void btnDeleteTemplate_Click(object sender, System.EventArgs e)
        {
            if (lbxTemplates.SelectedItem != null)
            {
                string folder = Server.MapPath(ResolveUrl(Consts._c_RelatedContentTemplates_Path));
                // SelectedValue is a file name with its extension, joined to the physical template
                // folder.
                string fileName = folder + @"\" + lbxTemplates.SelectedValue;
                // The path check keeps a crafted value such as "..\x.tpl" from deleting files
                // outside the folder. A missing file is skipped without error.
                if (IsInsideFolder(folder, fileName) && File.Exists(fileName))
                {
                    File.Delete(fileName) ;
                }

                // Rebinds the list even when no file was deleted, so it matches the folder.
                BindTemplatesList();
            }
        }

        /// <summary>
        /// Same containment check as in the edit control: the full path must start with the full
        /// folder path plus a separator.
        /// </summary>
        private static bool IsInsideFolder(string folder, string filePath)
        {
            string baseFull = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(filePath);
            return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Passes the template folder's physical path and the tpl extension, together with the
        /// portal id, to the shared folder binder.
        /// </summary>
        private void BindTemplatesList()
        {
            //Bind the List of ArticleTemplates in the Templates Folder
            Utils.BindDataFromFolder(this.lbxTemplates, Server.MapPath(this.ResolveUrl(Consts._c_RelatedContentTemplates_Path)), "tpl", false, this.PortalId);
        }

	}
}
