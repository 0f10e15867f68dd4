/*
 * Edits an article's categories or authors through one of two ComponentArt trees, chosen by
 * IsAuthorTreeView. The checked values are ArrayLists of node value strings kept in Session under
 * two fixed keys, so they survive postbacks and callbacks. The build methods fill a tree from the
 * data provider, seed the session list on first load from the article's stored links, and then
 * apply that list to the nodes. authorsCallback_Callback toggles one author id in the list. The
 * page reads the result through CheckedCategories and CheckedAuthors.
 */
using System;
using System.Collections.Generic;

using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using ZalneLix.CB.ComponentArt.Web.UI;
namespace ZalneLix.ContentBuilder.UserControls
{
    using global::System.Data.SqlClient;

    using DotNetNuke.Common.Utilities;
    using DotNetNuke.Entities.Modules;

    public class CB_ArticleTreeViewEdit : PortalModuleBase
    {
        /// <summary>
        /// Renders the container's "Text" attribute as a LiteralControl, which outputs the text
        /// without HTML encoding.
        /// </summary>
        private class RenderHtmlServerTemplate : ITemplate
        {
            public void InstantiateIn(System.Web.UI.Control container)
            {
                NavigationTemplateContainer o_container = (NavigationTemplateContainer)container;

                container.Controls.Add(new LiteralControl(o_container.Attributes["Text"]));
            }
        }
        protected DotNetNuke.UI.UserControls.LabelControl pl_Tv;

        protected ZalneLix.CB.ComponentArt.Web.UI.TreeView _tvAuth;

        protected ZalneLix.CB.ComponentArt.Web.UI.TreeView _tvNew;

        /// <summary>
        /// The default of -1 is passed unchanged to the data provider and the web service
        /// parameter.
        /// </summary>
        int mItemID = -1;

        private bool mIsAuthorTreeView = false;

        /// <summary>
        /// These are fixed key strings, so every instance of this control in one user session
        /// shares the same two lists.
        /// </summary>
        string CheckedCategoriesValues = "CheckedCategoriesValues";
        string CheckedAuthorsValues = "CheckedAuthorsValues";

        private string _mName;

        private void Page_Load(object sender, EventArgs e)
        {
            // Wraps the item id in brackets, so article 42 sends "[42]" to each tree's web
            // service.
            _tvNew.WebServiceCustomParameter = "[" + ItemID + "]";
            _tvAuth.WebServiceCustomParameter = "[" + ItemID + "]";

            // AJAX Support
            if (DotNetNuke.Framework.AJAX.IsInstalled() == true)
            {
                // Adds the roles service reference only when a ScriptManager is found on the page
                // after registration.
                DotNetNuke.Framework.AJAX.RegisterScriptManager();
                ScriptManager scriptMgmt = ScriptManager.GetCurrent(this.Page);
                ServiceReference srvRef = new ServiceReference("~/DesktopModules/ZalneLix.CB.ArticleBrowser/CB_RolesService.asmx");
                if (scriptMgmt != null)
                    scriptMgmt.Services.Add(srvRef);
            }
            if (Page.IsPostBack) { }
        }
        protected override void OnInit(EventArgs e)
        {
            // Both trees get the application key before InitializeComponent and base.OnInit run.
            _tvAuth.AppKey = Consts.C_APP_KEY;
            _tvNew.AppKey = Consts.C_APP_KEY;
            InitializeComponent();
            base.OnInit(e);
        }
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        public int ItemID
        {
            get
            {
                return mItemID;
            }
            set
            {
                mItemID = value;
            }
        }
        public bool IsAuthorTreeView
        {
            get
            {
                return mIsAuthorTreeView;
            }
            // Shows exactly one of the two trees. The field defaults to false, but the tree
            // visibility follows it only once this setter has been called.
            set
            {
                if (value == true)
                {
                    _tvAuth.Visible = true;
                    _tvNew.Visible = false;
                }
                else
                {
                    _tvAuth.Visible = false;
                    _tvNew.Visible = true;
                }
                mIsAuthorTreeView = value;
            }
        }

        public string ResourceText
        {
            set
            {
                try
                {
                    pl_Tv.Text = value;
                    if (pl_Tv.Text.IndexOf(":") == -1)
                        pl_Tv.Text = pl_Tv.Text + ":";
                }
                catch (Exception ex)
                {
                    pl_Tv.Text = string.Empty;
                }
            }
        }
        public string ResourceHelp
        {
            set
            {
                try
                {
                    pl_Tv.HelpText = value;

                }
                catch (Exception ex)
                {
                    pl_Tv.HelpText = string.Empty;

                }
            }
        }
        public string Name
        {
            get
            {
                return _mName;
            }
            set
            {
                _mName = value;
            }
        }

