/*
 * Admin control that links full-view modules to content classifications. On every request,
 * Page_Load rebuilds a tree from all classification rows, using a self-referencing DataRelation to
 * nest children under parents. A tree callback stores the chosen node's id in the session as "n"
 * plus the classification id, rebuilds the tree and grid, and renders PlaceHolder1 as the callback
 * output. The grid's callback, paging and sort handlers read that id back from the session,
 * because ClassificationID is reset to -1 on each request.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Services.Exceptions;
using ZalneLix.CB.ComponentArt.Web.UI;

namespace ZalneLix.ContentBuilder.UserControls {
    public class CB_AdminFullViews : PortalModuleBase {

        /// <summary>
        /// Starts at -1 on every request. It is set only by the tree callback or restored from the
        /// session, and the grid is filled only when it is not -1.
        /// </summary>
        int ClassificationID = -1;
        /// <summary>
        /// The session key under which the selected tree node's ID is kept, such as "n12" for
        /// classification 12.
        /// </summary>
        string SelectedCategoriesNode = "SelectedCategoriesNodeFullView";

        protected ZalneLix.CB.ComponentArt.Web.UI.CallBack tvCategoriesCallback;
        protected ZalneLix.CB.ComponentArt.Web.UI.TreeView tvCategories;
        protected ZalneLix.CB.ComponentArt.Web.UI.Grid grdArticleList;
        protected ZalneLix.CB.ComponentArt.Web.UI.CallBack grdArticleListCallback;
        protected System.Web.UI.WebControls.Panel pnlOptions;
        protected System.Web.UI.WebControls.PlaceHolder PlaceHolder1;


        private void Page_Load(object sender, System.EventArgs e) {
            pnlOptions.Visible = true;
            // The tree is rebuilt on every request, so its nodes and the restored selection never
            // depend on view state.
            buildCATreeView(tvCategories, false,false);

            // The grid is bound here only when no tree callback is being answered, since that
            // callback binds the grid itself.
            if (!tvCategoriesCallback.IsCallback) {
                if (ClassificationID != -1) {
                    this.BuildGridData();
                    grdArticleList.DataBind();
                }
            }
        }

        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e) {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
            // Each of the four ComponentArt controls gets the same AppKey after base
            // initialization.
            tvCategories.AppKey = Consts.C_APP_KEY;
            tvCategoriesCallback.AppKey = Consts.C_APP_KEY;
            grdArticleList.AppKey = Consts.C_APP_KEY;
            grdArticleListCallback.AppKey = Consts.C_APP_KEY;
        }

        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.tvCategoriesCallback.Callback += new ZalneLix.CB.ComponentArt.Web.UI.CallBack.CallbackEventHandler(this.tvCategoriesCallback_Callback);
            this.grdArticleListCallback.Callback += new ZalneLix.CB.ComponentArt.Web.UI.CallBack.CallbackEventHandler(grdArticleListCallback_Callback);
            this.grdArticleList.SelectCommand += new ZalneLix.CB.ComponentArt.Web.UI.Grid.GridItemEventHandler(this.grdArticleList_SelectCommand);
            this.grdArticleList.NeedRebind += new ZalneLix.CB.ComponentArt.Web.UI.Grid.NeedRebindEventHandler(this.grdArticleList_NeedRebind);
            this.grdArticleList.NeedDataSource += new ZalneLix.CB.ComponentArt.Web.UI.Grid.NeedDataSourceEventHandler(this.grdArticleList_NeedDataSource);
            this.grdArticleList.PageIndexChanged += new ZalneLix.CB.ComponentArt.Web.UI.Grid.PageIndexChangedEventHandler(this.grdArticleList_PageIndexChanged);
            this.grdArticleList.SortCommand += new ZalneLix.CB.ComponentArt.Web.UI.Grid.SortCommandEventHandler(this.grdArticleList_SortCommand);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Builds the categories treeview from the database.
        /// </summary>
        private void buildCATreeView(ZalneLix.CB.ComponentArt.Web.UI.TreeView tv, bool IsAuthorsTree, bool ShowCheckBox) {
            // Nodes are cleared first, so calling this again on a callback does not duplicate the
            // tree; an empty result set leaves the tree empty.
            tv.Nodes.Clear();

            DataProvider dataProvider = DataProvider.Instance();
            System.Data.SqlClient.SqlDataReader dr = dataProvider.ClassificationsSelectAll();
            System.Data.DataSet ds = DotNetNuke.Common.Globals.ConvertDataReaderToDataSet(dr);

            if (ds.Tables[0].Rows.Count == 0) {
                return;
            }

            foreach (System.Data.DataRow dbRow in ds.Tables[0].Rows) {
                // A parent of 0 becomes DBNull. The DataRelation added below enforces a foreign
                // key by default, and a 0 with no matching ClassificationID would make that
                // constraint fail, while nulls are allowed and mark the roots.
                if (dbRow["ParentID"].ToString() == "0") {
                    dbRow["ParentID"] = System.DBNull.Value;
                }
            }
            ds.Tables[0].AcceptChanges();
            ds.Relations.Add("NodeRelation", ds.Tables[0].Columns["ClassificationID"], ds.Tables[0].Columns["ParentID"]);


            tv.AutoScroll = false;
            ZalneLix.CB.ComponentArt.Web.UI.TreeViewNode node;
            foreach (System.Data.DataRow dbRow in ds.Tables[0].Rows) {
                // Only rows with no parent start a branch; every other row is reached through
                // PopulateSubTree's recursion.
                if (dbRow.IsNull("ParentID")) {
                    node = this.CreateNode(TreeViewUtils.BuildNodeName(dbRow, IsAuthorsTree), dbRow["ClassificationID"].ToString(), "", false, ShowCheckBox);
                    tv.Nodes.Add(node);
                    this.PopulateSubTree(dbRow, node, IsAuthorsTree, ShowCheckBox);
                }
            }

            // The control path, minus "UserControls/", is prefixed only when it is not already
            // present, so repeated builds do not keep lengthening the URL.
            if (tv.LineImagesFolderUrl.IndexOf(this.ControlPath.Replace("UserControls/", "")) == -1) {
                tv.LineImagesFolderUrl = this.ControlPath.Replace("UserControls/", "") + tv.LineImagesFolderUrl;
            }
            string selectedNode = "";
            if (this.Session[SelectedCategoriesNode] != null) {
                selectedNode = this.Session[SelectedCategoriesNode].ToString();
            }

            if (selectedNode != "") {
                ZalneLix.CB.ComponentArt.Web.UI.TreeViewNode newNode = null;
                // The session holds IDs in CreateNode's "n" plus value form, so the selected node
                // can be found by ID and expanded again after each rebuild.
                newNode = tv.FindNodeById(selectedNode);
                if (newNode != null) {
                    tv.SelectedNode = newNode;
                    tv.SelectedNode.ExpandAll();
                }
            }
        }

        /// <summary>
        /// Recursively called on itself to add subnodes to the parent.
        /// </summary>
        /// <param name="dbRow">The row from the DataTable Table[0]</param>
        /// <param name="node">the header node</param> 
        private void PopulateSubTree(System.Data.DataRow dbRow, ZalneLix.CB.ComponentArt.Web.UI.TreeViewNode node, bool IsAuthorsTree, bool ShowCheckBox) {
            ZalneLix.CB.ComponentArt.Web.UI.TreeViewNode tnode;
            // Each child row found through NodeRelation becomes a node, and the method then
            // recurses into it. Depth follows the data, and each call descends one level.
            foreach (System.Data.DataRow childRow in dbRow.GetChildRows("NodeRelation")) {
                tnode = new ZalneLix.CB.ComponentArt.Web.UI.TreeViewNode();
                tnode = this.CreateNode(TreeViewUtils.BuildNodeName(childRow, IsAuthorsTree), childRow["ClassificationID"].ToString(), "", false, ShowCheckBox);
                node.Nodes.Add(tnode);
                this.PopulateSubTree(childRow, tnode, IsAuthorsTree, ShowCheckBox);
            }
        }

        /// <summary>
        /// Creates a TreeView Node.
        /// </summary>
        /// <param name="Text">Text of the node</param>
        /// <param name="Value">value for this category</param>
        /// <param name="ImageUrl">optional ImageUrl</param>
        /// <param name="Expanded">A boolean if the node is to be expanded initially</param>
        /// <returns></returns>
        private ZalneLix.CB.ComponentArt.Web.UI.TreeViewNode CreateNode(string text, string value, string imageurl, bool expanded, bool ShowCheckBox) {
            ZalneLix.CB.ComponentArt.Web.UI.TreeViewNode node = new ZalneLix.CB.ComponentArt.Web.UI.TreeViewNode();
            node.Text = text;
            node.ImageUrl = imageurl;
            node.Expanded = expanded;
            node.Value = value;
            // The ID prefixes "n" to the classification id, giving "n12" for value 12. The tree
            // callback stores the same form in the session.
            node.ID = "n" + node.Value;
            node.ShowCheckBox = ShowCheckBox;
            return node;
        }
        #endregion

        #region Grid code
        /// <summary>
        /// Supplies data only when a classification is set; otherwise the grid's data source is
        /// left unchanged.
        /// </summary>
        private void grdArticleList_NeedDataSource(object sender, System.EventArgs e) {
            if (ClassificationID != -1) {
                grdArticleList.DataSource = BuildGridData();
            }
        }

        private void grdArticleList_NeedRebind(object sender, System.EventArgs e) {
            if (ClassificationID != -1) {
                grdArticleList.DataBind();
            }
        }

        private void grdArticleList_PageIndexChanged(object sender, ZalneLix.CB.ComponentArt.Web.UI.GridPageIndexChangedEventArgs e) {
            if (this.Session[SelectedCategoriesNode] != null) {
                // Removing every "n" turns "n12" back into 12. The paging and sort handlers and
                // the grid callback all restore the id this way before acting.
                ClassificationID = Convert.ToInt32(this.Session[SelectedCategoriesNode].ToString().Replace("n", ""));
            }
            if (ClassificationID != -1) {
                grdArticleList.CurrentPageIndex = e.NewIndex;
            }
        }

        private void grdArticleList_SelectCommand(object sender, ZalneLix.CB.ComponentArt.Web.UI.GridItemEventArgs e) {
        }

        private void grdArticleList_SortCommand(object sender, ZalneLix.CB.ComponentArt.Web.UI.GridSortCommandEventArgs e) {
            if (this.Session[SelectedCategoriesNode] != null) {
                ClassificationID = Convert.ToInt32(this.Session[SelectedCategoriesNode].ToString().Replace("n", ""));
            }
            // The sort expression is applied whether or not a classification was restored.
            grdArticleList.Sort = e.SortExpression;
        }

        #endregion

        #region Public methods
        /// <summary>
        /// Fills the Data Grid
        /// </summary>
        private System.Data.DataSet BuildGridData() {
            DataProvider dataProvider = DataProvider.Instance();
            // The grid lists the full-view modules, each marked linked or not to the selected classification.
            var dr = ((System.Data.SqlClient.SqlDataReader)dataProvider.ZalneLix_CB_Admin_FullView_GetByClassifications(ClassificationID));
            System.Data.DataSet ds = DotNetNuke.Common.Globals.ConvertDataReaderToDataSet(dr);

            // The data set is assigned here as well as returned, so callers that ignore the return
            // value can call DataBind directly.
            this.grdArticleList.DataSource = ds;
            return ds;
        }
        #endregion

        #region Callbacks Events

        private void tvCategoriesCallback_Callback(object sender, ZalneLix.CB.ComponentArt.Web.UI.CallBackEventArgs e) {
            // The callback parameter is the bare classification id, converted to an int;
            // non-numeric text throws FormatException.
            ClassificationID = Convert.ToInt32(e.Parameter);
            // Stored with the "n" prefix, so the rebuild on the next line and later requests can
            // find the node by ID.
            Session[SelectedCategoriesNode] = "n" + e.Parameter;
            buildCATreeView(tvCategories, false,false);
            tvCategories.ExpandAll();
            BuildGridData();
            grdArticleList.DataBind();
            // Only PlaceHolder1's markup is written to the callback output, so the client receives
            // the rebuilt tree and grid it contains.
            PlaceHolder1.RenderControl(e.Output);
        }

        private void grdArticleListCallback_Callback(object sender, ZalneLix.CB.ComponentArt.Web.UI.CallBackEventArgs e) {
            try {
                if (this.Session[SelectedCategoriesNode] != null) {
                    ClassificationID = Convert.ToInt32(this.Session[SelectedCategoriesNode].ToString().Replace("n", ""));
                }
                // The parameter carries the module id, which is passed together with the restored
                // classification id to the add-or-delete procedure.
                int ModuleID = Convert.ToInt32(e.Parameter);
                if (ClassificationID != -1) {
                    DataProvider dataProvider = DataProvider.Instance();
                    dataProvider.ZalneLix_CB_Admin_FullView_AddDelete_Module(ClassificationID, ModuleID);
                }
                // The grid is rebuilt after the change so the callback response shows the updated
                // links.
                this.BuildGridData();
                grdArticleList.DataBind();
            } catch (Exception exc) {
                // Exceptions are logged and not rethrown, so a failure before the rebuild returns
                // the callback without a rebound grid.
                Exceptions.LogException(exc);
            }
        }
        #endregion

    }
}
