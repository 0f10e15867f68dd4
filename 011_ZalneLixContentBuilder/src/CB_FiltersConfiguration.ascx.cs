/*
 * Lets an editor choose which root categories act as user filters for this module and, for each
 * chosen root, which categories are preselected. The chosen roots form one string with every root
 * id wrapped in colons, e.g. ":12::34:". That string is kept in ViewState across postbacks, in
 * Session under "UserFilters" plus the module id between requests, and in the module setting
 * FULL_LIST_USER_FILTERS once saved. LoadCategories rebinds the pick list and the repeater of
 * category trees from it, and the add and remove handlers reload every tree after rebinding.
 * UpdateSetting persists the roots and each tree's selection.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DotNetNuke.Entities.Modules;
using System.Data.SqlClient;
using DotNetNuke.Security;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Common;
using DotNetNuke.Services.Localization;
using DotNetNuke.UI.Skins;
using DotNetNuke.UI.Skins.Controls;
using DotNetNuke.Entities.Users;
namespace ZalneLix.ContentBuilder
{
    public class CB_FiltersConfiguration : PortalModuleBase
    {
        #region Controls
        protected ListBox lstUserCategories;
        protected LinkButton btnPreConfigure;
        protected Repeater rptPreConf;
        protected ListBox lstPreConfiguredCategories;
        protected LinkButton btnRemove;
        #endregion

        #region Event Handlers

        /// <summary>
        /// Starts empty. On postback it is replaced by the ViewState copy, which can be null if
        /// nothing was stored, and btnPreConfigure_Click checks for that.
        /// </summary>
        internal string UserFilters = "";
        private void Page_Load(System.Object sender, System.EventArgs e)
        {
            // On the first request the filter string comes from Session or settings and both
            // controls are bound. On postbacks only the string is restored, because the bound
            // controls keep their state through ViewState.
            if (!this.IsPostBack)
            {
                this.LoadSettings();

                LoadCategories();
            }
            else
            {
                this.UserFilters = (string)ViewState["UserFilters"];
            }
        }

        public void LoadSettings()
        {
            // A Session value wins over the stored setting, so unsaved additions and removals made
            // by the handlers survive a reload of this control. With neither present, the string
            // stays as it was, which is empty on a first request.
            if (Session["UserFilters" + ModuleId] != null)
            {
                this.UserFilters = Session["UserFilters" + ModuleId].ToString();
            }
            else 
            {
                if (this.Settings["FULL_LIST_USER_FILTERS"] != null)
                {
                    this.UserFilters = this.Settings["FULL_LIST_USER_FILTERS"].ToString();
                }
            }
            // Saved to ViewState so Page_Load can restore it on each postback without reading
            // Session or settings again.
            ViewState["UserFilters"] = this.UserFilters;
        }

        public void UpdateSetting()
        {
            // The string is rebuilt from the trees currently in the repeater rather than from the
            // field, so it matches what is shown: trees with roots 5 and 9 give ":5::9:".
            this.UserFilters = "";
            for (int i = 0; i < rptPreConf.Controls.Count; i++)
            {
                // Each repeater item is expected to hold its tree as its second child; items
                // without one are skipped.
                if (rptPreConf.Controls[i].Controls.Count > 1 && rptPreConf.Controls[i].Controls[1] is CB_CategoriesTree)
                {
                    UserFilters += ":" + ((CB_CategoriesTree)rptPreConf.Controls[i].Controls[1]).RootId.ToString() + ":";
                }
            }

            ModuleController mc = new ModuleController();

            mc.UpdateModuleSetting(this.ModuleId, "FULL_LIST_USER_FILTERS", this.UserFilters);

            DataProvider dal = DataProvider.Instance();

            // Existing preconfiguration rows for this module are removed through the data provider
            // before the per-root settings below are written.
            dal.DeleteCategoriesPreConfigs(this.ModuleId);

            for (int i = 0; i < rptPreConf.Controls.Count; i++)
            {
                if (rptPreConf.Controls[i].Controls.Count > 1 && rptPreConf.Controls[i].Controls[1] is CB_CategoriesTree)
                {
                    // One setting per root, keyed by the root id, holds that tree's
                    // CategoriesString; GetPreconfiguredCategories reads the same key back.
                    mc.UpdateModuleSetting(this.ModuleId, "FULL_LIST_PRECONF_FILTERS_" + ((CB_CategoriesTree)rptPreConf.Controls[i].Controls[1]).RootId.ToString(), ((CB_CategoriesTree)rptPreConf.Controls[i].Controls[1]).CategoriesString);
                }
            }
            // Runs last, after every tree's selection has been read, because it clears the Session
            // entries the trees are keyed by.
            ClearCategoriesTreesSession();
        }

        private void LoadCategories()
        {
            DataProvider dal = DataProvider.Instance();
            // Both queries use the same filter string and differ only in the flag. The first
            // result fills the list the add button picks from, and the second fills the repeater
            // with one item per returned root.
            SqlDataReader dr = dal.ClassificationsSelectRoots(this.UserFilters, true);

            lstUserCategories.DataValueField = "ClassificationID";
            lstUserCategories.DataTextField = "Name";
            lstUserCategories.DataSource = dr;
            lstUserCategories.DataBind();
            // Each reader is closed after its DataBind has consumed it and before the next query
            // opens another.
            dr.Close();

            dr = dal.ClassificationsSelectRoots(this.UserFilters, false);
            rptPreConf.DataSource = dr;
            rptPreConf.DataBind();
            dr.Close();
        }

        /// <summary>
        /// Returns the stored category string for the root, or an empty string when no setting
        /// exists for it.
        /// </summary>
        protected string GetPreconfiguredCategories(int RootId) 
        {
            if (this.Settings["FULL_LIST_PRECONF_FILTERS_" + RootId.ToString()] != null)
            {
                return this.Settings["FULL_LIST_PRECONF_FILTERS_" + RootId.ToString()].ToString();
            }
            return "";
        }

        #region Web Form Designer generated code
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
            this.btnPreConfigure.Click += new System.EventHandler(this.btnPreConfigure_Click);
            this.rptPreConf.ItemCommand += new System.Web.UI.WebControls.RepeaterCommandEventHandler(this.rptPreConf_ItemCommand);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        #endregion

        private void btnPreConfigure_Click(object sender, System.EventArgs e)
        {
            // Nothing is added when no item is selected, since SelectedValue is then empty.
            if (lstUserCategories.SelectedValue != "")
            {
                // The ViewState copy can be null on a postback, so the string is reloaded from
                // Session or settings before appending.
                if (this.UserFilters == null)
                {
                    this.LoadSettings();
                }
                this.UserFilters += ":" + lstUserCategories.SelectedValue + ":";
                ViewState["UserFilters"] = this.UserFilters;
                // Stored in both ViewState and Session so the change survives the postback and a
                // later first request. It is not written to module settings until UpdateSetting
                // runs.
                Session["UserFilters" + ModuleId] = this.UserFilters;
                // Rebinding recreates the repeater items, so each new tree is told to load its
                // data afterwards.
                LoadCategories();
                for (int i = 0; i < rptPreConf.Controls.Count; i++)
                {
                    if (rptPreConf.Controls[i].Controls.Count > 1 && rptPreConf.Controls[i].Controls[1] is CB_CategoriesTree)
                    {
                        ((CB_CategoriesTree)rptPreConf.Controls[i].Controls[1]).LoadTreeData();
                    }
                }
            }
        }

        private void rptPreConf_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            // Removes the root named by the command argument: with ":12::34:" and argument 34 the
            // result is ":12:". If the argument is not in the string, nothing changes.
            this.UserFilters = this.UserFilters.Replace(":" + e.CommandArgument + ":", "");
            ViewState["UserFilters"] = this.UserFilters;
            Session["UserFilters" + ModuleId] = this.UserFilters;
            LoadCategories();
            for (int i = 0; i < rptPreConf.Controls.Count; i++)
            {
                if (rptPreConf.Controls[i].Controls.Count > 1 && rptPreConf.Controls[i].Controls[1] is CB_CategoriesTree)
                {
                    ((CB_CategoriesTree)rptPreConf.Controls[i].Controls[1]).LoadTreeData();
                }
            }
        }

        public void ClearCategoriesTreesSession()
        {
            for (int i = 0; i < rptPreConf.Controls.Count; i++)
            {
                if (rptPreConf.Controls[i].Controls.Count > 1 && rptPreConf.Controls[i].Controls[1] is CB_CategoriesTree)
                {
                    // Each tree's Session entry is keyed by its CheckedCategoriesValues text
                    // followed by its root id. Setting the entry to null drops that tree's unsaved
                    // selection.
                    Session[((CB_CategoriesTree)rptPreConf.Controls[i].Controls[1]).CheckedCategoriesValues + ((CB_CategoriesTree)rptPreConf.Controls[i].Controls[1]).RootId.ToString()] = null;
                }
            }
        }
    }
}
