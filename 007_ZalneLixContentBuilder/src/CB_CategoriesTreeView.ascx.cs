/*
 * Shows the classification hierarchy as a checkbox tree and keeps the user's checked and selected
 * categories in session state, where other controls on the page can read them. On the first
 * request Page_Load builds the tree from every classification row, re-applies the checks saved in
 * session and expands all nodes. On every request it wires the client-side check handler to the
 * callback control. When a checkbox changes, the callback updates the checked list in session
 * through TreeViewUtils.CheckNode, stores the changes from that one callback under a second key,
 * and renders the placeholder holding the tree back as the callback output.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using DotNetNuke;
using ZalneLix.CB.ComponentArt.Web.UI;
using System.Collections;

namespace ZalneLix.ContentBuilder {


    public class CB_CategoriesTreeView : DotNetNuke.Entities.Modules.PortalModuleBase {		
        protected System.Web.UI.WebControls.Label lblTitle;
        protected System.Web.UI.WebControls.PlaceHolder PlaceHolder1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divTree;
        protected ZalneLix.CB.ComponentArt.Web.UI.TreeView tvCategories;
        protected ZalneLix.CB.ComponentArt.Web.UI.CallBack tvCategoriesCallback;

        #region  " Web Form Designer Generated Code "

        #region  Private vars
        protected int _articleId = -1;


        protected int _rootId = -1;
        protected bool _showCheckboxes = true;
        protected string _title = "";
        protected string _width = "";
        protected string _height = "";
        protected bool _showDetails = true;
        /// <summary>
        /// Session keys: the checked list is read on a fresh load and written by the callback, the
        /// last-changed list is only written here, and the selected node id is read while the tree
        /// is built.
        /// </summary>
        private string LastCheckedCategoriesValues = "LastCheckedCategoriesValues";
        private string CheckedCategoriesValues = "CheckedCategoriesValues";
        private string SelectedCategoriesNode = "SelectedCategoriesNode";

        #endregion

        #region  " Properties "

        public int ArticleId {
            get {
                return _articleId;
            }
            set {
                _articleId =  value;
            }
        }

               
        /// <summary>
        /// Kept in ViewState so the value survives postbacks; the getter reloads the field from
        /// ViewState on every read, so it must be set before it is read, because a missing entry
        /// cannot be unboxed to int.
        /// </summary>
        public int RootId {			
            get {
				this._rootId = (int)ViewState["RootID"];                
                return this._rootId;
            }
            set {                
				this._rootId = value;
                ViewState["RootID"] = this._rootId;
            }
        }

        protected bool _propagateSelection = false;
        /// <summary>
        /// Passed to TreeViewUtils.CheckNode as its propagation flag; it is not persisted, so it
        /// must be set on every request before the callback handler runs.
        /// </summary>
        public bool PropagateSelection {
            get {
                return _propagateSelection;
            }
            set {
                _propagateSelection = value;
            }
        }

        public bool ShowCheckboxes {
            get {
                return _showCheckboxes;
            }
            set {
                _showCheckboxes = value;
            }
        }
        public bool ShowDetails {
            get {
                return _showDetails;
            }
            set {
                _showDetails = value;
            }

        }

        /// <summary>
        /// Setting the title rebinds lblTitle at once, so the label control must already exist when
        /// this property is assigned.
        /// </summary>
        public string Title {
            get {
                return _title;
            }
            set {
                _title = value;
                lblTitle.DataBind();
            }
        }

        public string Width {
            get {
                return _width;
            }
            set {
                _width = value;
            }

        }

        public string Height {
            get {
                return _height;
            }
            set {
                _height = value;
            }

        }
        #endregion

private void Page_Load(object sender, System.EventArgs e)  
        {

            if (! IsPostBack)  
            {              
                // Builds the non-author tree with checkboxes, only on the first request; on
                // postbacks the tree is not rebuilt.
                buildCATreeView(tvCategories,false,true);  
                // check the none authors nodes
                if (Session[CheckedCategoriesValues] != null)                   
                {
                    ArrayList arChecked = (ArrayList)Session[CheckedCategoriesValues];
                    TreeViewNodeCollection nodes = tvCategories.Nodes;
                    // Re-applies checks saved in session by earlier callbacks, so the user's
                    // choices survive a fresh load of the page.
                    TreeViewUtils.SetCheckedNodes(arChecked, ref nodes);
                }
                tvCategories.ExpandAll();
            }
            // Runs on every request. The handler name is the callback's ClientID plus a fixed
            // suffix, so the client script must define a function with that name; for example, a
            // ClientID of "cb1" gives "cb1CategoriesTreeNodeSelect".
            tvCategories.ClientSideOnNodeCheckChanged = tvCategoriesCallback.ClientID + "CategoriesTreeNodeSelect";
        }


        
        /// <summary>
        /// InitializeComponent hooks the Callback and Load handlers before base.OnInit, so both are
        /// in place when the base class raises its events; the AppKey is then set on both
        /// components.
        /// </summary>
        override protected void OnInit(EventArgs e)  
        {
            //
            //CODEGEN: This method call is required by the Web Form Designer
            //Do not modify it using the code editor.
            //
            InitializeComponent();
            base.OnInit(e);
            tvCategories.AppKey = Consts.C_APP_KEY;   
            tvCategoriesCallback.AppKey = Consts.C_APP_KEY;
        }

      

        //This call is required by the Web Form Designer.
        [System.Diagnostics.DebuggerStepThrough()]
private void InitializeComponent() {
            this.tvCategoriesCallback.Callback += new ZalneLix.CB.ComponentArt.Web.UI.CallBack.CallbackEventHandler(tvCategoriesCallback_Callback);
            this.Load += new System.EventHandler(Page_Load);
            }
#endregion

        /// <summary>
        /// Loads every classification, turns the flat rows into a parent/child DataRelation from
        /// ClassificationID to ParentID, and adds each root row as a top-level node together with
        /// its whole subtree.
        /// </summary>
        private void buildCATreeView(ZalneLix.CB.ComponentArt.Web.UI.TreeView tv, bool IsAuthorsTree, bool ShowCheckBox)
        {
            tv.Nodes.Clear();
            DataProvider dp = DataProvider.Instance();
            System.Data.SqlClient.SqlDataReader dr = dp.ClassificationsSelectAll();
            DataSet dsTrs = DotNetNuke.Common.Globals.ConvertDataReaderToDataSet(dr);
            if (dsTrs.Tables[0].Rows.Count == 0)
            {
                // With no rows the tree stays empty, and the line-image path and the selection
                // restore below are skipped.
                return;
            }
            foreach(DataRow r in dsTrs.Tables[0].Rows)
            {
                // A ParentID of 0 marks a root. Replacing it with DBNull lets IsNull find roots
                // below, and keeps Relations.Add from rejecting rows whose parent id 0 has no
                // matching ClassificationID under the default foreign-key constraint.
                if (r["ParentID"].ToString() == "0")
                {
                    r["ParentID"] = DBNull.Value;
                }
            }
            dsTrs.Tables[0].AcceptChanges();
            // The relation name "NodeRelation" is what PopulateSubTree passes to GetChildRows.
            dsTrs.Relations.Add("NodeRelation",dsTrs.Tables[0].Columns["ClassificationID"],dsTrs.Tables[0].Columns["ParentID"]);
            tv.AutoScroll = false;
            foreach (DataRow r in dsTrs.Tables[0].Rows )
            {
                // Only roots start a branch; every other row is reached through recursion from its
                // root, so a row whose parent chain never reaches a root gets no node.
                if ( r.IsNull("ParentID")) 
                {
                    System.Diagnostics.Debug.WriteLine("Add Node:" + r["ClassificationID"].ToString() + " - " + r["Name"].ToString() );
                    TreeViewNode n = this.CreateNode(TreeViewUtils.BuildNodeName(r,IsAuthorsTree),r["ClassificationID"].ToString(),"", false, ShowCheckBox);
                    tv.Nodes.Add(n);
                    PopulateSubTree(r , n, IsAuthorsTree, ShowCheckBox);
                }
            }

            // The ControlPath prefix is added only when it is missing, so building the tree again
            // with the same control does not prefix it twice.
            if (tv.LineImagesFolderUrl.IndexOf(this.ControlPath) == -1)
            {
                tv.LineImagesFolderUrl = this.ControlPath + tv.LineImagesFolderUrl;
            }
            
            // Check for changes in the CategoriesTreeView
            if (Session[SelectedCategoriesNode] != null)
            {
                // The stored value is looked up as a node id. When a node matches, it becomes the
                // selected node and its branch is expanded; an empty string or an unknown id
                // leaves nothing selected.
                string sSelectedNode = Session[SelectedCategoriesNode].ToString();
                if (sSelectedNode != "")
                {
                    TreeViewNode node = null;
                    node = tv.FindNodeById(sSelectedNode);
                    if (node != null)
                    {
                        tv.SelectedNode = node;
                        tv.SelectedNode.ExpandAll();
                    }
                }
            }
        }


        /// <summary>
        /// Depth-first recursion: each child row of dbRow becomes a child node in row order, and
        /// its own children are added before the next sibling, so the call depth equals the depth
        /// of the hierarchy.
        /// </summary>
        private void PopulateSubTree(DataRow dbRow, TreeViewNode node, bool IsAuthorsTree, bool ShowCheckBox)
        {
            foreach( DataRow r in dbRow.GetChildRows("NodeRelation"))
            {
                TreeViewNode n = new TreeViewNode();
                n = this.CreateNode(TreeViewUtils.BuildNodeName(r, IsAuthorsTree), r["ClassificationID"].ToString() ,"", false, ShowCheckBox);
                node.Nodes.Add(n);
                PopulateSubTree( r , n, IsAuthorsTree, ShowCheckBox);
            }
        }

        
        /// <summary>
        /// Value carries the ClassificationID as a string; both callers pass an empty image URL and
        /// expanded false.
        /// </summary>
        private TreeViewNode CreateNode(string text, string value, string imageurl , bool expanded, bool ShowCheckBox)
        {
            TreeViewNode n = new TreeViewNode();
            n.Text = text;
            n.ImageUrl = imageurl;
            n.Expanded = expanded;
            n.Value = value;
            n.ShowCheckBox = ShowCheckBox;
            return n;
        }

        private DataSet BuildGridData()
        {
            return null;
        }

        #region " =============== Callbacks ============= "

        /// <summary>
        /// e.Parameter comes from the client check handler. The checked list is taken from session,
        /// or started empty, and CheckNode updates it in place through ref while filling
        /// arLastChecked. arLastChecked is new on each callback, so it holds only this callback's
        /// changes.
        /// </summary>
        private void tvCategoriesCallback_Callback(object sender, ZalneLix.CB.ComponentArt.Web.UI.CallBackEventArgs e)
        {
            System.Collections.ArrayList arChecked = null ;
            System.Collections.ArrayList arLastChecked = new System.Collections.ArrayList() ;

            if (Session[CheckedCategoriesValues] != null)
            {
                arChecked = (ArrayList)Session[CheckedCategoriesValues];
            }
            else
            {
                arChecked = new ArrayList();
            }

            TreeViewUtils.CheckNode(ref arChecked, tvCategories.Nodes, e.Parameter, PropagateSelection, true, true, false, ref arLastChecked);
           
            // Now the list is complete and changed!
            // cache it for the other controls to come
            Session[CheckedCategoriesValues] = arChecked;
            Session[LastCheckedCategoriesValues] = arLastChecked;

            tvCategories.ExpandAll();
            // The placeholder's HTML is written to e.Output, which is what the callback returns to
            // the browser.
            PlaceHolder1.RenderControl(e.Output);

        }




        #endregion
	
    }
}
