/*
 * Renders the module's article list through an XML list control. Each load reads page size, pager
 * and sort settings, and a normal request then runs a search scoped to this module and shows the
 * count. During OnInit the user's roles decide whether the add-content link appears. The class
 * also supplies admin menu actions and builds site search items for every article, under the full
 * view module instance.
 */
using System;
using System.Data;
using DotNetNuke;
using DotNetNuke.Security;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Services.Localization;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DotNetNuke.Common;
using DotNetNuke.Security.Roles;
using DotNetNuke.Entities.Users;
using ZalneLix.ContentBuilder.BAL;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Modules.Actions;
using DotNetNuke.Services.Search;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Common.Utilities;

namespace ZalneLix.ContentBuilder
{
  public class CB_ArticlesFullList : DotNetNuke.Entities.Modules.PortalModuleBase, DotNetNuke.Entities.Modules.IActionable, DotNetNuke.Entities.Modules.IPortable, DotNetNuke.Entities.Modules.ISearchable
  {
    protected CB_ArticlesListXml FullListXml;
    protected System.Web.UI.WebControls.Panel pnlArticlesCount;
    protected System.Web.UI.WebControls.HyperLink hlAddNewContent;
    protected System.Web.UI.WebControls.Label lblArticlesCount;

    void page_Load(object sender, EventArgs e)
    {
      // Clears any article held in session, so a later edit screen does not start from a
      // previously chosen one.
      Session["ArticleID"] = null;
      FullListXml.ModuleConfiguration = ModuleConfiguration;
      loadSetting();
        // On a callback from the list control no search runs here; the search and count only run
        // on a normal request.
        if (!FullListXml.callBackData.IsCallback)
        {
          searchArticles();
      
      }
    }

    #region Private Methods

    private void loadSetting()
    {

      // int.Parse throws on a non-numeric setting. When the setting is absent the defaults are 20
      // rows, pager on, and sort by "Date".
      if (Settings["TOP_LIST_SEARCH_MAX_RECORDS"] != null)
        FullListXml.Parameters.PageSize = int.Parse(Settings["TOP_LIST_SEARCH_MAX_RECORDS"].ToString());
      else
      FullListXml.Parameters.PageSize = 20;

      if (Settings["TOP_LIST_SEARCH_SHOW_PAGER"] != null)
        FullListXml.ShowPager = bool.Parse(Settings["TOP_LIST_SEARCH_SHOW_PAGER"].ToString());
      else
      FullListXml.ShowPager = true;

      if (Settings["TOP_LIST_SEARCH_TYPE"] != null)
        FullListXml.Parameters.SortBy = Settings["TOP_LIST_SEARCH_TYPE"].ToString();
      else FullListXml.Parameters.SortBy = "Date";

    }


    #endregion

    protected override void OnInit(EventArgs e)
    {
      InitializeComponent();
      // Stays false for anonymous requests, where no user is found by name, so the link is hidden.
      bool canAddContent = false;
      //Checking user role
   

        DotNetNuke.Entities.Users.UserInfo roleUser = UserController.GetUserByName(PortalId, this.Context.User.Identity.Name);


        if (!(roleUser == null))
        {
          DotNetNuke.Security.Roles.RoleController rc = new DotNetNuke.Security.Roles.RoleController();
          roleUser.Roles = rc.GetRolesByUser(roleUser.UserID, PortalId);

        // Splitting an empty string gives one empty element, so the loop makes a single
        // IsInRole("") check.
        string[] ArrayRole = "".Split(";".ToCharArray());
          bool HasAccess = false;
          foreach (string role in ArrayRole)
          {
            HasAccess = roleUser.IsInRole(role);
            if (HasAccess == true)
              break;
          }
          // Super users can always add content, whatever the role check returned.
          canAddContent = (HasAccess || roleUser.IsSuperUser);
        
      }

      // The link is shown, with its URL, only for users who may add content.
      if (canAddContent == true)
      {
        hlAddNewContent.NavigateUrl = EditUrl("CB_EDIT_CONTENT");
        hlAddNewContent.Visible = true;

      }
      else
      {
        hlAddNewContent.Visible = false;
      }
      base.OnInit(e);

    }

    private void InitializeComponent()
    {
      this.Load += new System.EventHandler(this.page_Load);
    }

