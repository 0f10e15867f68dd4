/*
 * Edits six PayPal values held through CBSettings: a sandbox flag, an account id, a verification
 * URL, a payment URL, a currency and a language. On the first load each control is filled from its
 * key, and on postbacks the controls keep the user's input. The save link writes all six values
 * back, including empty text boxes, and stays on the page without checking validators or
 * redirecting.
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
    public partial class PayPalSettings : DotNetNuke.Entities.Modules.PortalModuleBase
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
                // Filling the controls only on the first request keeps a postback from overwriting
                // the values that the save handler is about to read.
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
            _lnkSave.Click += new EventHandler(_lnkSave_Click);
        }

        #endregion

        #region "Event Handlers"

        void _lnkSave_Click(object sender, EventArgs e)
        {
            // All six keys are written in one pass; a blank box stores empty text under its key.
            saveSettings();
        }

        #endregion

        #region "Optional Interfaces"

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // Wiring happens during Init so that the Load and click handlers exist before the page
            // raises those events.
            initializeComponent();
        }

        #endregion

        private void loadSettings()
        {
            // Loading goes through loadPayPalSett, which reads the same six keys that saveSettings
            // writes.
            loadPayPalSett();                        
        }
        
        private void saveSettings()
        {
            // The sandbox flag is stored as "True" or "False" from bool.ToString() and is read
            // back with GetSettingValueBool.
            CBSettings.SetSettingValue(StoreConsts._sett_PayPalUseSandbox, _chkUseSandbox.Checked.ToString());
            CBSettings.SetSettingValue(StoreConsts._sett_PayPalID, _txbPayPalID.Text);
            CBSettings.SetSettingValue(StoreConsts._sett_PayPalVerificationURL, _txbPayPalVerificationURL.Text);
            CBSettings.SetSettingValue(StoreConsts._sett_PayPalPaymentURL, _txbPayPalPaymentURL.Text);
            CBSettings.SetSettingValue(StoreConsts._sett_PayPalCurrency, _txbPayPalCurrency.Text);
            CBSettings.SetSettingValue(StoreConsts._sett_PayPalLanguage, txtPayPalLanguage.Text);
        }

        private void loadPayPalSett()
        {
            
            // Each line mirrors one line of saveSettings, so a new setting must be added in both
            // places with the same StoreConsts key.
            _chkUseSandbox.Checked = CBSettings.GetSettingValueBool(StoreConsts._sett_PayPalUseSandbox);
            _txbPayPalID.Text = CBSettings.GetSettingValue(StoreConsts._sett_PayPalID);
            _txbPayPalVerificationURL.Text = CBSettings.GetSettingValue(StoreConsts._sett_PayPalVerificationURL);            
            _txbPayPalPaymentURL.Text = CBSettings.GetSettingValue(StoreConsts._sett_PayPalPaymentURL);
            _txbPayPalCurrency.Text = CBSettings.GetSettingValue(StoreConsts._sett_PayPalCurrency);
            txtPayPalLanguage.Text = CBSettings.GetSettingValue(StoreConsts._sett_PayPalLanguage);
            
        }

    }

}
