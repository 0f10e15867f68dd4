/*
 * Edits two store settings, the sales-agreement URL and the license-conditions URL, which are read
 * and written through CBSettings by constant key without any module id. Values are loaded only on
 * the first request. Update saves and redirects only when the page validators pass, while cancel
 * redirects without saving. The export, import and search members do no work.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using DotNetNuke;
using DotNetNuke.Common;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Security;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Services.Localization;
using DotNetNuke.Entities.Users;
using DotNetNuke.Entities.Modules;

using ZalneLix.CB.Store.Utilities;
using ZalneLix.ContentBuilder.Utilities;



namespace ZalneLix.CB.Store.UI.StoreSettingsControls
{
	public class AdditionalLinks : PortalModuleBase
	{
		protected TextBox _txtSalesAgreementUrl;
		protected TextBox _txtLicenseConditionsUrl;
		protected LinkButton _lnkUpdate;
		protected LinkButton _lnkCancel;

		#region Web Form Designer
			override protected void OnInit(EventArgs e)
			{
				//
				// CODEGEN: This call is required by the ASP.NET Web Form Designer.
				//
				InitializeComponent();
				base.OnInit(e);
			}
			private void InitializeComponent()
			{    
				this.Load += new System.EventHandler(this.page_Load);
                _lnkUpdate.Click += new System.EventHandler(this.lnkUpdate_Click);
                _lnkCancel.Click += new System.EventHandler(this.lnkCancel_Click);
			}
		#endregion


		#region Event Handlers
			/// <summary>
			/// Loading only on the first request keeps posted edits from being overwritten before
			/// the click handler reads them.
			/// </summary>
			protected void page_Load(object sender, System.EventArgs e)
			{
                if (!Page.IsPostBack)
                {

                    loadSettings();

                }

			}

            private void lnkCancel_Click(object sender, System.EventArgs e)
            {
                Response.Redirect(Globals.NavigateURL());
            }

            private void lnkUpdate_Click(object sender, System.EventArgs e)
            {
                // If any validator fails, nothing is saved and the page stays put so the messages
                // show.
                if (Page.IsValid)
                {
                    saveSettings();
                    Response.Redirect(Globals.NavigateURL());
                }
            }
		#endregion




		#region Portal Interfaces

			public string ExportModule(int moduleID)
			{
				// Returns null, so this control exports nothing.
				return null;
			}

			public void ImportModule(int moduleID, string content, string version, int userId)
			{
                
			}

			

			public DotNetNuke.Services.Search.SearchItemInfoCollection GetSearchItems(ModuleInfo modInfo)
			{
                // Returns null, so no search items are produced.
                return null;
			}

		#endregion



        #region Private Methods

            private void loadSettings()
            {
                _txtSalesAgreementUrl.Text = CBSettings.GetSettingValue(StoreConsts._c_SalesAgreementUrl);
                _txtLicenseConditionsUrl.Text = CBSettings.GetSettingValue(StoreConsts._c_LicenseConditionsUrl);
            }

            private void saveSettings()
            {
                // Both URLs are saved exactly as typed; this method does no format check.
                CBSettings.SetSettingValue(StoreConsts._c_SalesAgreementUrl, _txtSalesAgreementUrl.Text);
                CBSettings.SetSettingValue(StoreConsts._c_LicenseConditionsUrl, _txtLicenseConditionsUrl.Text);

            }



        #endregion






    }
}