    private void searchArticles()
    {

      // Empty keywords, no body search and a DBNull search id make the query list this module's
      // articles without a text filter.
      FullListXml.Parameters.Keywords = "";
      FullListXml.Parameters.ModuleID = this.ModuleId;
      FullListXml.Parameters.SearchBody = false;
      FullListXml.Parameters.SearchID = System.DBNull.Value;
      // ShowList renders the list and returns the article count used for the label.
      int artCount = FullListXml.ShowList();

      if ((FullListXml.ShowPager==true))
      {
        lblArticlesCount.Text = artCount.ToString();
        pnlArticlesCount.Visible = true;
      }
      else
      {

        pnlArticlesCount.Visible = false;
      }

      // Whatever the pager branch chose, the panel's final visibility comes from this setting, and
      // it is hidden when the setting is absent. The label text is still only filled when the
      // pager is on.
      bool displayArtCount = false;
      if (Settings["TOP_LIST_ARTICLES_NUMBER_ON_OFF"] != null)
      {
        displayArtCount = bool.Parse(Settings["TOP_LIST_ARTICLES_NUMBER_ON_OFF"].ToString());
      }

      pnlArticlesCount.Visible = displayArtCount;


    }

    #region IActionable Members

    public DotNetNuke.Entities.Modules.Actions.ModuleActionCollection ModuleActions
    {
      get
      {
        ModuleActionCollection Actions = new ModuleActionCollection();
        // All three entries open edit controls by key and are shown only at Admin access level.
        Actions.Add(GetNextActionID(), Localization.GetString("ModuleOptions", this.LocalResourceFile), "", "", "", EditUrl("ArticlesFullOptions"), false, DotNetNuke.Security.SecurityAccessLevel.Admin, true, false);

        Actions.Add(GetNextActionID(), Localization.GetString("ManageTemplates", this.LocalResourceFile), "", "", "", EditUrl("ManageTemplates"), false, DotNetNuke.Security.SecurityAccessLevel.Admin, true, false);
        Actions.Add(GetNextActionID(), Localization.GetString("ManageCss", this.LocalResourceFile), "", "", "", EditUrl("ManageCss"), false, DotNetNuke.Security.SecurityAccessLevel.Admin, true, false);

        return Actions;
      }
    }

    #endregion
    #region IPortable Members

    public string ExportModule(int moduleID)
    {
      return null;
    }

    public void ImportModule(int moduleID, string content, string version, int userId)
    {
    }


    #endregion


    #region ISearchable Members

    public DotNetNuke.Services.Search.SearchItemInfoCollection GetSearchItems(DotNetNuke.Entities.Modules.ModuleInfo modInfo)
    {
      SearchItemInfoCollection SearchItemCollection = new SearchItemInfoCollection();

      ModuleController mc = new ModuleController();
      // The search entries point at the first module of the "ZalneLix.CB.FullView" definition in
      // the portal. If none exists, or it is deleted, an empty collection is returned.
      ModuleInfo objModuleDef = mc.GetModuleByDefinition(
        modInfo.PortalID, "ZalneLix.CB.FullView");
      if (objModuleDef == null)
      {
        return SearchItemCollection;
      }
      
      if (objModuleDef.IsDeleted)
      {
        return SearchItemCollection;
      }

		ArticleControl articleController = new ArticleControl();
      // GetAll is not filtered by module: every article is indexed under the full view module,
      // which shows it, whichever list module asks.
      ArrayList Data = articleController.GetAll();

		// enumerate the returned articles and put them in the collection
		foreach (Object objArticle in Data)
		{
			 // The cast throws if GetAll returns anything other than article info objects.
			 ZalneLix_CB_ArticlesInfo Article   = (ZalneLix_CB_ArticlesInfo)objArticle;

			// get the userid to be included as part of the search item
			int userId = Article.CreatedByUser;

			// The article id is the search key, and "ArticleId=<id>" is passed as the item's query
			// part, so a result opens that article in the full view module.
			SearchItemInfo si = new SearchItemInfo(Article.Title, Article.Description, userId, Article.CreatedDate, objModuleDef.ModuleID, Article.ArticleID.ToString(), Article.Body, "ArticleId=" + Article.ArticleID, Null.NullInteger);
			SearchItemCollection.Add(si);
		}

		return SearchItemCollection;
    }

    #endregion
  }
}
