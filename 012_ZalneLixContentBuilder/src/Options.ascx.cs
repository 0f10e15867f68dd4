/*
 * Settings editor for a DotNetNuke module that shows one article: it lists articles by category so
 * the user can pick one, and saves that pick along with display flags. On the first request it
 * clears the session pick, builds a checkbox tree of classifications, and loads the saved
 * settings. Loading the settings checks the saved article's categories in the tree and seeds the
 * session pick; binding then lists the articles of all checked categories in a manually paged,
 * sortable grid. Later postbacks rebind from node checks, sort links, the sort dropdown or the
 * pagers, and the chosen article id lives only in Session until Update writes it to module
 * settings. Sort state is kept in ViewState as SortExpression and SortOrder.
 */
namespace ZalneLix.ContentBuilder
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    using ZalneLix.CB.ComponentArt.Web.UI;
    using ZalneLix.CB.Store.UI.UserControls;

    using DotNetNuke;
    using DotNetNuke.Common;
    using DotNetNuke.Common.Utilities;
    using DotNetNuke.Entities.Modules;
    using DotNetNuke.Entities.Modules.Actions;

    public class CB_SingleViewOptions : DotNetNuke.Entities.Modules.PortalModuleBase
    {
        protected ZalneLix.CB.ComponentArt.Web.UI.TreeView tvCategories;
        protected LinkButton cmdUpdate;
        protected LinkButton cmdCancel;
        protected CheckBox chbShowTile;
        protected CheckBox chbShowDate;
        protected CheckBox chbShowViews;
        protected CheckBox chbAuthorsOnOff;
        protected CheckBox chbShowComments;
        protected CheckBox chbShowRatings;
        protected CheckBox cbhShowAllAsOnePage;
        protected UpdatePanel upSearchPanel;
        protected PagingControl _ctlPaging;
        protected PagingControl _ctlPagingBottom;
        protected Label _lblItemsNotFound;
        protected GridView _gdvListings;

        /// <summary>
        /// Zero-based page index. It is not kept in ViewState, so it starts at 0 on every request,
        /// and only PagingClick sets it before bindData; sorting or checking a node therefore shows
        /// the first page.
        /// </summary>
        private int _PageIndex;

        #region Event Handlers

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Put user code to initialize the page here
            if (!this.IsPostBack)
            {
                // After this removal the session pick can only come from the saved setting, seeded
                // in LoadSettings, or from grid clicks during this visit.
                Session.Remove(this.CheckedGridItemValue);

                // Build the navigation tree
                this.buildCATreeView(this.tvCategories, false, true);

                // This must follow the tree build because LoadSettings checks nodes in
                // tvCategories.Nodes, and bindData comes last so the grid lists articles for those
                // checked categories.
                this.LoadSettings();

                this.bindData();
            }
        }

        #region Web Form Designer generated code

        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
            // AppKey is assigned only after InitializeComponent and the base OnInit have run.
            this.tvCategories.AppKey = Consts.C_APP_KEY;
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
            this.tvCategories.NodeCheckChanged += new ZalneLix.CB.ComponentArt.Web.UI.TreeView.NodeCheckChangedEventHandler(this.tvCategories_NodeCheckChanged);
            
            this._gdvListings.RowCommand += new GridViewCommandEventHandler(this._gdvListings_RowCommand);
            this._gdvListings.RowDataBound += new GridViewRowEventHandler(this._gdvListings_RowDataBound);
        }

        /// <summary>
        /// Used to register postbacks from the header sort links.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _gdvListings_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Only the header row holds the sort links. Registering them as postback controls
            // makes them cause full postbacks instead of partial UpdatePanel postbacks.
            if (e.Row.RowType == DataControlRowType.Header)
            {
                foreach (string id in new string[] { "lnkSortTitle", "lnkSortCreated", "lnkSortAuthors" })
                {
                    LinkButton lnkItem = e.Row.FindControl(id) as LinkButton;

                    if (lnkItem != null)
                    {
                        ScriptManager.GetCurrent(Page).RegisterPostBackControl(lnkItem);
                    }
                }
            }
        }

        /// <summary>
        /// Used to determine the current sort expression and re-binds data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _gdvListings_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // Clicking the current sort column flips the order, for example ASC to DESC. A
            // different column, or the first sort, starts at ASC. Any other command skips this
            // block but still rebinds below.
            if (e.CommandName.Equals("Sort2"))
            {
                if (this.ViewState["SortExpression"] != null)
                {
                    if (this.ViewState["SortExpression"].ToString() == e.CommandArgument.ToString())
                    {
                        // SortOrder is read without a null check; each place that sets
                        // SortExpression also sets SortOrder.
                        if (this.ViewState["SortOrder"].ToString() == "ASC")
                        {
                            this.ViewState["SortOrder"] = "DESC";
                        }
                        else
                        {
                            this.ViewState["SortOrder"] = "ASC";
                        }
                    }
                    else
                    {
                        this.ViewState["SortOrder"] = "ASC";
                        this.ViewState["SortExpression"] = e.CommandArgument.ToString();
                    }
                }
                else
                {
                    this.ViewState["SortExpression"] = e.CommandArgument.ToString();
                    this.ViewState["SortOrder"] = "ASC";
                }
            }

            bindData();
        }

        private void tvCategories_NodeCheckChanged
            (object sender, ZalneLix.CB.ComponentArt.Web.UI.TreeViewNodeEventArgs e)
        {
            // Checking or unchecking a category re-queries the article list; because _PageIndex is
            // 0 here, the list restarts at the first page.
            bindData();
        }

        #endregion

        #endregion

        #region "Navigation Tree"

        /// <summary>
        /// Builds the whole tree from a single query. Rows become a self-related DataTable, root
        /// rows start branches, and PopulateSubTree recurses through child rows. With no
        /// classifications it returns early with an empty tree, skipping the image path prefix and
        /// the selection steps.
        /// </summary>
        private void buildCATreeView(ZalneLix.CB.ComponentArt.Web.UI.TreeView tv, bool IsAuthorsTree, bool ShowCheckBox)
        {
            tv.Nodes.Clear();
            DataProvider dp = DataProvider.Instance();
            SqlDataReader dr = dp.ClassificationsSelectAll();
            DataSet ds = Globals.ConvertDataReaderToDataSet(dr);
            if (ds.Tables[0].Rows.Count == 0)
            {
                return;
            }

            // Classifications with ParentID 0 are placed at the root
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                // The DataRelation added below creates constraints by default, so a non-null
                // ParentID must match an existing ClassificationID. Turning 0 into DBNull makes
                // those rows roots instead of failing that check.
                if (row["ParentID"].ToString() == "0")
                    row["ParentID"] = DBNull.Value;
            }

            // Commit changes to the DataTable
            ds.Tables[0].AcceptChanges();

            ds.Relations.Add("NodeRelation",
                            ds.Tables[0].Columns["ClassificationID"],
                            ds.Tables[0].Columns["ParentID"]);

            // Load the initial nodes of the tree (those without parents)
            tv.AutoScroll = false;
            // Only rows with a null ParentID begin a branch; rows are reached only through their
            // parent chain from such a root.
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                if (row.IsNull("ParentID"))
                {
                    TreeViewNode objitem = this.CreateNode(TreeViewUtils.BuildNodeName(row, IsAuthorsTree),
                                                           row["ClassificationID"].ToString(),
                                                           string.Empty,
                                                           false,
                                                           ShowCheckBox);
                    tv.Nodes.Add(objitem);
                    PopulateSubTree(row, objitem, IsAuthorsTree, ShowCheckBox);
                }
            }
            

            // The control path is prefixed only if it is not already present, so repeated builds
            // do not prepend it twice.
            if (tv.LineImagesFolderUrl.IndexOf(this.ControlPath) == -1)
            {
                tv.LineImagesFolderUrl = this.ControlPath + tv.LineImagesFolderUrl;
            }

            string selCatVal = "";
            // A node id stored in session under SelectedCategoriesNode becomes the selected node
            // if the tree contains it; an unknown id is ignored.
            if (Session[this.SelectedCategoriesNode] != null)
                selCatVal = Session[this.SelectedCategoriesNode].ToString();

            if (selCatVal != "")
            {
                TreeViewNode item = null;
                item = tv.FindNodeById(selCatVal);
                if (item != null)
                {
                    tv.SelectedNode = item;
                    tv.SelectedNode.ExpandAll();
                }
            }

            // Every node ends up expanded regardless of the selection step above.
            tv.ExpandAll();
        }

        private void PopulateSubTree(DataRow dbRow, TreeViewNode node, bool IsAuthorsTree, bool ShowCheckBox)
        {
            TreeViewNode objitem;

            // Each child row is found through the NodeRelation relation, so recursion depth equals
            // the depth of the classification tree.
            foreach (DataRow row in dbRow.GetChildRows("NodeRelation"))
            {
                objitem = new TreeViewNode();
                objitem = this.CreateNode(TreeViewUtils.BuildNodeName(row, IsAuthorsTree),
                                          row["ClassificationID"].ToString(),
                                          string.Empty,
                                          false,
                                          ShowCheckBox);
                node.Nodes.Add(objitem);
                PopulateSubTree(row, objitem, IsAuthorsTree, ShowCheckBox);
            }
        }

        /// <summary>
        /// Both callers pass an empty image URL and expanded false. Value carries the
        /// ClassificationID that bindData later collects from the checked nodes.
        /// </summary>
        private TreeViewNode CreateNode(string text, string value, string imageurl, bool expanded, bool ShowCheckBox)
        {
            TreeViewNode node = new TreeViewNode();
            node.Text = text;
            node.ImageUrl = imageurl;
            node.Expanded = expanded;
            node.Value = value;
            node.ShowCheckBox = ShowCheckBox;
            return node;
        }

        /// <summary>
        /// Session key names shared by Page_Load, LoadSettings, UpdateSettings and
        /// chkFeatured_CheckedChanged.
        /// </summary>
        private string LastCheckedCategoriesValues = "LastCheckedCategoriesValues";
        private string CheckedCategoriesValues = "CheckedCategoriesValues";
        private string SelectedCategoriesNode = "SelectedCategoriesNode";
        private string CheckedGridItemValue = "CheckedGridItemValue";

        #endregion

        #region "Database interation"

        /// <summary>
        /// Boolean flags are stored as "True" or "False" through bool.ToString, the form that
        /// LoadSettings reads back with Boolean.Parse. With no article picked in session,
        /// SETTING_SINGLE_VIEW is deleted rather than stored empty.
        /// </summary>
        private void UpdateSettings()
        {
            ModuleController mc = new ModuleController();
            mc.UpdateModuleSetting(this.ModuleId, "SETTING_SINGLE_VIEW_SHOW_TITLE", chbShowTile.Checked.ToString());
            mc.UpdateModuleSetting(this.ModuleId, "SETTING_SINGLE_VIEW_SHOW_DATE", chbShowDate.Checked.ToString());
            mc.UpdateModuleSetting(this.ModuleId, "SETTING_SINGLE_VIEW_SHOW_VIEWS", chbShowViews.Checked.ToString());
            mc.UpdateModuleSetting(this.ModuleId, "SETTING_SINGLE_VIEW_SHOW_AUTHORS", chbAuthorsOnOff.Checked.ToString());

            if (Session[this.CheckedGridItemValue] != null)
            {
                string listingId = Session[this.CheckedGridItemValue].ToString();
                mc.UpdateModuleSetting(this.ModuleId, "SETTING_SINGLE_VIEW", listingId);
            }
            else
                mc.DeleteModuleSetting(this.ModuleId, "SETTING_SINGLE_VIEW");

            mc.UpdateModuleSetting(this.ModuleId, "SETTING_SINGLE_VIEW_SHOW_COMMENTS", chbShowComments.Checked.ToString());
            mc.UpdateModuleSetting(this.ModuleId, "SETTING_SINGLE_VIEW_SHOW_RATINGS", chbShowRatings.Checked.ToString());
            mc.UpdateModuleSetting(this.ModuleId, "SETTING_SINGLE_VIEW_CONTENT_SHOW_AS_ONE_PAGE", cbhShowAllAsOnePage.Checked.ToString());
        }

        private void LoadSettings()
        {
            //Load single article to show
            string listingId = "";
            // For a saved article, the categories it belongs to are checked in the tree so that
            // bindData lists the article again. Convert.ToInt32 throws if the stored value is not
            // an integer.
            if (Settings["SETTING_SINGLE_VIEW"] != null)
            {
                listingId = Settings["SETTING_SINGLE_VIEW"].ToString();
                // LoadSettings runs only from Page_Load, just after the session pick is removed,
                // so on that path the saved id always seeds the session.
                if (Session[this.CheckedGridItemValue] == null)
                    Session[this.CheckedGridItemValue] = listingId;
                DataProvider dp = DataProvider.Instance();
                SqlDataReader dr = dp.ZalneLix_CB_ArticlesClassifications_ByArticle(Convert.ToInt32(listingId));
                var dsCategories = Globals.ConvertDataReaderToDataSet(dr);
                ArrayList alCheckedValues = new ArrayList();
                ArrayList alReturnCheckedValues = new ArrayList();
                foreach (DataRow dr2 in dsCategories.Tables[0].Rows)
                {
                    // The ClassificationID column is located by name and read from ItemArray,
                    // giving the node value to check.
                    var colIndex = dsCategories.Tables[0].Columns.IndexOf("ClassificationID");
                    var catID = dr2.ItemArray[colIndex].ToString();
                    // The two lists collected by CheckNode are stored in session under
                    // LastCheckedCategoriesValues and CheckedCategoriesValues.
                    TreeViewUtils.
                        CheckNode(ref alCheckedValues, tvCategories.Nodes, catID, true, true, true, false, ref alReturnCheckedValues);
                }
                
                Session[this.LastCheckedCategoriesValues] = alReturnCheckedValues;
                
                Session[this.CheckedCategoriesValues] = alCheckedValues;
            }

            // When a setting is absent, the defaults are title shown and date, views and authors
            // hidden. The comments, ratings and one-page boxes keep their markup state.
            chbShowTile.Checked = true;
            if (Settings["SETTING_SINGLE_VIEW_SHOW_TITLE"] != null)
                chbShowTile.Checked = Boolean.Parse(Settings["SETTING_SINGLE_VIEW_SHOW_TITLE"].ToString());

            chbShowDate.Checked = false;
            if (Settings["SETTING_SINGLE_VIEW_SHOW_DATE"] != null)
                chbShowDate.Checked = Boolean.Parse(Settings["SETTING_SINGLE_VIEW_SHOW_DATE"].ToString());

            chbShowViews.Checked = false;
            if (Settings["SETTING_SINGLE_VIEW_SHOW_VIEWS"] != null)
                chbShowViews.Checked = Boolean.Parse(Settings["SETTING_SINGLE_VIEW_SHOW_VIEWS"].ToString());

            chbAuthorsOnOff.Checked = false;
            if (Settings["SETTING_SINGLE_VIEW_SHOW_AUTHORS"] != null)
                chbAuthorsOnOff.Checked = Boolean.Parse(Settings["SETTING_SINGLE_VIEW_SHOW_AUTHORS"].ToString());

            if (Settings["SETTING_SINGLE_VIEW_SHOW_COMMENTS"] != null)
                chbShowComments.Checked = Boolean.Parse(Settings["SETTING_SINGLE_VIEW_SHOW_COMMENTS"].ToString());

            if (Settings["SETTING_SINGLE_VIEW_SHOW_RATINGS"] != null)
                chbShowRatings.Checked = Boolean.Parse(Settings["SETTING_SINGLE_VIEW_SHOW_RATINGS"].ToString());

            if (Settings["SETTING_SINGLE_VIEW_CONTENT_SHOW_AS_ONE_PAGE"] != null)
                cbhShowAllAsOnePage.Checked = Boolean.Parse(Settings["SETTING_SINGLE_VIEW_CONTENT_SHOW_AS_ONE_PAGE"].ToString());
        }

        #endregion

        #region "Commands"

        /// <summary>
        /// The redirect ends the response, so nothing runs after it; when validation fails the user
        /// stays on the form with nothing saved.
        /// </summary>
        private void cmdUpdate_Click(System.Object sender, System.EventArgs e)
        {
            if (Page.IsValid)
            {
                this.UpdateSettings();

                Response.Redirect(Globals.NavigateURL(), true);
            }
        }

        private void cmdCancel_Click(System.Object sender, System.EventArgs e)
        {
            //Return to the previous screen
            Response.Redirect(Globals.NavigateURL(), true);
        }

        /// <summary>
        /// Decodes HTML entities in a stored title, for example "&amp;amp;" becomes "&amp;".
        /// </summary>
        protected string ReturnArticleTitle(string pTitle)
        {
            return (Server.HtmlDecode(pTitle));
        }

        #endregion

        #region "Paging"

        /// <summary>
        /// Checked node values are joined into a list, for example "3,7"; with none checked "-1" is
        /// sent. The full result is sorted through DefaultView, and one page of ten rows is copied
        /// into a new table. For example, with _PageIndex 2 rows 20 to 29 are copied, or only 20 to
        /// 24 if there are 25 rows.
        /// </summary>
        private void bindData()
        {
            int intTotalRow = 0;

            System.Collections.ArrayList arrList = new System.Collections.ArrayList();
            foreach (TreeViewNode n in tvCategories.CheckedNodes)
            {
                arrList.Add(n.Value);
            }
            string[] cat = (string[])arrList.ToArray(Type.GetType("System.String"));
            string strCatIds = string.Join(",", cat);

            if (strCatIds.Equals(string.Empty))
                strCatIds = "-1";

            DataProvider dp = DataProvider.Instance();
            SqlDataReader dr = dp.ZalneLix_CB_ArticlesListByCategory(strCatIds, false, this.PortalId, this.UserId);
            DataTable dt = Globals.ConvertDataReaderToDataTable(dr);

            if (this.ViewState["SortExpression"] != null)
            {
                // The sort string looks like "Title DESC". DefaultView.Table is the same table, so
                // the sorted order takes effect only through dt.DefaultView[i] in the copy loop
                // below.
                dt.DefaultView.Sort = this.ViewState["SortExpression"] + " " + this.ViewState["SortOrder"];
                dt = dt.DefaultView.Table;
            }

            DataSet dsNew = new DataSet();
            intTotalRow = dt.Rows.Count;

            int PageRow = 10;
            int k = _PageIndex * PageRow;
            int kRow = k + PageRow;
            for (int i = k; i < kRow && i < dt.Rows.Count; i++)
            {
                // Columns are created on the first copied row. If the start index is past the last
                // row, no table is added and the grid is not rebound below.
                if (i == k)
                {
                    dsNew.Tables.Add();
                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        dsNew.Tables[0].Columns.Add(dt.Columns[j].ColumnName);
                    }
                }

                DataRow row = dsNew.Tables[0].NewRow();

                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    // Values are copied as strings, so every column in the page table is
                    // string-typed.
                    row[dt.Columns[j].ColumnName] = dt.DefaultView[i][j].ToString();
                }

                dsNew.Tables[0].Rows.Add(row);
            }

            if (dsNew.Tables.Count > 0)
                dsNew.Tables[0].AcceptChanges();

            _ctlPaging.PageSize = PageRow;
            _ctlPaging.TotalRecord = intTotalRow; ;
            _ctlPaging.CurrentPage = _PageIndex + 1;
            _ctlPaging.DataLoad();

            _ctlPagingBottom.PageSize = PageRow;
            _ctlPagingBottom.TotalRecord = intTotalRow;
            _ctlPagingBottom.CurrentPage = _PageIndex + 1;
            _ctlPagingBottom.DataLoad();

            // Both pagers stay visible when there is more than one page. With one page or fewer,
            // they show only if there are rows, and the not-found label shows only when there are
            // none. The label is left untouched when there are several pages.
            int totalPages = _ctlPaging.TotalPages;

            _ctlPaging.Visible = true;
            _ctlPagingBottom.Visible = true;

            if (totalPages <= 1)
            {
                _ctlPaging.Visible = intTotalRow > 0;
                _ctlPagingBottom.Visible = intTotalRow > 0;
                _lblItemsNotFound.Visible = (intTotalRow == 0);
            }

            if (this.ViewState["SortExpression"] != null)
            {
                dt.DefaultView.Sort = this.ViewState["SortExpression"] + " " + this.ViewState["SortOrder"];
                dt = dt.DefaultView.Table;
            }

            if (dsNew.Tables.Count > 0)
            {
                _gdvListings.DataSource = dsNew.Tables[0].DefaultView;
                _gdvListings.DataBind();
            }

            // The grid is hidden when the query returns no rows.
            _gdvListings.Visible = intTotalRow > 0;
        }

        /// <summary>
        /// CommandArgument is the one-based page number; "3" gives _PageIndex 2.
        /// </summary>
        public void PagingClick(object sender, CommandEventArgs e)
        {
            string strPageIndex = e.CommandArgument.ToString();
            _PageIndex = Convert.ToInt32(strPageIndex) - 1;
            bindData();
        }

        /// <summary>
        /// Choosing a column from the dropdown always restarts at ascending order; a sender that is
        /// not a DropDownList only rebinds.
        /// </summary>
        public void SortBySelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (sender is DropDownList)
            {
                this.ViewState["SortExpression"] = (sender as DropDownList).SelectedValue;
                this.ViewState["SortOrder"] = "ASC";
            }

            bindData();
        }

        /// <summary>
        /// Keeps at most one picked article in session. With "12" stored, clicking row 12 clears
        /// the pick and clicking row 15 stores "15". A row with an empty id also clears the pick.
        /// </summary>
        protected void chkFeatured_CheckedChanged(object sender, System.EventArgs e)
        {
            CheckBox chb = (CheckBox)sender;
            GridViewRow row = (GridViewRow)chb.NamingContainer;

            if (chb != null)
            {
                Label lblID = (Label)row.FindControl("lblArticleID");
                string val = "";

                if (Session[this.CheckedGridItemValue] != null)
                    val = (string)Session[this.CheckedGridItemValue];

                if (val.Equals(lblID.Text) | string.IsNullOrEmpty(lblID.Text))
                {
                    Session.Remove(this.CheckedGridItemValue);
                    return;
                }

                Session[this.CheckedGridItemValue] = lblID.Text;
            }   
        }

        /// <summary>
        /// Compares against the saved module setting, not the session pick, so a grid checkbox
        /// bound through this method reflects the last saved choice.
        /// </summary>
        protected bool Returnchecked(object listId)
        {
            bool _return = false;
            if (Settings["SETTING_SINGLE_VIEW"] != null)
                _return = Settings["SETTING_SINGLE_VIEW"].ToString() == listId.ToString() ? true : false;

            return _return;
        }

        #endregion
    }
}
