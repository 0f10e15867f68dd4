/*
 * Edits the article module's settings through two embedded child controls, one for list options
 * and one for filter options. On the first request it fills both from the stored module settings.
 * On Update it asks each child to write its own settings back, then returns to the module's normal
 * view. Page_Load hands both children this page's ModuleConfiguration on every request, before
 * LoadSettings runs, so all three work on the same module's settings. Cancel clears the filter
 * control's category-tree session data and redirects without saving.
 */
namespace ZalneLix.ContentBuilder

{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using DotNetNuke;
	using DotNetNuke.Security;
	using DotNetNuke.Entities.Modules;
	using DotNetNuke.UI.UserControls;
	using DotNetNuke.Common.Utilities;
	using System.Xml.Serialization;

	public class CB_ArticlesSettings : PortalModuleBase
	{

		
		private void Page_Load(object sender, System.EventArgs e)
		{			
			// The options panel is made visible on every request, postbacks included.
			pnlOptions.Visible = true;
			// Assigned on every request, not just the first, so the children already hold this
			// module's configuration when the Update handler calls them on a postback.
			ListOptions.ModuleConfiguration = ModuleConfiguration;

			FilterOptions.ModuleConfiguration = ModuleConfiguration;

            // Controls are filled only on the first request. On postback they carry the user's
            // edits, which must not be overwritten before Update saves them.
            if (!Page.IsPostBack)
            {
                LoadSettings();
            }


            
			
		}


