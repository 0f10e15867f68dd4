/*
 * Shows classifications as a checkbox tree. It reads the rows for an article and root from the
 * data provider, links them into a parent-child hierarchy, and builds a ComponentArt tree with a
 * checkbox on each node. Nodes are drawn checked when their value appears in the colon-delimited
 * category string. Each client-side checkbox change goes through a callback that updates the
 * session list and renders the refreshed tree back to the browser. The tree is built once on the
 * first request, or again through LoadTreeData.
 */
namespace ZalneLix.ContentBuilder

{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Collections;
	using System.Collections.Generic;
	using DotNetNuke;
	using DotNetNuke.Security;
	using DotNetNuke.Entities.Modules;
	using DotNetNuke.UI.UserControls;
	using DotNetNuke.Common.Utilities;

	
	/// <summary>
	/// Category tree with checkboxes. Checked category ids are held in session under
	/// CheckedCategoriesValues + RootId, which gives each root its own list; setting
	/// CategoriesString starts that list again.
	/// </summary>
	public class CB_CategoriesTree : PortalModuleBase
	{
		#region public properties

		public int ArticleId
		{
			get { return _articleId; }
			set { _articleId = value; }

		}

		/// <summary>
		/// Both get and set go through view state, so the value survives postbacks. The getter
		/// unboxes that entry, so RootId must have been set on this or an earlier request. Other
		/// members read the _rootId field directly, and it holds the view-state value only after
		/// the getter or setter has run on this request.
		/// </summary>
		public int RootId
		{
			get 
            	{
                _rootId = (int)ViewState["RootID"];
                return _rootId;
            	}
			set
			{
				_rootId = value;
			    ViewState["RootID"] = _rootId;
			}

		}

		 public bool PropagateSelection
		{
			get { return _propagateSelection; }
			set { _propagateSelection = value; }

		}

		public bool ShowEditor
		{
			get { return _showEditor; }
			set
			{
				_showEditor = value;
				pnlEditTree.DataBind();
			}

		}

		public bool ShowCheckboxes
		{
			get { return _showCheckboxes; }
			set { _showCheckboxes = value; }

		}

		public bool ShowDetails
		{
			get { return _showDetails; }
			set { _showDetails = value; }

		}

		public bool ShowCommandButton
		{
			get { return _showCommandButton; }
			set
			{
				_showCommandButton = value;
				btnCmd.DataBind();
			}

		}

		public string Title
		{
			get { return _title; }
			set
			{
				_title = value;
				lblTitle.DataBind();
			}
		}

		public string CommandLabel
		{
			get { return _commandLabel; }
			set
			{
				_commandLabel = value;
				btnCmd.DataBind();
			}
		}

		public string Width
		{
			get { return _width; }
			set
			{
				_width = value;
			}
		}

		public string Height
		{
			get { return _height;  }
			set
			{
				_height = value;
			}
		}
		
		public string CategoriesString
		{
		     // Rebuilds the string from the session list on every read, wrapping each value in
		     // colons: a list holding "3" and "7" gives ":3::7:", and no list gives an empty
		     // string. The result also overwrites _categoriesString, so nodes created afterwards
		     // are checked from it.
		     get 
            {
                _categoriesString = "";
		        ArrayList alCheckedNodesValues = null;
		        if (Session[CheckedCategoriesValues + _rootId] != null)
		        {
		            alCheckedNodesValues = (ArrayList)Session[CheckedCategoriesValues + _rootId];
		        }


		        if (alCheckedNodesValues != null)
		        {
		            foreach (string val in alCheckedNodesValues)
		            {
		                _categoriesString = _categoriesString + ":" + val + ":";
		            }
		        }

                return _categoriesString;
            }
			set
			{
                _categoriesString = value;
                // The session list starts again from the set value, which the tree shows checked.
                SetSelectedCategories();
			  
			}
		}

		#endregion

		#region Web Form Designer generated code

		protected System.Web.UI.WebControls.LinkButton btnAddRoot;
		protected System.Web.UI.WebControls.LinkButton btnAddSelected;
		protected System.Web.UI.WebControls.TextBox txtNewNode;
		protected System.Web.UI.WebControls.Panel pnlView;
		protected System.Web.UI.WebControls.Panel pnlEdit;
		protected System.Web.UI.WebControls.LinkButton btnEdit;
		protected System.Web.UI.WebControls.LinkButton btnDelete;
		protected System.Web.UI.WebControls.LinkButton btnCancel;
		protected System.Web.UI.WebControls.LinkButton btnSave;
		protected System.Web.UI.WebControls.Panel pnlEditTree;
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.LinkButton btnCmd;
		protected System.Web.UI.WebControls.PlaceHolder PlaceHolder1;
		protected System.Web.UI.HtmlControls.HtmlGenericControl divTree;
		protected internal ZalneLix.CB.ComponentArt.Web.UI.TreeView tvCategories;
		protected internal ZalneLix.CB.ComponentArt.Web.UI.CallBack TreeViewCallback;

