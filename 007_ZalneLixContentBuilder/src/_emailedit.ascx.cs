/*
 * Edit control where a logged-in user chooses subscriptions for this module and an e-mail format.
 * Selected classification IDs live in session as an ArrayList of strings, beside a second key that
 * records which module they belong to. Page_Load seeds that list from the database and fills the
 * format drop-down; cmdUpdate_Click writes the list back, replacing all stored subscriptions for
 * the user and module, saves the format, then redirects.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using DotNetNuke;
using DotNetNuke.Common;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Host;
using DotNetNuke.Entities.Users;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Services.Localization;
using ZalneLix.ContentBuilder.BAL;
using ListItem = System.Web.UI.WebControls.ListItem;


namespace ZalneLix.ContentBuilder
{
    #region | CB_EmailEdit |
    public class CB_EmailEdit : PortalModuleBase
    {
        protected DropDownList ddlEmailFormat;
        protected LinkButton btnSendTestEmail;
 
        /// <summary>
        /// Session key for the selected classification IDs; the same string with "ModuleId"
        /// appended keys the module those selections belong to.
        /// </summary>
        private string CheckedCategoriesValues = "CheckedCategoriesValues";

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on first load, so postbacks keep the drop-down's posted state and do not
            // reload the session list.
            if (!Page.IsPostBack)
            {

                // The session list is filled from the database once per module in a row; later visits
                // to the same module keep unsaved selections.
                if (Session[CheckedCategoriesValues] == null || !ModuleId.Equals(Session[CheckedCategoriesValues + "ModuleId"]))
                {
                    CB_EmailSubscriptionsUsersController objCtl = new CB_EmailSubscriptionsUsersController();
                    ArrayList objInfos = objCtl.GetByUsers(ModuleId, UserId);
                    ArrayList cats = new ArrayList();
                    foreach (CB_EmailSubscriptionsUsersInfo info in objInfos)
                    {
                        cats.Add(info.ClassificationID.ToString());
                    }
                    Session[CheckedCategoriesValues] = cats;
                    Session[CheckedCategoriesValues + "ModuleId"] = ModuleId;
                }
                // HTML is listed first, so it stays selected when the user has no settings row.
                ListItem itm = new ListItem("HTML", "HTML", true);
                ddlEmailFormat.Items.Add(itm);
                itm = new ListItem("Text", "Text");
                ddlEmailFormat.Items.Add(itm);

                CB_UserSettingsController objSettingsCtl = new CB_UserSettingsController();
                CB_UserSettingsInfo objSettingsInfo = objSettingsCtl.GetItem(UserId);
                if (objSettingsInfo!=null)
                {
                    ddlEmailFormat.SelectedValue = objSettingsInfo.EmailFormat;
                }

            }

        }
        
        /// <summary>
        /// LoadCategories loads all categories for given root
        /// </summary>
        private void LoadCategories()
        {
            

        }

        /// <summary>
        /// GetPreconfiguredCategories returns list of preconfigured categories to be filtered on
        /// </summary>
        /// <param name="RootId"></param>
        /// <returns></returns>
        protected string GetPreconfiguredCategories(int RootId)
        {
            // Looks up a module setting keyed by root ID, e.g. RootId 12 reads
            // "FULL_LIST_PRECONF_FILTERS_12"; a missing setting yields an empty string.
            if (Settings["FULL_LIST_PRECONF_FILTERS_" + RootId.ToString()] != null)
            {
                return Settings["FULL_LIST_PRECONF_FILTERS_" + RootId.ToString()].ToString();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Leaves without saving; NavigateURL with no arguments builds the current page's URL.
        /// </summary>
        protected void cmdCancel_Click(object sender, EventArgs e)
        {
            //Redirect to article page
            Response.Redirect(DotNetNuke.Common.Globals.NavigateURL(), true);
        }

        protected void cmdUpdate_Click(object sender, EventArgs e)
        {
            // Nothing is saved and no redirect happens unless UserId is positive.
            if (UserId > 0)
            {
                // When the session holds no list, an empty one is used, which removes all of this
                // user's subscriptions for the module.
                ArrayList cats;
                //Store the selected root cats
                if (Session[CheckedCategoriesValues] != null)
                {
                    cats = (ArrayList)Session[CheckedCategoriesValues];
                }
                else
                {
                    cats = new ArrayList();
                }
                CB_EmailSubscriptionsUsersController objCtl = new CB_EmailSubscriptionsUsersController();
                CB_EmailSubscriptionsUsersInfo objInfo = new CB_EmailSubscriptionsUsersInfo();
                // Delete then Add replaces the whole set: this user's existing rows for the module
                // go first, then one row per stored ID.
                objCtl.Delete(ModuleId, UserId);

                // The same info object is refilled on each pass, which works because Add copies
                // its four fields into the provider call; "7" becomes classification 7.
                foreach (string catId in cats)
                {
                    objInfo.PortalID=PortalId;
                    objInfo.ModuleID=ModuleId;
                    objInfo.ClassificationID=Convert.ToInt32(catId);
                    objInfo.UserID = UserId;
                    objCtl.Add(objInfo);
                }

                CB_UserSettingsController objUserSettingsCtl = new CB_UserSettingsController();
                // Settings need Add when no row exists and Update otherwise, so this lookup
                // decides which call runs.
                CB_UserSettingsInfo objUserSettingsInfo = objUserSettingsCtl.GetItem(UserId);
                if (objUserSettingsInfo == null)
                {
                    objUserSettingsInfo = new CB_UserSettingsInfo();
                    objUserSettingsInfo.UserID = UserId;
                    objUserSettingsInfo.EmailFormat = ddlEmailFormat.SelectedValue;
                    objUserSettingsCtl.Add(objUserSettingsInfo);
                }
                else
                {
                    objUserSettingsInfo.EmailFormat = ddlEmailFormat.SelectedValue;
                    objUserSettingsCtl.Update(objUserSettingsInfo);

                }


                //Redirect to article page
                Response.Redirect(DotNetNuke.Common.Globals.NavigateURL(), true);
            }
        }

        protected void btnSendTestEmail_Click(object sender, EventArgs e)
        {
            
            
        }

        #region Web Form Designer generated code
        /// <summary>
        /// Page_Load is attached inside InitializeComponent, not by name, so this override must
        /// keep calling it.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

  }
    #endregion
}
