/*
 * Settings page for comment templates and for the per-portal profile property used as a commenter
 * photo. On first load it lists the .tpl files of the templates folder, fills the portal list, and
 * then fills the property list for the chosen portal; changing the portal rebinds the properties.
 * Add and Edit redirect to the template edit control, and Edit passes the selected file as
 * CB_TEMPLATE_ID. Delete removes the file after a folder check. Save merges the chosen portal and
 * property into one setting string made of portalId=propertyId; pairs.
 */
namespace ZalneLix.ContentBuilder.UserControls
{
    using System;
    using System.IO;
    using ZalneLix.ContentBuilder.Utilities;
    using DotNetNuke.Common;
    using DotNetNuke.Entities.Host;
    using DotNetNuke.Entities.Portals;
    using DotNetNuke.Entities.Profile;  
    public class CommentsTemplatesSettings : DotNetNuke.Entities.Modules.PortalModuleBase
    {
        public CommentsTemplatesSettings()
        {
        }

        protected System.Web.UI.WebControls.ListBox lbxTemplates;
        protected System.Web.UI.WebControls.Panel pnlAdmin;
        protected System.Web.UI.WebControls.DropDownList _ddlPhotoProperty;
        protected System.Web.UI.WebControls.DropDownList _ddlPortals;
        protected System.Web.UI.WebControls.LinkButton _lnkSave;
        

        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!(IsPostBack))
            {
                BindTemplatesList();
                // Portals must be bound before the property list, which reads
                // _ddlPortals.SelectedValue. That value has to be numeric, since Convert.ToInt32
                // throws on an empty string.
                bindPortals();
                bindProfileProperty();
            }
        }
        private void bindPortals()
        {
            PortalController _portalController = new PortalController();
            _ddlPortals.DataValueField = "PortalId";
            _ddlPortals.DataTextField = "PortalName";
            _ddlPortals.DataSource = _portalController.GetPortals();
            _ddlPortals.DataBind();
        }
        private void bindProfileProperty()
        {
            ProfilePropertyDefinitionCollection _pdcColl = ProfileController.GetPropertyDefinitionsByPortal(Convert.ToInt32(_ddlPortals.SelectedValue));
            _ddlPhotoProperty.DataValueField = "PropertyDefinitionID";
            _ddlPhotoProperty.DataTextField = "PropertyName";
            _ddlPhotoProperty.DataSource = _pdcColl;
            _ddlPhotoProperty.DataBind();
            // The -1 entry goes first so the list has a value that stands for no property.
            _ddlPhotoProperty.Items.Insert(0, new System.Web.UI.WebControls.ListItem("<Not Selected", "-1"));
          
            // A -1 leaves the default selection. A stored id that is not in the list is ignored as
            // well.
            int _selectedPropertyId=CBSettings.GetPhotoProfileIdByPortal(Convert.ToInt32(_ddlPortals.SelectedValue));
            if (_selectedPropertyId != -1)
            {
                System.Web.UI.WebControls.ListItem _selectedListItem = _ddlPhotoProperty.Items.FindByValue(_selectedPropertyId.ToString());
                if (_selectedListItem != null)
                {
                    _ddlPhotoProperty.ClearSelection();
                    _selectedListItem.Selected = true;
                }
            }
        }

        protected void cmdCancel_Click(object sender, System.EventArgs e)
        {
            Response.Redirect(Globals.NavigateURL(), true);
        }

        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            base.OnInit(e);
            InitializeComponent();
        }

        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new EventHandler(Page_Load);
            this._ddlPortals.SelectedIndexChanged += new EventHandler(_ddlPortals_SelectedIndexChanged);
            this._lnkSave.Click += new EventHandler(_lnkSave_Click);
        }
        #endregion
        private void _lnkSave_Click(object sender, System.EventArgs e)
        {
            //retrieve existing settings
            string _photoPropertySettings = CBSettings.GetSettingValue(Consts._c_Settings_CommentsPhotoPropertyId);
            // A missing or -1 setting is replaced by a single pair, for example 0=12; for portal 0
            // with property 12.
            if (_photoPropertySettings == "-1" | string.IsNullOrEmpty(_photoPropertySettings))
            {
                _photoPropertySettings = string.Format("{0}={1};", _ddlPortals.SelectedValue, _ddlPhotoProperty.SelectedValue);
            }
            else
            {
                // Existing pairs are rebuilt one by one. With 0=12;3=7; stored and portal 3 set to
                // 9, the result is 0=12;3=9;. With portal 5 instead, no pair matches and 5=9; is
                // appended, giving 0=12;3=7;5=9;.
                string[] allPropertiesCollection=_photoPropertySettings.Split(';');
                _photoPropertySettings = "";
                bool portalFound = false;
                for (int i = 0; i < allPropertiesCollection.Length; i++)
                {
                    // The trailing ; produces an empty last segment, which is skipped here so no
                    // ;; appears.
                    if (string.IsNullOrEmpty(allPropertiesCollection[i]))
                    {
                        continue;
                    }
                    // The = in the prefix keeps portal 1 from matching a pair that starts with 11.
                    if (allPropertiesCollection[i].StartsWith(_ddlPortals.SelectedValue + "="))
                    {
                        allPropertiesCollection[i] = string.Format("{0}={1}", _ddlPortals.SelectedValue, _ddlPhotoProperty.SelectedValue);
                        portalFound = true;
                    }
                    _photoPropertySettings = _photoPropertySettings + allPropertiesCollection[i] + ";";
                }
                if (!portalFound)
                {
                    _photoPropertySettings += string.Format("{0}={1};", _ddlPortals.SelectedValue, _ddlPhotoProperty.SelectedValue);
                }
            }
            CBSettings.SetSettingValue(Consts._c_Settings_CommentsPhotoPropertyId, _photoPropertySettings);
                
        }

        private void _ddlPortals_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            bindProfileProperty();
        }

        protected void btnAddTemplate_Click(object sender, System.EventArgs e)
        {
            // With friendly URLs the module id is passed as two items, mid and its value.
            // Otherwise it is passed as a single mid= item.
            Session["SelectedTab"] = "tabCommentsTemplates";
            string xURL = "";
            if (DotNetNuke.Entities.Host.Host.UseFriendlyUrls)
            {
                xURL += Globals.NavigateURL(base.TabId, Consts._c_CommentTemplateEdit_ControlKey, new string[]{"mid", base.ModuleId.ToString()});
            }
            else
            {
                xURL += Globals.NavigateURL(base.TabId, Consts._c_CommentTemplateEdit_ControlKey, new string[]{"mid=" + base.ModuleId.ToString()});
            }
            Response.Redirect(xURL);
        }

        protected void btnEditTemplate_Click(object sender, System.EventArgs e)
        {
            Session["SelectedTab"] = "tabCommentsTemplates";
            if (lbxTemplates.SelectedItem != null)
            {
                string templateId = lbxTemplates.SelectedValue;
                // The list value is the template file name, passed as CB_TEMPLATE_ID, which
                // CommentTemplateEdit reads on its first load.
                Response.Redirect(EditUrl("CB_TEMPLATE_ID", templateId, Consts._c_CommentTemplateEdit_ControlKey));
            }
        }
        protected void btnDeleteTemplate_Click(object sender, System.EventArgs e)
        {
            if (lbxTemplates.SelectedItem != null)
            {
                string templatesFolder = Server.MapPath(ResolveUrl(Consts._c_CommentsTemplates_Path));
                string pathOfFileToDelete = templatesFolder + "\\" + lbxTemplates.SelectedValue;
                // The file is deleted only if it resolves inside the templates folder and exists.
                // The list is rebound either way.
                if (IsInFolder(templatesFolder, pathOfFileToDelete) && File.Exists(pathOfFileToDelete))
                {
                    File.Delete(pathOfFileToDelete);
                }
                BindTemplatesList();
            }
        }
        private static bool IsInFolder(string folder, string filePath)
        {
            // Forces exactly one trailing separator, so a sibling folder whose name merely begins
            // with this one's does not match. Case is ignored.
            string basePath = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(filePath).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }
        private void BindTemplatesList()
        {
            Utils.BindDataFromFolder(lbxTemplates, Server.MapPath(ResolveUrl(Consts._c_CommentsTemplates_Path)), "tpl", false, PortalId);
        }
    }
}
