/*
 * Lets an administrator edit the category tree stored as classification rows. Each rebuild reads
 * all rows, turns the flat ParentID links into a DataSet relation, and walks it recursively into
 * ComponentArt tree nodes, restoring the selection kept in session. Edits arrive two ways: through
 * postback buttons, and through a client callback whose parameter is a command prefix followed by
 * a node id or text. The tree height survives postbacks in view state.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DotNetNuke;
using DotNetNuke.Security.Roles;
using DotNetNuke.Entities.Users;
using DotNetNuke.Entities.Modules;
using System.Data.SqlClient;
using ZalneLix.CB.ComponentArt.Web.UI;


namespace ZalneLix.ContentBuilder
{
	public class CB_CategoriesEdit : PortalModuleBase
	{
		#region Controls

		protected System.Web.UI.WebControls.LinkButton btnDelete;
		protected System.Web.UI.WebControls.Panel pnlView;
		protected System.Web.UI.WebControls.LinkButton btnAddSelected;
		protected System.Web.UI.WebControls.LinkButton btnAddRoot;
		protected System.Web.UI.WebControls.TextBox txtNewNode;
		protected System.Web.UI.WebControls.Panel pnlEditTree;
		protected System.Web.UI.WebControls.Button btnBigger;
		protected System.Web.UI.WebControls.Button btnSmaller;
		protected ZalneLix.CB.ComponentArt.Web.UI.TreeView tvCategories;
		protected System.Web.UI.WebControls.Label lblError;
		protected ZalneLix.CB.ComponentArt.Web.UI.CallBack TreViewCategoriesCallback;
		protected System.Web.UI.WebControls.PlaceHolder PlaceHolder1;
		protected System.Web.UI.WebControls.TextBox txtNewNodeEmail;
		protected System.Web.UI.WebControls.Label lblAuthors;

		#endregion

		#region Private Members

		/// <summary>
		/// Default height in pixels; Page_Load overwrites it from view state on every request.
		/// </summary>
		private int _treeHeight = 250;
		/// <summary>
		/// Session keys for the selected node id; the authors key is only read when a tree is built
		/// with IsAuthorsTree true.
		/// </summary>
		private string SelectedCategoriesNode = "SelectedCategoriesNode";
		private string SelectedAuthorsNode = "SelectedAuthorsNode";

		#endregion

		#region Event Handlers

		private void Page_Load(System.Object sender, System.EventArgs e)
		{
			// Returning false from confirm stops the click from posting back, so a cancelled
			// delete never reaches btnDelete_Click.
			btnDelete.Attributes.Add("onClick", "javascript:return confirm( 'Are You Sure You Want To Delete This Item ?');");
			btnAddRoot.Attributes.Add("onClick", "javascript:TreeViewAddRoot()");
			try
			{
				// A stored height that cannot be parsed falls back to 250 instead of failing the
				// page.
				if ((this.ViewState["TREE_HEIGHT"] != null))
				{
					_treeHeight = int.Parse(this.ViewState["TREE_HEIGHT"].ToString());
				}
			}
			catch
			{
				_treeHeight = 250;
			}
			tvCategories.Height = Unit.Parse(_treeHeight.ToString());

			// Callbacks skip this rebuild because the callback handler rebuilds the tree itself
			// after applying its command.
			if (!this.Page.IsCallback)
			{
				buildCATreeView(tvCategories, false);
				lblError.Text = "";
				lblError.Visible = true;
				SetUserPermission();
			}


		}

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);

			tvCategories.AppKey = ZalneLix.ContentBuilder.Consts.C_APP_KEY;
			TreViewCategoriesCallback.AppKey = ZalneLix.ContentBuilder.Consts.C_APP_KEY;
		}

		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnAddRoot.Click += new System.EventHandler(this.btnAddRoot_Click);
			this.btnAddSelected.Click += new System.EventHandler(this.btnAddSelected_Click);
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			this.btnBigger.Click += new System.EventHandler(this.btnBigger_Click);
			this.btnSmaller.Click += new System.EventHandler(this.btnSmaller_Click);
			TreViewCategoriesCallback.Callback += new CallBack.CallbackEventHandler(this.TreViewCategoriesCallback_Callback);
			this.tvCategories.NodeSelected += new ZalneLix.CB.ComponentArt.Web.UI.TreeView.NodeSelectedEventHandler(this.tvCategories_NodeSelected);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		#endregion


		private void btnAddRoot_Click(object sender, EventArgs e)
		{
            // Parent id 0 marks a root. Empty text adds nothing, but the tree is still rebuilt.
            if (txtNewNode.Text != "")
            {
                DataProvider dp = DataProvider.Instance();
                dp.ClassificationsAdd(0, txtNewNode.Text, "", "");
                txtNewNode.Text = "";
            }
            buildCATreeView(tvCategories, false);
		}

		private void btnAddSelected_Click(object sender, EventArgs e)
		{
			int NodeId = -1;
			if (txtNewNode.Text != "")
			{
				string parentID = "";
				if ((Session[SelectedCategoriesNode] != null))
				{
					parentID = Session[SelectedCategoriesNode].ToString();
				}
				if (parentID != "")
				{
                    DataProvider dp = DataProvider.Instance();
                    NodeId = dp.ClassificationsAdd(parentID, txtNewNode.Text, "", "");
					txtNewNode.Text = "";
				}
			}
			buildCATreeView(tvCategories, false);
			// The new node is found by its ClassificationID, which CreateNode also used as the
			// node ID, and is then selected and expanded.
			if (NodeId != -1)
			{
				TreeViewNode _newNode = null;
				_newNode = tvCategories.FindNodeById(NodeId.ToString());
				if (_newNode != null)
				{
					tvCategories.SelectedNode = _newNode;
					tvCategories.SelectedNode.ExpandAll();
				}
			}
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			string _selectedNode = "";
			if ((Session[SelectedCategoriesNode] != null))
			{
				_selectedNode = Session[SelectedCategoriesNode].ToString();
			}
			// On a provider error the message is shown and the method returns early, so the tree
			// is not rebuilt and the selection stays in session.
			if (_selectedNode != "")
			{
				try
				{
					DataProvider dp = DataProvider.Instance();
					dp.ClassificationsDelete(int.Parse(_selectedNode));
				}
				catch (Exception ex)
				{
					lblError.Text = ex.Message;
					lblError.Visible = true;
					return;
				}
			}
			buildCATreeView(tvCategories, false);
			Session[SelectedCategoriesNode] = null;
		}

		private void btnBigger_Click(object sender, EventArgs e)
		{
			// There is no upper limit: each click adds 100 pixels and stores the height so that
			// the next request's Page_Load picks it up.
			_treeHeight += 100;
			this.ViewState["TREE_HEIGHT"] = _treeHeight;
			tvCategories.Height = Unit.Parse(_treeHeight.ToString());
		}

		private void btnSmaller_Click(object sender, EventArgs e)
		{
			// Shrinking stops once the height is 200 or less. Starting at 250, one click gives
			// 150, and a second click does nothing.
			if (_treeHeight > 200)
			{
				_treeHeight -= 100;
				this.ViewState["TREE_HEIGHT"] = _treeHeight;
				tvCategories.Height = Unit.Parse(_treeHeight.ToString());
			}
		}


		private void buildCATreeView(ZalneLix.CB.ComponentArt.Web.UI.TreeView tv, bool IsAuthorsTree)
		{
			tv.Nodes.Clear();
            DataProvider dp = DataProvider.Instance();
			SqlDataReader _sqlDR = dp.ClassificationsSelectAll();
			DataSet _dsTree = DotNetNuke.Common.Globals.ConvertDataReaderToDataSet(_sqlDR);

			if (_dsTree.Tables[0].Rows.Count == 0)
			{
				// With no rows the method returns right after clearing, skipping the image-folder
				// and selection steps.
				return;
			}
			else
			{
				foreach (DataRow tmprow in _dsTree.Tables[0].Rows)
				{
					// Root rows store ParentID 0. Setting it to DBNull lets the relation's foreign
					// key constraint accept them, since no row has ClassificationID 0, and marks
					// them as the roots picked out below.
					if (tmprow["ParentID"].ToString() == "0")
					{
						tmprow["ParentID"] = System.DBNull.Value;
					}
				}
				_dsTree.Tables[0].AcceptChanges();
				// Links each row's ClassificationID to the ParentID of its children, which
				// GetChildRows follows in PopulateSubTree.
				_dsTree.Relations.Add("NodeRelation", _dsTree.Tables[0].Columns["ClassificationID"], _dsTree.Tables[0].Columns["ParentID"]);
			}
			tv.AutoScroll = false;
			TreeViewNode _newnode;
			foreach (DataRow _dr in _dsTree.Tables[0].Rows)
			{
				if (_dr.IsNull("ParentID"))
				{
                    _newnode = CreateNode(TreeViewUtils.BuildNodeName(_dr, IsAuthorsTree), _dr["ClassificationID"].ToString(), "", false);
					tv.Nodes.Add(_newnode);
					PopulateSubTree(_dr, _newnode, IsAuthorsTree);
				}
			}
			// The ControlPath prefix is added only when it is missing, so repeated rebuilds on one
			// control don't add it twice.
			if (tv.LineImagesFolderUrl.IndexOf(this.ControlPath) == -1)
			{
				tv.LineImagesFolderUrl = this.ControlPath + tv.LineImagesFolderUrl;
			}

			{
				string _selectedNode = "";
                // The session key used to restore the selection depends on IsAuthorsTree; a stored
                // id that matches no node is ignored.
                if (!IsAuthorsTree && Session[SelectedCategoriesNode] != null)
				{
					_selectedNode = Session[SelectedCategoriesNode].ToString();
				}
				if (IsAuthorsTree && Session[SelectedAuthorsNode] != null)
				{
					_selectedNode = Session[SelectedAuthorsNode].ToString();
				}
				{
					if (_selectedNode != "")
					{
						TreeViewNode _newNode;
						_newNode = null;
						_newNode = tv.FindNodeById(_selectedNode);
						if (_newNode != null)
						{
							tv.SelectedNode = _newNode;
							tv.SelectedNode.ExpandAll();
						}
					}
				}
			}

		}

		private void PopulateSubTree(DataRow dbRow, TreeViewNode node, bool IsAuthorsTree)
		{
			TreeViewNode _newnode;
			// Recursion descends depth-first through the relation, so each child is added under
			// its parent before its own children are added.
			foreach (DataRow _dr in dbRow.GetChildRows("NodeRelation"))
			{
                _newnode = new ZalneLix.CB.ComponentArt.Web.UI.TreeViewNode();
                _newnode = CreateNode(TreeViewUtils.BuildNodeName(_dr, IsAuthorsTree), _dr["ClassificationID"].ToString(), "", false);
				node.Nodes.Add(_newnode);
				PopulateSubTree(_dr, _newnode, IsAuthorsTree);
			}
		}

		private TreeViewNode CreateNode(string text, string value, string imageurl, bool expanded)
		{
            TreeViewNode _ctlNode = new ZalneLix.CB.ComponentArt.Web.UI.TreeViewNode();
			_ctlNode.Text = text;
			_ctlNode.ImageUrl = imageurl;
			_ctlNode.Expanded = expanded;
			_ctlNode.Value = value;
			// Value and ID both hold the ClassificationID string, which is what FindNodeById
			// searches.
			_ctlNode.ID = value;

			return _ctlNode;
		}

	    private void tvCategories_NodeSelected(object sender, TreeViewNodeEventArgs e)
	    {
			// Stores the selected node in session for the add and delete handlers, and enables the
			// controls that need a selection.
			Session[SelectedCategoriesNode] = e.Node;
			btnDelete.Enabled = true;
			btnAddSelected.Enabled = true;
			pnlEditTree.Visible = true;
	    }

		private void TreViewCategoriesCallback_Callback(object sender, CallBackEventArgs e)
		{
			// The command is found by substring and then removed with Replace; for example,
			// NODE_SELECT42 stores 42 as the selected id. Branches are tested in order, and only
			// the first match runs.
			if (e.Parameter.IndexOf("NODE_SELECT") != -1)
			{
				Session[SelectedCategoriesNode] = e.Parameter.Replace("NODE_SELECT", "");
			}
			else if (e.Parameter.IndexOf("ADD_ROOT") != -1)
			{
				string _newNodeText = e.Parameter.Replace("ADD_ROOT", "");
                DataProvider dp = DataProvider.Instance();
                dp.ClassificationsAdd(0, _newNodeText, "", "");
			}
			else if (e.Parameter.IndexOf("ADD_TO_SELECTED") != -1)
			{
				string _selectedNode = "";
				if ((Session[SelectedCategoriesNode] != null))
				{
					_selectedNode = Session[SelectedCategoriesNode].ToString();
				}
				// Without a selected node this command is ignored, but the tree still rebuilds.
				if (_selectedNode != "")
				{
					string _newNodeText = e.Parameter.Replace("ADD_TO_SELECTED", "");
                    DataProvider dp = DataProvider.Instance();
                    dp.ClassificationsAdd(_selectedNode, _newNodeText, "", "");
				}
			}
			else if (e.Parameter.IndexOf("DELETE_SELECTED") != -1)
			{
				string _selectedNode = "";
				if ((Session[SelectedCategoriesNode] != null))
				{
					_selectedNode = Session[SelectedCategoriesNode].ToString();
				}
				if (_selectedNode != "")
				{
					try
					{
						DataProvider dp = DataProvider.Instance();
						dp.ClassificationsDelete(int.Parse(_selectedNode));
					}
					catch (Exception ex)
					{
						lblError.Text = ex.Message;
						lblError.Visible = true;
						// On a failed delete the tree is redrawn with the selection kept, and the
						// error is rendered into the callback output.
						buildCATreeView(tvCategories, false);
						PlaceHolder1.RenderControl(e.Output);
						lblError.RenderControl(e.Output);
						return;
					}
				}
				// A successful delete clears the selection so the rebuild doesn't look for the
				// removed node.
				Session[SelectedCategoriesNode] = null;
			}
			btnDelete.Enabled = true;
			btnAddSelected.Enabled = true;
			pnlEditTree.Visible = true;
			buildCATreeView(tvCategories, false);
			// After every command the tree is rebuilt and PlaceHolder1 is rendered into the
			// callback output, which forms the response to the client.
			PlaceHolder1.RenderControl(e.Output);
		}

		#region UI Security Role
        private void SetUserPermission()
		{

		}
		#endregion
	}
}
