/*
 * Picks a default role for each portal and stores it in an XML file named after the portal id,
 * inside the store config directory under the application root. On the first load it binds the
 * portals from PortalController.GetPortals(), selects the current portal, binds that portal's
 * roles and, if a file exists for it, selects the saved role. Choosing another portal rebinds the
 * role list and reads that portal's file. Update writes a new PortalStoreConfig holding the
 * selected role and portal ids and then stays on the page without redirecting.
 */
using System;
using System.Collections;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Security;
using System.Web.UI.WebControls;
using System.Web;
using System.IO;
using ZalneLix.CB.Store.Utilities;
using System.Data.SqlClient;
using DotNetNuke.Common;
using DotNetNuke.Security.Roles;
using ZalneLix.ContentBuilder.Utilities;

using DotNetNuke;

using ZalneLix.ContentBuilder.Config;

namespace ZalneLix.CB.Store.UI.StoreSettingsControls
{
    public partial class DefaultRole : DotNetNuke.Entities.Modules.PortalModuleBase
    {

        #region "Event Handlers"

        ///-----------------------------------------------------------------------------
        /// <summary>
        /// Page_Load runs when the control is loaded.
        /// </summary>
        ///-----------------------------------------------------------------------------
        protected void page_Load(System.Object sender, System.EventArgs e)
        {
            try
            {
                if (!Page.IsPostBack)
                {
                    bindPortals();

                    // The portal list has to be bound before this line, because SelectedValue can
                    // only pick an item that already exists.
                    _ddlPortals.SelectedValue = PortalId.ToString();

                    bindRoles(PortalId);

                    loadSettings(PortalId);
                }
            }
            catch (Exception exc)
            {
                // Failures while binding or reading the file, such as a stored role id that is
                // missing from the role list, go to DotNetNuke's module load error handling.
                Exceptions.ProcessModuleLoadException(this, exc);
            }
        }

        #endregion

        #region "Optional Interfaces"

        public string ExportModule(int moduleID)
        {
            return null;
        }

        public void ImportModule(int moduleID, string content, string version, int userId)
        {
        }

        #endregion

        #region "Optional Interfaces"

        public DotNetNuke.Services.Search.SearchItemInfoCollection GetSearchItems(DotNetNuke.Entities.Modules.ModuleInfo modInfo)
        {
            return null;
        }

        #endregion

        #region "Web Form Designer Generated Code"

        //This call is required by the Web Form Designer.
        [System.Diagnostics.DebuggerStepThrough()]
        private void initializeComponent()
        {
            Load += new System.EventHandler(page_Load);
            _lnkUpdate.Click += new System.EventHandler(lnkUpdate_Click);
            _lnkCancel.Click += new System.EventHandler(lnkCancel_Click);
            _ddlPortals.SelectedIndexChanged += new EventHandler(_ddlPortals_SelectedIndexChanged);
        }

        #endregion

        #region "Event Handlers"

        /// <summary>
        /// Changing portal reloads that portal's stored role. The role list is always rebound
        /// for the selected portal, whether or not it has a config file.
        /// </summary>
        private void _ddlPortals_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Dropdown values are the portal ids bound in bindPortals, so this conversion yields
            // the chosen portal's id.
            int prtId = Convert.ToInt32(_ddlPortals.SelectedValue);

            bindRoles(prtId);

            loadSettings(prtId);
        }

        private void bindRoles(int prtId)
        {
            RoleController objRoles = new RoleController();

            // Roles are fetched for the given portal rather than the current one, so the list
            // follows the portal dropdown.
            ArrayList lsRoles = objRoles.GetPortalRoles(prtId);

            _ddlRoles.DataSource = lsRoles;
            _ddlRoles.DataTextField = "RoleName";
            // Item values are role ids, and both loadSettings and saveSettings map between these
            // values and DefaultStoreRoleId.
            _ddlRoles.DataValueField = "RoleId";
            _ddlRoles.DataBind();
        }

        private void lnkCancel_Click(object sender, System.EventArgs e)
        {
            
        }

        private void lnkUpdate_Click(object sender, System.EventArgs e)
        {

            if (Page.IsValid)
            {
                saveSettings();
                
            }
        }
        #endregion

        #region "Optional Interfaces"

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            initializeComponent();
        }

        #endregion

        private void loadSettings(int prtId)
        {
            string strPath = System.Web.HttpRuntime.AppDomainAppPath + StoreConsts._c_StoreConfigDirectory;
            if (!System.IO.Directory.Exists(strPath))
            {
                // Reading creates the directory if it is absent, so the file check below runs
                // against an existing folder.
                System.IO.Directory.CreateDirectory(strPath);
            }


            // Example: for portal 3 the path ends in PortalStoreConfig_3.xml inside the config
            // directory.
            string pathFileConfig = strPath + "PortalStoreConfig_" + prtId + ".xml";

            // With no file, the role list keeps whatever selection its last bind gave it, and
            // nothing is reset.
            if (System.IO.File.Exists(pathFileConfig))
            {
                PortalStoreConfig stSettings = new PortalStoreConfig();
                stSettings = (PortalStoreConfig)StoreUtils.Deserialize(pathFileConfig, stSettings);


                int roleId = stSettings.DefaultStoreRoleId;

                // Roles are bound again just before selecting, so the saved id is matched against
                // this portal's current roles.
                bindRoles(prtId);

                _ddlRoles.SelectedValue = roleId.ToString();
            }


        }


        private void saveSettings()
        {
            // Saving does nothing, and reports nothing, unless both a portal and a role are
            // selected.
            if (string.IsNullOrEmpty(_ddlPortals.SelectedValue))
                return;

            if (string.IsNullOrEmpty(_ddlRoles.SelectedValue))
                return;

            string strPath = System.Web.HttpRuntime.AppDomainAppPath + StoreConsts._c_StoreConfigDirectory;

            if (!System.IO.Directory.Exists(strPath))
            {
                System.IO.Directory.CreateDirectory(strPath);
            }

            int prtId = Convert.ToInt32(_ddlPortals.SelectedValue);

            string pathFileConfig = strPath + "PortalStoreConfig_" + prtId + ".xml";
                                   

            // A new object is built each time, so the written file holds only these two values and
            // nothing read earlier.
            PortalStoreConfig pConfigSettings = new PortalStoreConfig
            {
                DefaultStoreRoleId = Convert.ToInt32(_ddlRoles.SelectedValue),
                PortalId = Convert.ToInt32(_ddlPortals.SelectedValue),
            };
            
            StoreUtils.Serialize(pathFileConfig, pConfigSettings);
        }

        private void bindPortals()
        {
            PortalController objPortal = new PortalController();
            ArrayList lsPortals = objPortal.GetPortals();

            _ddlPortals.DataSource = lsPortals;
            _ddlPortals.DataTextField = "PortalName";
            _ddlPortals.DataValueField = "PortalId";
            _ddlPortals.DataBind();
        }

    }

}
