/*
 * Hosts the module's administration screen: a main tab strip with a matching multipage, and a
 * nested tab strip with its own multipage for global settings. On each load it hands the module's
 * configuration to every embedded settings control and relabels the tabs from the local resource
 * file. If an earlier request left a tab id in session, it reopens that tab once and then clears
 * the entry. The four ComponentArt controls receive the application key during init, before Load
 * runs.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DotNetNuke;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Services.Localization;
using System.Web.UI;
using ZalneLix.CB.ComponentArt.Web.UI;

namespace ZalneLix.ContentBuilder
{
	public class CB_AdminMain : PortalModuleBase
	{
		#region Controls

		/// <summary>
		/// Main tab strip and multipage, whose tab ids and page ids are paired by name in
		/// Page_Load.
		/// </summary>
		protected ZalneLix.CB.ComponentArt.Web.UI.TabStrip tbstrMain;
		protected ZalneLix.CB.ComponentArt.Web.UI.MultiPage mpMain;
		protected CB_CategoriesEdit ctlCategoriesEdit;
		protected ZalneLix.ContentBuilder.UserControls.CB_AuthorsList ctlAuthorsList;
		protected ZalneLix.ContentBuilder.UserControls.CommentsTemplatesSettings _ctlCommentsTemplatesSettings;
		protected ZalneLix.ContentBuilder.UserControls.RelatedContentTemplatesSettings _ctlRelatedContentTemplatesSettings;
		protected ZalneLix.ContentBuilder.UserControls.CBLicense _ctlCBLicense;
		/// <summary>
		/// Nested tab strip and multipage for the global settings page, restored from their own
		/// session key.
		/// </summary>
		protected ZalneLix.CB.ComponentArt.Web.UI.TabStrip tbstrMainGS;
		protected ZalneLix.CB.ComponentArt.Web.UI.MultiPage mpMainGS;
		protected ZalneLix.ContentBuilder.UserControls.CB_AdminFullViews ctlAdminFullView;
		protected ZalneLix.ContentBuilder.UserControls.CB_EmailSubscriptionSettings ctlEmailSubscriptionSettings;
		protected ZalneLix.ContentBuilder.UserControls.CB_GS_Permissions ctlCBGSPermissions;
		protected ZalneLix.ContentBuilder.UserControls.CB_EmailAFriendSettings ctlEmailAFriendSettings;
		protected ZalneLix.ContentBuilder.UserControls.CB_TemplatesAddContent ctlTemplatesAddContent;
		protected ZalneLix.ContentBuilder.UserControls.GSArticleSettings ctlGSArticleSettings;

		#endregion

		#region Web Form Designer Generated Code

		//This call is required by the Web Form Designer.
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// The base init runs first; then each ComponentArt control receives the application
			// key before any of them renders.
			base.OnInit(e);

			tbstrMain.AppKey = ZalneLix.ContentBuilder.Consts.C_APP_KEY;
			mpMain.AppKey = ZalneLix.ContentBuilder.Consts.C_APP_KEY;
			tbstrMainGS.AppKey = ZalneLix.ContentBuilder.Consts.C_APP_KEY; 
			mpMainGS.AppKey = ZalneLix.ContentBuilder.Consts.C_APP_KEY;
		}


		#endregion

		#region Private functions

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Each child user control is given this module's configuration so its settings read
			// and write against the same module instance. A control added to the markup without a
			// matching line here would not receive it.
			ctlCategoriesEdit.ModuleConfiguration = this.ModuleConfiguration;
			ctlAuthorsList.ModuleConfiguration = this.ModuleConfiguration;
			_ctlCommentsTemplatesSettings.ModuleConfiguration = this.ModuleConfiguration;
			_ctlRelatedContentTemplatesSettings.ModuleConfiguration = this.ModuleConfiguration;
			_ctlCBLicense.ModuleConfiguration = this.ModuleConfiguration;

			localizeTabStrip();

			TabStripTab thisTab;
			if (Session["SelectedTab"] != null)
			{
				thisTab = tbstrMain.FindItemById(Session["SelectedTab"].ToString());
				tbstrMain.SelectedTab = thisTab;
				// Only four tab ids switch the multipage. tabCategories and tabLicense select the
				// tab but do not change the page, so a tab that needs its page shown must have its
				// own branch here.
				if (Session["SelectedTab"].ToString() == "tabAuthors")
				{
					mpMain.SelectPageById("pvAuthors");
				}
				if (Session["SelectedTab"].ToString() == "tabGlobalSettings")
				{
					mpMain.SelectPageById("pvGlobalSettings");
				}
				if (Session["SelectedTab"].ToString() == "tabCommentsTemplates")
				{
					mpMain.SelectPageById("pvCommentsTemplates");
				}
				if (Session["SelectedTab"].ToString() == "tabRelatedContentTemplates")
				{
					mpMain.SelectPageById("pvRelatedContentTemplates");
				}
				// Clearing the key makes the restore happen once: the next request falls back to
				// the default selection unless a tab id is stored again.
				Session["SelectedTab"] = null;
			}

			//	-- Global Settings

			ctlAdminFullView.ModuleConfiguration = this.ModuleConfiguration;
			ctlEmailSubscriptionSettings.ModuleConfiguration = this.ModuleConfiguration;
			ctlEmailAFriendSettings.ModuleConfiguration = this.ModuleConfiguration;
			ctlCBGSPermissions.ModuleConfiguration = this.ModuleConfiguration;
			ctlTemplatesAddContent.ModuleConfiguration = this.ModuleConfiguration;
			ctlGSArticleSettings.ModuleConfiguration = this.ModuleConfiguration;

			// The same one-time restore applies to the nested strip, where only tabTemplates maps
			// to a page, pvTemplates.
			if (Session["SelectedTabChild"] != null)
			{
				TabStripTab thisTabChild = tbstrMainGS.FindItemById(Session["SelectedTabChild"].ToString());
				tbstrMainGS.SelectedTab = thisTabChild;
				if (Session["SelectedTabChild"].ToString() == "tabTemplates")
				{
					mpMainGS.SelectPageById("pvTemplates");
				}
				Session["SelectedTabChild"] = null;
			}
		}
		#endregion

		#region Localization functions

		private void localizeTabStrip()
		{
			// Tabs are addressed by position, so these indexes must follow the tab order in the
			// markup, six on each strip. Resource keys mostly repeat the main tab ids, such as
			// tabAuthors.
			tbstrMain.Tabs[0].Text = DotNetNuke.Services.Localization.Localization.GetString("tabCategories", LocalResourceFile);
			tbstrMain.Tabs[1].Text = DotNetNuke.Services.Localization.Localization.GetString("tabAuthors", LocalResourceFile);
			tbstrMain.Tabs[2].Text = DotNetNuke.Services.Localization.Localization.GetString("tabGlobalSettings", LocalResourceFile);
			tbstrMain.Tabs[3].Text = DotNetNuke.Services.Localization.Localization.GetString("tabCommentsTemplates", LocalResourceFile);
            tbstrMain.Tabs[4].Text = DotNetNuke.Services.Localization.Localization.GetString("tabRelatedContentTemplates", LocalResourceFile);
            tbstrMain.Tabs[5].Text = DotNetNuke.Services.Localization.Localization.GetString("tabLicense", LocalResourceFile);
            tbstrMainGS.Tabs[0].Text = DotNetNuke.Services.Localization.Localization.GetString("tabFullViews", LocalResourceFile); 
            tbstrMainGS.Tabs[1].Text = DotNetNuke.Services.Localization.Localization.GetString("tabOthersSettings", LocalResourceFile); 
            tbstrMainGS.Tabs[2].Text = DotNetNuke.Services.Localization.Localization.GetString("tabEmailAFriendSettings", LocalResourceFile); 
            tbstrMainGS.Tabs[3].Text = DotNetNuke.Services.Localization.Localization.GetString("tabPermissions", LocalResourceFile); 
            tbstrMainGS.Tabs[4].Text = DotNetNuke.Services.Localization.Localization.GetString("tabTemplates", LocalResourceFile);
            tbstrMainGS.Tabs[5].Text = DotNetNuke.Services.Localization.Localization.GetString("tabArticleSettings", LocalResourceFile);  
            
		}
		#endregion

	}
}
