/*
 * Shows a fixed list of field names as a checkbox list and stores which of them are required as
 * one pipe-separated string of flags under a single CBSettings key. The names come from a
 * pipe-separated constant, and the stored flags line up with them by position, with "1" meaning
 * checked. The first load builds the list and ticks the items. Update rebuilds the flag string
 * from the checkboxes, saves it and returns to the default view.
 */
using System;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Security;
using System.Web.UI.WebControls;
using System.Web;
using ZalneLix.CB.Store.Utilities;
using System.Data.SqlClient;
using DotNetNuke.Common;
using DotNetNuke.Security.Roles;
using ZalneLix.ContentBuilder.Utilities;

using DotNetNuke;

using ZalneLix.ContentBuilder.Config;

namespace ZalneLix.CB.Store.UI.StoreSettingsControls
{
    public partial class RequiredAddressFields : DotNetNuke.Entities.Modules.PortalModuleBase
    {

        #region "Event Handlers"

        ///-----------------------------------------------------------------------------
        /// <summary>
        /// Page_Load runs when the control is loaded.
        /// </summary>
        ///-----------------------------------------------------------------------------
        protected void page_Load(System.Object sender, System.EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                loadSettings();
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
        }

        #endregion

        #region "Event Handlers"

        private void lnkCancel_Click(object sender, System.EventArgs e)
        {
            // Cancel returns to the default view without saving.
            Response.Redirect(Globals.NavigateURL());
        }

        private void lnkUpdate_Click(object sender, System.EventArgs e)
        {

            if (Page.IsValid)
            {
                saveSettings();
                Response.Redirect(Globals.NavigateURL());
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

        private void loadSettings()
        {
            // An empty entry, such as the one after a trailing pipe, produces no checkbox.
            string[] liFields = StoreConsts._c_StoreRequiredFieldsList.Split('|');
            // When the setting holds fewer flags than there are names, the length check below
            // leaves the remaining boxes unchecked.
            string[] liFieldsAuthorized = CBSettings.GetSettingValue(StoreConsts._c_StoreFieldsRequired).Split('|');
            // i counts every entry of liFields, including empty ones that are skipped, and is the
            // position looked up in the flag array.
            int i = 0;
            foreach (string txtField in liFields)
            {
                if (!string.IsNullOrEmpty(txtField))
                {
                    _cbxlstFields.Items.Add(new System.Web.UI.WebControls.ListItem(txtField));
                    // Example: with names A|B|C and the stored "1|0|1|", A and C are checked and B
                    // is not; only the exact text "1" checks a box.
                    _cbxlstFields.Items[_cbxlstFields.Items.Count - 1].Selected = i < liFieldsAuthorized.Length && liFieldsAuthorized[i] == "1";
                }
                i++;
            }
        }

        private void saveSettings()
        {
            string strFieldsRequired = "";
            foreach(System.Web.UI.WebControls.ListItem lItem in _cbxlstFields.Items)
            {
                // Each item adds its flag followed by a pipe, so three items with the first and
                // last checked give "1|0|1|".
                strFieldsRequired += lItem.Selected ? "1|" : "0|";
            }
            // The new string replaces the old value, so the checkbox order has to keep matching
            // the order of names in the constant.
            CBSettings.SetSettingValue(StoreConsts._c_StoreFieldsRequired, strFieldsRequired);            
        }

    }

}