		#endregion

		
		/// <summary>
		/// Session key prefix. The key used is this text followed by _rootId, so while _rootId is
		/// still -1 all instances share one key.
		/// </summary>
		public string CheckedCategoriesValues = "CB_CategoriesTree_CheckedValues";
		protected int _articleId = -1;
		/// <summary>
		/// Stays -1 until RootId is set, and is passed as-is to the data query and used in the
		/// session key.
		/// </summary>
		protected int _rootId = -1; 
		protected bool _showCheckboxes = true;
		protected string _title = "";
		protected string _width = "";
		protected string _commandLabel = "";
		protected string _height = "";
		protected bool _showDetails = true;
		protected bool _propagateSelection = false;
		protected bool _showEditor = false;
		protected bool _showCommandButton = false;
		/// <summary>
		/// A null value means the string was never set or read. SetCheckedNodes then checks no node
		/// and SetSelectedCategories stores nothing. An empty string is different: setting it
		/// empties the session list.
		/// </summary>
		private string _categoriesString = null;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The delete button asks for confirmation in the browser, and a false return from the
			// handler stops the postback.
			btnDelete.Attributes.Add("onClick","javascript:return confirm( 'Are You Sure You Want To Delete This Item ?');");
			if (!Page.IsPostBack)
			{
				// The tree is built from the database only on the first request; LoadTreeData
				// rebuilds it on demand.
				buildCATreeView(tvCategories, false); 
			}
			else
			{
				Do_propagateSelection();
			}

		    // Set on every request. The client handler name is the callback's client object id
		    // plus a fixed suffix, so each instance's tree points to its own callback.
		    tvCategories.ClientSideOnNodeCheckChanged = TreeViewCallback.ClientObjectId +
                                                        "CategoriesTreeNodeSelect";


        }

		private void Do_propagateSelection()
		{			
		}

		public void LoadTreeData()
		{
			buildCATreeView(this.tvCategories, false);
		}
		protected override void OnInit(EventArgs e)
		{
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			InitializeComponent();
			base.OnInit(e);
            // Both controls get the same application key after base initialization, on every
            // request.
            this.tvCategories.AppKey = Consts.C_APP_KEY;
            this.TreeViewCallback.AppKey = Consts.C_APP_KEY;
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnAddRoot.Click += new System.EventHandler(this.btnAddRoot_Click);
			this.btnAddSelected.Click += new System.EventHandler(this.btnAddSelected_Click);
			this.btnEdit.Command += new CommandEventHandler(this.Button_Command);
			this.btnDelete.Command += new CommandEventHandler(this.Button_Command);
			this.btnCancel.Command += new CommandEventHandler(this.Button_Command);
			this.btnSave.Command += new CommandEventHandler(this.Button_Command);
		    this.TreeViewCallback.Callback += new ZalneLix.CB.ComponentArt.Web.UI.CallBack.CallbackEventHandler(this.TreeViewCallback_Callback);
            this.Load += new System.EventHandler(this.Page_Load);


		}

		private void btnAddRoot_Click(object sender, System.EventArgs e)
		{			
		}

		private void btnAddSelected_Click(object sender, System.EventArgs e)
		{	
		}

		public void SaveCategories()
		{
		}

		protected void ChkEditorCheckedChanged(Object sender, EventArgs e)
		{
			
			CheckBox ChkEditor =	 (CheckBox)sender;
		  System.Web.UI.Control EditorData =	  ChkEditor.NamingContainer;

		 
		}

		private void Button_Command(Object sender, CommandEventArgs e)
		{
		}

		/// <summary>
		/// Turns the colon-delimited string into the session list under this root's key, dropping
		/// empty pieces. For example, ":3::7:" splits into "", "3", "", "7", "" and stores "3" and
		/// "7". A null string leaves the session untouched.
		/// </summary>
		private void SetSelectedCategories() 
		{
			if (_categoriesString != null)
			{
                ArrayList alCheckedNodesValues= new ArrayList();

                string[] List = _categoriesString.Split(':');
                foreach (string s in List)
                {
                    string aNode = s.Replace(":", "");
                    if (aNode != null && aNode != "")
                        alCheckedNodesValues.Add(aNode);
                }

                Session[CheckedCategoriesValues + _rootId] = alCheckedNodesValues;
			}	
		}


