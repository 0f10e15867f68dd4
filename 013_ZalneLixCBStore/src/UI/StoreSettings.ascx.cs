/*
 * Hosts the store settings screen as a tab strip with a multipage. It localizes the tab captions
 * and hands this module's configuration to the child settings controls on every request. The
 * export, import and search members do no work: two return null and the import body is empty.
 */
using System;
using System.Data;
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
using DotNetNuke.Services.Search;

using ZalneLix.CB.ComponentArt.Web.UI;

using BrandonHaynes.ModelAdapter;


namespace ZalneLix.CB.Store.UI
{
	public class StoreSettings : PortalModuleBase
	{
		protected ZalneLix.CB.ComponentArt.Web.UI.TabStrip _tbstrMain;
		protected ZalneLix.CB.ComponentArt.Web.UI.MultiPage _mpMain;
		protected StoreSettingsControls.CurrencySettings _ctlCurrencySettings;
		protected StoreSettingsControls.ShippingMethodsView _ctlShippingMethodsView;
		protected StoreSettingsControls.OrderStatusView _ctlOrderStatusView;
		protected StoreSettingsControls.PayPalSettings _ctlPayPalSettings;
		protected StoreSettingsControls.DefaultRole _ctlDefaultRole;
		protected StoreSettingsControls.RequiredAddressFields _ctlRequiredAddressFields;
		protected StoreSettingsControls.EmailNotifySettings _ctlEmailNotifySettings;
		protected StoreSettingsControls.AdditionalLinks _ctlAdditionalLinks;
		protected StoreSettingsControls.OtherSettings _ctlOtherSettings;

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
						_tbstrMain.AppKey = ZalneLix.ContentBuilder.Consts.C_APP_KEY;
						_mpMain.AppKey = ZalneLix.ContentBuilder.Consts.C_APP_KEY;
						this.Load += new System.EventHandler(this.page_Load);
					}
		#endregion


		#region Event Handlers
			/// <summary>
			/// Runs on postbacks too, and a parent's Load fires before its children's, so the
			/// children have ModuleConfiguration set before their own page_Load runs.
			/// </summary>
			protected void page_Load(object sender, System.EventArgs e)
			{
				localizeTabStrip();

				_ctlCurrencySettings.ModuleConfiguration = this.ModuleConfiguration;
				_ctlShippingMethodsView.ModuleConfiguration = this.ModuleConfiguration;
				_ctlOrderStatusView.ModuleConfiguration = this.ModuleConfiguration;
				_ctlDefaultRole.ModuleConfiguration = this.ModuleConfiguration;
				_ctlRequiredAddressFields.ModuleConfiguration = this.ModuleConfiguration;
				_ctlEmailNotifySettings.ModuleConfiguration = this.ModuleConfiguration;
				_ctlAdditionalLinks.ModuleConfiguration = this.ModuleConfiguration;
                _ctlOtherSettings.ModuleConfiguration = this.ModuleConfiguration;


			}




		#endregion

		#region Portal Interfaces

			public string ExportModule(int moduleID)
			{
				// Returns null, so there is no content to export.
				return null;
			}

			public void ImportModule(int moduleID, string content, string version, int userId)
			{
                
			}

			

			public SearchItemInfoCollection GetSearchItems(ModuleInfo modInfo)
			{
                // Returns null, so this control contributes no search items.
                return null;
			}

		#endregion

        #region Private Methods

        private void localizeTabStrip() 
        {
            for (int i = 0; i < _tbstrMain.Tabs.Count; i++)
            {
                // Resource keys are built as "tab0" plus the index: tab 0 reads "tab00", and tab
                // 10 would read "tab010".
                _tbstrMain.Tabs[i].Text = Localization.GetString("tab0" + i, this.LocalResourceFile);
            }
        }

        #endregion


    }
}