		protected override void OnInit(EventArgs e)
		{
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			InitializeComponent();
			base.OnInit(e);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.cmdUpdate.Click += new System.EventHandler(this.cmdUpdate_Click);
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		/// <summary>
		/// Copies each stored setting into the matching child control, and a missing (null) setting
		/// leaves that control at its markup default. Boolean settings go through Boolean.Parse,
		/// which reads the "True"/"False" text the list-options control writes and throws
		/// FormatException on any other text.
		/// </summary>
		public void LoadSettings()
		{			

			//TOP LIST
            if (Settings["TOP_LIST_SEARCH_MAX_RECORDS"] != null)
            {
                ListOptions.txtMaxResults.Text = Settings["TOP_LIST_SEARCH_MAX_RECORDS"].ToString();
            }

            if (Settings["TOP_LIST_SEARCH_TYPE"] != null)
            {
                // This selection is set directly through SelectedValue, unlike the date format and
                // image location below, which are looked up with FindByValue first.
                ListOptions.rblTopListSerachParams.SelectedValue = Settings["TOP_LIST_SEARCH_TYPE"].ToString();
            }
			if (Settings["TOP_LIST_SEARCH_SHOW_PAGER"] != null)
			{
				ListOptions.chbShowPager.Checked = Boolean.Parse(Settings["TOP_LIST_SEARCH_SHOW_PAGER"].ToString());
			}
           
			bool shortdesc,longdesc,createddate,lastupdate;
			// The description flags come from a helper that reads the stored setting. Items 0, 1
			// and 2 of the description list then receive the short-description, long-description
			// and last-update flags.
			ZalneLix.ContentBuilder.Settings.TopListDescriptionLoad(Settings,out shortdesc, out longdesc, out createddate, out lastupdate);
			ListOptions.chblDescription.Items[0].Selected = shortdesc;
			ListOptions.chblDescription.Items[1].Selected = longdesc;
			ListOptions.chblDescription.Items[2].Selected = lastupdate;
			//USER FILTERS
			if (Settings["FULL_LIST_USER_FILTERS"] != null)
			{
				// The filter string is handed to the filter control exactly as stored.
				FilterOptions.UserFilters = Settings["FULL_LIST_USER_FILTERS"].ToString();
			}                       

            if (Settings["TOP_LIST_CATEGORIES_ON_OFF"] != null)
            {
                ListOptions.chbCategoriesOnOff.Checked = Boolean.Parse(Settings["TOP_LIST_CATEGORIES_ON_OFF"].ToString());
            }

            if (Settings["TOP_LIST_FORMAT_DATE"] != null)
            {
                string str = Settings["TOP_LIST_FORMAT_DATE"].ToString();
                ListItem li;
                // FindByValue returns null when the stored format is not among the list items, and
                // the list then keeps its default selection.
                li = ListOptions.ddlFormatsDates.Items.FindByValue(str);
                if (li != null)
                {
                    li.Selected = true;
                }
            }

            if (Settings["TOP_LIST_ARTICLES_NUMBER_ON_OFF"] != null)
            {
                ListOptions.chbNoOfArticlesOnOff.Checked = Boolean.Parse(Settings["TOP_LIST_ARTICLES_NUMBER_ON_OFF"].ToString());
            }

            if (Settings["TOP_LIST_CONTENT_SHARING_ON_OFF"] != null)
            {
                ListOptions.chbContentSharingOnOff.Checked = Boolean.Parse(Settings["TOP_LIST_CONTENT_SHARING_ON_OFF"].ToString());
            }

            if (Settings["TOP_LIST_CATEGORY_PATH_ON_OFF"] != null)
            {
                ListOptions.chbShowCatPath.Checked = Boolean.Parse(Settings["TOP_LIST_CATEGORY_PATH_ON_OFF"].ToString());
            }

            if (Settings["TOP_LIST_IMAGE_LOCATION"] != null)
            {
                string str = Settings["TOP_LIST_IMAGE_LOCATION"].ToString();
                ListItem li = ListOptions.rblImageLocation.Items.FindByValue(str);
                if (li != null)
                {
                    li.Selected = true;
                }
            }

			if (Settings["TOP_LIST_SHOW_AUTHOR_WITH_ARTICLE"] != null)
            {
                ListOptions.chbShowAuthorWithArticle.Checked = Boolean.Parse(Settings["TOP_LIST_SHOW_AUTHOR_WITH_ARTICLE"].ToString());
            }

            if (Settings["TOP_LIST_SHOW_CREATED_DATE"] != null)
            {
                ListOptions.chbShowCreatedDAte.Checked = Boolean.Parse(Settings["TOP_LIST_SHOW_CREATED_DATE"].ToString());
            }

            if (Settings["TOP_LIST_SHOW_EDITORNOTE"] != null)
            {
                ListOptions.chbShowEditorsNoteOnOff.Checked = Boolean.Parse(Settings["TOP_LIST_SHOW_EDITORNOTE"].ToString());
            }

            if (Settings["TOP_LIST_SHOW_SHORT_BIO"] != null)
            {
                ListOptions.chbShortBioOnOff.Checked = Boolean.Parse(Settings["TOP_LIST_SHOW_SHORT_BIO"].ToString());
            }


			// --- on/off images section
            ListOptions.txtApproveImage.Text = "approve.gif";
            ListOptions.txtFeatureImage.Text = "featured.gif";
			ListOptions.txtNewImage.Text = "new.gif";
            ListOptions.txtPublishImage.Text = "publish.gif";
			ListOptions.txtRequiredAuthImage.Text = "subscriber.gif";
            ListOptions.txtReadMoreImage.Text = "first-grey.gif";

            // The default file names set just above survive only when a setting is absent. A
            // stored empty string is not null, so an image box saved empty reloads empty.
            if (Settings["TOP_LIST_APPROVEIMAGE"] != null)
            {
                ListOptions.txtApproveImage.Text = Settings["TOP_LIST_APPROVEIMAGE"].ToString();
            }
            if (Settings["TOP_LIST_FEATUREIMAGE"] != null)
            {
                ListOptions.txtFeatureImage.Text = Settings["TOP_LIST_FEATUREIMAGE"].ToString();
            }
            if (Settings["TOP_LIST_NEWIMAGE"] != null)
            {
                ListOptions.txtNewImage.Text = Settings["TOP_LIST_NEWIMAGE"].ToString();
            }
            if (Settings["TOP_LIST_PUBLISHIMAGE"] != null)
            {
                ListOptions.txtPublishImage.Text = Settings["TOP_LIST_PUBLISHIMAGE"].ToString();
            }
            if (Settings["TOP_LIST_REQUIREDAUTHIMAGE"] != null)
            {
                ListOptions.txtRequiredAuthImage.Text = Settings["TOP_LIST_REQUIREDAUTHIMAGE"].ToString();
            }

            if (Settings["TOP_LIST_READMOREIMAGE"] != null)
            {
                ListOptions.txtReadMoreImage.Text = Settings["TOP_LIST_READMOREIMAGE"].ToString();
            }

            if (Settings["SETTING_TOP_LIST_CONTENT_SHOW_AS_ONE_PAGE"] != null)
            {
                ListOptions.cbhShowAllAsOnePage.Checked = Boolean.Parse(Settings["SETTING_TOP_LIST_CONTENT_SHOW_AS_ONE_PAGE"].ToString());
            }

            if (Settings["SETTING_TOP_LIST_CONTENT_SHOW_TITLE_IN_CONTROL"] != null)
            {
                ListOptions.chbShowTile.Checked = Boolean.Parse(Settings["SETTING_TOP_LIST_CONTENT_SHOW_TITLE_IN_CONTROL"].ToString());
            }

			// Keeps the filter string, as just handed to the filter control, in this page's view
			// state.
			ViewState["UserFilters"] = FilterOptions.UserFilters;
		}

		/// <summary>
		/// Saving is delegated to the two children, list options first and then filters. This page
		/// writes no setting itself.
		/// </summary>
		public void UpdateSettings()
		{
			ListOptions.UpdateSetting();
			FilterOptions.UpdateSetting();
			
		}

		
		private void cmdUpdate_Click(object sender, System.EventArgs e)
		{
			// Page.IsValid covers every validator on the page, including those inside the child
			// controls, so nothing is saved while any of them fails.
			if (Page.IsValid == true)
			{
			
				UpdateSettings();
                // Cleared after saving, so no filter held in session from before the save survives
                // the redirect.
                Session["UserFilters"] = null;
				// NavigateURL() with no arguments leads back to the current page. Passing true
				// ends the request here, so nothing after the redirect runs.
				Response.Redirect(DotNetNuke.Common.Globals.NavigateURL(), true);
			}
		}

		
		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
            // Nothing is saved here. The filter control is told to clear its category-tree session
            // data before the redirect.
            FilterOptions.ClearCategoriesTreesSession();
			Response.Redirect(DotNetNuke.Common.Globals.NavigateURL(), true);
		}

	    

	    #region Web Form Designer generated code

	    protected CB_ArticlesTopOptions ListOptions;
	    protected CB_FiltersConfiguration FilterOptions;
	    protected System.Web.UI.WebControls.LinkButton cmdUpdate;
	    protected System.Web.UI.WebControls.LinkButton cmdCancel;
	    protected System.Web.UI.WebControls.Panel pnlOptions;

	    #endregion
	}
}
