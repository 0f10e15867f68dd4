/*
 * Lets an editor view and change three store-wide values held through CBSettings: a currency text,
 * a tax text and a flag for adding tax. On the first, non-postback request the three controls are
 * filled from the stored values. On postbacks the controls keep what the user typed, so Update
 * saves the edited values rather than reloaded ones. Update and Cancel both return to the tab's
 * default view through Globals.NavigateURL().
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
    public partial class CurrencySettings : DotNetNuke.Entities.Modules.PortalModuleBase
    {

        #region "Event Handlers"

        ///-----------------------------------------------------------------------------
        /// <summary>
        /// Page_Load runs when the control is loaded.
        /// </summary>
        ///-----------------------------------------------------------------------------
        protected void page_Load(System.Object sender, System.EventArgs e)
        {
            // Loading only on the first request matters, because reloading on a postback would
            // overwrite the user's edits before the update handler reads them.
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
            Response.Redirect(Globals.NavigateURL());
        }

        private void lnkUpdate_Click(object sender, System.EventArgs e)
        {

            // Saving and leaving happen only when every validator on the page passes; otherwise
            // the page renders again with its messages.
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
            // Handlers are attached during Init so that the Load handler is in place before the
            // page raises Load.
            base.OnInit(e);

            initializeComponent();
        }

        #endregion

        private void loadSettings()
        {
            // Each key read here is the same one written in saveSettings, so the two methods have
            // to change together.
            _txtCurrency.Text = CBSettings.GetSettingValue(StoreConsts._c_StoreSettCurrency);
            _txtDefineTax.Text = CBSettings.GetSettingValue(StoreConsts._c_StoreSettTax);
            _chkAddTax.Checked = CBSettings.GetSettingValueBool(StoreConsts._c_StoreSettTaxEnabled);
        }

        private void saveSettings()
        {
            CBSettings.SetSettingValue(StoreConsts._c_StoreSettCurrency, _txtCurrency.Text);
            CBSettings.SetSettingValue(StoreConsts._c_StoreSettTax, _txtDefineTax.Text);
            // The flag is written with bool.ToString(), so the stored text is "True" or "False",
            // which loadSettings reads back through GetSettingValueBool.
            CBSettings.SetSettingValue(StoreConsts._c_StoreSettTaxEnabled, _chkAddTax.Checked.ToString());
        }

    }

}