        /// <summary>
        /// Returns the session ArrayList as an object, or null if no list has been stored yet.
        /// </summary>
        public object CheckedCategories
        {
            get { return Session[CheckedCategoriesValues]; }
        }
        public object CheckedAuthors
        {
            get { return Session[CheckedAuthorsValues]; }
        }
        /// <summary>
        /// Clears the tree and adds one checkable node per author row. A matching user's own author
        /// id, the article's stored authors on first load, and the current session list all decide
        /// which nodes end up checked.
        /// </summary>
        private void buildCATreeViewAuthors(ZalneLix.CB.ComponentArt.Web.UI.TreeView tv)
        {
            tv.Nodes.Clear();

            DataProvider data = DataProvider.Instance();
            SqlDataReader dr = (SqlDataReader)data.ZalneLix_CB_AuthorInfoGetAll();
            DataSet ds = global::DotNetNuke.Common.Globals.ConvertDataReaderToDataSet(dr);
            // When there are no authors at all, it returns before touching the session list or the
            // line images path.
            if (ds.Tables[0].Rows.Count == 0) return;

            SqlDataReader drChecked = (SqlDataReader)data.ZalneLix_CB_ArticlesAuthorsByZalneLix_CB_Articles(mItemID);
            DataTable dtChecked = global::DotNetNuke.Common.Globals.ConvertDataReaderToDataTable(drChecked);
            // The primary key lets SetCheckedNodes find an author with Rows.Find by its AuthorID.
            dtChecked.PrimaryKey = new DataColumn[] { dtChecked.Columns["AuthorID"] };


            ArrayList checkedValues;
            if (Session[CheckedAuthorsValues] == null)
                checkedValues = new ArrayList();
            else
                checkedValues = (ArrayList)Session[CheckedAuthorsValues];

            foreach (DataRow dbRow in ds.Tables[0].Rows)
            {
                TreeViewNode node = createNode(TreeViewUtils.BuildNodeNameAuthor(dbRow),
                           dbRow["AuthorID"].ToString(), "", false, dtChecked, true);
                node.ServerTemplateId = "RenderHtml";
                tv.Nodes.Add(node);
                // A non-superuser whose first and last name match an author row gets that author
                // ticked automatically on first load, and only once.
                if (dbRow["FirstName"].ToString().Equals(UserInfo.FirstName) && dbRow["LastName"].ToString().Equals(UserInfo.LastName) && !UserInfo.IsSuperUser)
                {
                    if (!Page.IsPostBack && checkedValues.IndexOf(dbRow["AuthorID"].ToString()) == -1)
                        checkedValues.Add(dbRow["AuthorID"].ToString());
                    Session[CheckedAuthorsValues] = checkedValues;
                }
            }

            // Prefixes the line images URL with the control's folder minus "UserControls/", and
            // only once. For example, "/DesktopModules/X/UserControls/" and "lines/" give
            // "/DesktopModules/X/lines/", and a rebuild does not add the prefix again.
            if (tv.LineImagesFolderUrl.IndexOf(ControlPath.Replace("UserControls/", "")) == -1)
                tv.LineImagesFolderUrl = ControlPath.Replace("UserControls/", "") + tv.LineImagesFolderUrl;

            // Only the first load adds the article's stored authors to the session list. Later
            // postbacks rely on the session list alone, so the user's changes are not overwritten.
            if (!Page.IsPostBack)
            {
                foreach (DataRow dbRow in dtChecked.Rows)
                {
                    TreeViewNode node = TreeViewUtils.FindTreeViewNode(tv.Nodes, dbRow["AuthorID"].ToString());
                    if (node != null)
                    {
                        if (checkedValues.IndexOf(node.Value) == -1)
                            checkedValues.Add(node.Value);
                    }
                }
                Session[CheckedAuthorsValues] = checkedValues;
            }

            //now mark checked authors
            TreeViewNodeCollection tvNodes = tv.Nodes;
            // Marks nodes from the session list, which by now holds stored, automatic and
            // user-toggled authors.
            TreeViewUtils.SetCheckedNodes(checkedValues, ref tvNodes);



        }
        /// <summary>
        /// Toggles one id. With ["3","7"], parameter "7" leaves ["3"], and parameter "9" gives
        /// ["3","7","9"].
        /// </summary>
        private void authorsCallback_Callback(object sender, CallBackEventArgs e)
        {
            ArrayList checkedValues;
            if (Session[CheckedAuthorsValues] != null)
                checkedValues = (ArrayList)Session[CheckedAuthorsValues];
            else
                checkedValues = new ArrayList();
            if (checkedValues.IndexOf(e.Parameter) != -1)
                checkedValues.Remove(e.Parameter);
            else
                checkedValues.Add(e.Parameter);

            Session[CheckedAuthorsValues] = checkedValues;
        }
        /// <summary>
        /// Clears the tree and rebuilds the category hierarchy, with root categories without
        /// checkboxes and descendants checkable. It then checks nodes from the session list, seeded
        /// on first load from the article's stored categories.
        /// </summary>
        private void buildCATreeView(ZalneLix.CB.ComponentArt.Web.UI.TreeView tv)
        {
            tv.Nodes.Clear();

            DataProvider data = DataProvider.Instance();
            SqlDataReader dr = data.ClassificationsSelectAll(ItemID, -1);
            DataSet allCategories = global::DotNetNuke.Common.Globals.ConvertDataReaderToDataSet(dr);
            if (allCategories.Tables[0].Rows.Count == 0) return;

            SqlDataReader drChecked = data.ArticlesClassificationsGetByArticle(ItemID);
            DataTable dtChecked = global::DotNetNuke.Common.Globals.ConvertDataReaderToDataTable(drChecked);
            dtChecked.PrimaryKey = new DataColumn[] { dtChecked.Columns["ClassificationID"] };

            //set null for all root parents
            foreach (DataRow dbRowCategory in allCategories.Tables[0].Rows)
            {
                // A ParentID of "0" marks a root. Turning it into DBNull lets roots be found with
                // IsNull and keeps them outside the parent relation.
                if (dbRowCategory["ParentID"].ToString() == "0")
                    dbRowCategory["ParentID"] = DBNull.Value;
            }
            // Commits the ParentID edits before the relation is added on this table.
            allCategories.Tables[0].AcceptChanges();
            //set relation
            allCategories.Relations.Add("NodeRelation",
                allCategories.Tables[0].Columns["ClassificationID"],
                allCategories.Tables[0].Columns["ParentID"]);

            // add categories to the treeview
            tv.AutoScroll = false;
            // Only root rows are added here, and populateSubTree adds each root's descendants
            // recursively through NodeRelation.
            foreach (DataRow dbRow in allCategories.Tables[0].Rows)
            {
                if (dbRow.IsNull("ParentID"))
                {
                    TreeViewNode node = createNode(dbRow["Name"].ToString(),
                               dbRow["ClassificationID"].ToString(), "", false, dtChecked, false);

                    tv.Nodes.Add(node);
                    populateSubTree(dbRow, node, dtChecked, true);
                }
            }

            if (tv.LineImagesFolderUrl.IndexOf(ControlPath.Replace("UserControls/", "")) == -1)
                tv.LineImagesFolderUrl = ControlPath.Replace("UserControls/", "") + tv.LineImagesFolderUrl;

            ArrayList checkedValues;
            if (Session[CheckedCategoriesValues] == null)
                checkedValues = new ArrayList();
            else
                checkedValues = (ArrayList)Session[CheckedCategoriesValues];



            // On first load, each stored category is added to the session list after
            // CheckUncheckParentNode has been applied to its node, and duplicates are skipped.
            if (!Page.IsPostBack)
            {
                foreach (DataRow dbRow in dtChecked.Rows)
                {
                    TreeViewNode node = TreeViewUtils.FindTreeViewNode(tv.Nodes, dbRow["ClassificationID"].ToString());
                    if (node != null)
                    {
                        TreeViewUtils.CheckUncheckParentNode(ref checkedValues, node, true, node.Checked);
                        if (checkedValues.IndexOf(node.Value) == -1) checkedValues.Add(node.Value);
                    }
                }
                Session[CheckedCategoriesValues] = checkedValues;
            }

            //now mark checked categories
            TreeViewNodeCollection tvNodes = tv.Nodes;
            TreeViewUtils.SetCheckedNodes(checkedValues, ref tvNodes);


            //hide checkboxes for root nodes
            TreeViewUtils.HideRootCheckboxes(tvNodes, false);
        }
        /// <summary>
        /// Walks depth first, so children appear in the order GetChildRows returns them, each
        /// followed by its own subtree.
        /// </summary>
        private void populateSubTree(DataRow dbRow, TreeViewNode node, DataTable dtChecked, bool showCheckBox)
        {
            foreach (DataRow childRow in dbRow.GetChildRows("NodeRelation"))
            {
                TreeViewNode childNode = createNode(childRow["Name"].ToString(), childRow["ClassificationID"].ToString(), "", false, dtChecked, showCheckBox);
                node.Nodes.Add(childNode);
                populateSubTree(childRow, childNode, dtChecked, showCheckBox);
            }
        }
        /// <summary>
        /// Builds a node and checks it at once when its value appears among the article's stored
        /// links.
        /// </summary>
        private TreeViewNode createNode(string text, string value, string imageurl, bool expanded,
                                                DataTable dtChecked, bool showCheckBox)
        {
            TreeViewNode newNode = new TreeViewNode
                {
                    Text = text,
                    ImageUrl = imageurl,
                    Expanded = expanded,
                    Value = value,
                    ShowCheckBox = showCheckBox,
                };
            SetCheckedNodes(dtChecked, newNode);
            return newNode;
        }
        /// <summary>
        /// Needs a primary key on dtChecked, which both callers set before use. A node is checked
        /// only when its value is found and it shows a checkbox, so root categories are never
        /// checked here.
        /// </summary>
        private void SetCheckedNodes(DataTable dtChecked, TreeViewNode node)
        {
            DataRow row = dtChecked.Rows.Find(node.Value);
            if (row != null)
            {
                if (node.ShowCheckBox)
                    node.Checked = true;
            }
        }



    }
}