  	    /// <summary>
  	    /// Clears the tree, then loads every classification row for _articleId and _rootId and
  	    /// links them through a DataSet relation from ClassificationID to ParentID. An empty result
  	    /// leaves the tree empty.
  	    /// </summary>
  	    private void buildCATreeView(ZalneLix.CB.ComponentArt.Web.UI.TreeView tv, bool IsAuthorsTree)
		{
            tv.Nodes.Clear();
		    SqlDataReader dr = DataProvider.Instance().ClassificationsSelectAll(_articleId, _rootId);
			DataSet ds = DotNetNuke.Common.Globals.ConvertDataReaderToDataSet(dr);
			if (ds.Tables[0].Rows.Count ==0)
			{
				return;
			}
			
			
			foreach (DataRow row in ds.Tables[0].Rows)
			{
			
				// A ParentID of 0 marks a top-level row. It becomes DBNull because the relation's
				// foreign-key constraint allows null but otherwise requires a matching
				// ClassificationID, so the relation can be added. IsNull below also uses it to
				// find the top-level rows.
				if (row["ParentID"].ToString() == "0")
				{
					row["ParentID"] = System.DBNull.Value;
				}
			}
			ds.Tables[0].AcceptChanges();

			ds.Relations.Add("NodeRelation", ds.Tables[0].Columns["ClassificationID"], ds.Tables[0].Columns["ParentID"]);

			tv.AutoScroll = false;

			ZalneLix.CB.ComponentArt.Web.UI.TreeViewNode tn;
			
			// Each top-level row becomes a root node, and its descendants are added recursively.
			// For example, rows (1, parent 0) and (2, parent 1) give node 1 at the top with node 2
			// beneath it.
			foreach (DataRow row in ds.Tables[0].Rows)
			{
				if (row.IsNull("ParentID"))
				{
					tn = CreateNode(row["Name"].ToString(), row["ClassificationID"].ToString(), "", false, true);
					tv.Nodes.Add(tn);
					PopulateSubTree(row, tn);
				}
			}
			
			// Prefixes the control's path to the line image folder only when it is not already
			// there, so rebuilding the tree on the same instance does not prefix it twice.
			if (tv.LineImagesFolderUrl.IndexOf(ControlPath) == -1)
			{
				tv.LineImagesFolderUrl = this.ControlPath + tv.LineImagesFolderUrl;
			}
		}

		/// <summary>
		/// Works depth-first: each child row found through NodeRelation becomes a node under its
		/// parent's node, and then that child's own children are added.
		/// </summary>
		private void PopulateSubTree(DataRow dbRow, ZalneLix.CB.ComponentArt.Web.UI.TreeViewNode node)
		{
			ZalneLix.CB.ComponentArt.Web.UI.TreeViewNode tn;
			foreach (DataRow childRow in dbRow.GetChildRows("NodeRelation"))
			{
				tn = new ZalneLix.CB.ComponentArt.Web.UI.TreeViewNode();
				
				tn = CreateNode(childRow["Name"].ToString(), childRow["ClassificationID"].ToString(), "", false, true);
			
				node.Nodes.Add(tn);
				PopulateSubTree(childRow, tn);
			}
		}

		/// <summary>
		/// Each node is matched against the current category string as it is created.
		/// _categoriesString must therefore be set or read before the tree is built for checks to
		/// appear.
		/// </summary>
		private ZalneLix.CB.ComponentArt.Web.UI.TreeViewNode CreateNode(string text, string value, string imageurl, bool expanded, bool ShowCheckBox)
		{

			ZalneLix.CB.ComponentArt.Web.UI.TreeViewNode tn = new ZalneLix.CB.ComponentArt.Web.UI.TreeViewNode();

			tn.Text = text;
			tn.ImageUrl = imageurl;
			tn.Expanded = expanded;
			tn.Value = value;

			tn.ShowCheckBox = ShowCheckBox;

			SetCheckedNodes( tn);
			return tn;
		}


        
        private void SetCheckedNodes(ZalneLix.CB.ComponentArt.Web.UI.TreeViewNode node)
        {
            // Colons on both sides make the match exact: value "3" matches ":3:" but not ":13:".
            if (this._categoriesString != null && this._categoriesString.IndexOf(":" + node.Value + ":") != -1)
                node.Checked = true;
        }
        
        /// <summary>
        /// Runs for each checkbox change sent by the client. The session list for this root is
        /// loaded, or started empty, and is passed by reference together with the callback
        /// parameter to TreeViewUtils.CheckNode.
        /// </summary>
        private void TreeViewCallback_Callback(object sender, ZalneLix.CB.ComponentArt.Web.UI.CallBackEventArgs e)
        {


            ArrayList alCheckedNodes = null;
            ArrayList lastTouchedNodeCheck = new ArrayList();

            if (Session[CheckedCategoriesValues + _rootId] != null)
            {
                alCheckedNodes = (ArrayList)Session[CheckedCategoriesValues + _rootId];
            }
            else
            {
                alCheckedNodes = new ArrayList();
            }
            TreeViewUtils.CheckNode(ref alCheckedNodes, tvCategories.Nodes, e.Parameter, true, true, true, false, ref lastTouchedNodeCheck);
            // The list is stored back under the same key, so the session accumulates every change
            // across callbacks.
            Session[CheckedCategoriesValues + _rootId] = alCheckedNodes;
            tvCategories.ExpandAll();    

            // Only the placeholder's markup, with all nodes expanded, is written to the callback
            // output and sent to the browser instead of a full page.
            PlaceHolder1.RenderControl(e.Output);
        }
    }
}
