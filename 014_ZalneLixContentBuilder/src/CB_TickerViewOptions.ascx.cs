/*
 * Edits the ticker module's settings: article count, display kind, size, rotation type, show
 * flags, and a set of categories checked in a tree. On first load it builds the category tree from
 * all classifications. It then restores the checked ids into Session, taking them from the module
 * setting unless a list for this module is already there, and fills the form from the settings.
 * Each checkbox change in the tree goes through a server callback that updates the session list
 * and re-renders the tree. Update writes every field and the session list back as module settings
 * and then clears the list; Cancel only clears it.
 */
using ZalneLix.ContentBuilder.Tools;

using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using DotNetNuke;
using DotNetNuke.Common;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Modules.Actions;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.UI.Skins.Controls;

using TreeView = ZalneLix.CB.ComponentArt.Web.UI.TreeView;
using TreeViewNode = ZalneLix.CB.ComponentArt.Web.UI.TreeViewNode;
using TreeViewNodeCollection = ZalneLix.CB.ComponentArt.Web.UI.TreeViewNodeCollection;

namespace ZalneLix.ContentBuilder
{
    public class CB_TickerViewOptions : PortalModuleBase
    {
        protected DotNetNuke.UI.UserControls.LabelControl lblView;
        protected DotNetNuke.UI.UserControls.LabelControl lblWidth;
        protected DotNetNuke.UI.UserControls.LabelControl lblRotationType;
        protected DotNetNuke.UI.UserControls.LabelControl lblSimpleRotator;
        protected DotNetNuke.UI.UserControls.LabelControl lblRotatorWithTickers;
        protected DotNetNuke.UI.UserControls.LabelControl lblVerticalHeadlinesRotator;
        protected DotNetNuke.UI.UserControls.LabelControl lblHorizontalHeadlinesRotator;
        protected DotNetNuke.UI.UserControls.LabelControl lblHeight;
        protected DotNetNuke.UI.UserControls.LabelControl lblCategories;
        protected System.Web.UI.WebControls.TextBox txtNumberOfArts;
        protected System.Web.UI.WebControls.TextBox txtWidth;
        protected System.Web.UI.WebControls.TextBox txtHeight;
        protected System.Web.UI.WebControls.LinkButton cmdUpdate;
        protected System.Web.UI.WebControls.LinkButton cmdCancel;
        protected System.Web.UI.WebControls.RequiredFieldValidator reqNumberOfArts;
        protected System.Web.UI.WebControls.RequiredFieldValidator reqWidth;
        protected System.Web.UI.WebControls.RequiredFieldValidator reqHeight;
        protected System.Web.UI.WebControls.CompareValidator cmpNumberOfArts;
        protected System.Web.UI.WebControls.CompareValidator cmpWidth;
        protected System.Web.UI.WebControls.CompareValidator cmpHeight;
        protected System.Web.UI.WebControls.RadioButtonList rblTypeOfDisplay;
        protected System.Web.UI.WebControls.RadioButton rbSimpleRotator;
        protected System.Web.UI.WebControls.RadioButton rbRotatorWithTickers;
        protected System.Web.UI.WebControls.RadioButton rbVerticalHeadlinesRotator;
        protected System.Web.UI.WebControls.RadioButton rbHorizontalHeadlinesRotator;
        protected System.Web.UI.WebControls.CheckBox chbShowAutor;
        protected System.Web.UI.WebControls.CheckBox chbShowDate;
        protected System.Web.UI.WebControls.CheckBox chbShowDescription;
        protected ZalneLix.CB.ComponentArt.Web.UI.TreeView tvCategories;
        protected ZalneLix.CB.ComponentArt.Web.UI.CallBack tvCategoriesCallback;
        protected System.Web.UI.WebControls.PlaceHolder PlaceHolder1;

		/// <summary>
		/// Session keys; the checked list is marked with the module it was loaded for, and is
		/// dropped when another module's settings open and on Update and Cancel.
		/// </summary>
		private string LastCheckedCategoriesValues="LastCheckedCategoriesValues";
		/// <summary>
		/// Holds an ArrayList of checked classification ids as strings, shared between the first
		/// load, tree callbacks and Update.
		/// </summary>
		private string CheckedCategoriesValues="CheckedCategoriesValues";
		/// <summary>
		/// Holds the id of a node that buildCATreeView selects and expands.
		/// </summary>
		private string SelectedCategoriesNode="SelectedCategoriesNode";
		

		
        #region private methods

        private void Page_Load(System.Object sender, System.EventArgs e)
		{						

			if (!Page.IsPostBack)
			{
				// The tree is built before the checked ids are applied, because SetCheckedNodes
				// marks nodes that must already exist.
				buildCATreeView(tvCategories,false,true);
				
				// Popoulating Previously Checked Tree Nodes...
				if (Session[CheckedCategoriesValues] != null && !ModuleId.ToString().Equals(Session[CheckedCategoriesValues + "Module"]))
				{
					Session.Remove(CheckedCategoriesValues);
				}
				// The marker is rewritten on every first load, so opening another module's
				// settings next finds a mismatch and drops this list.
				Session[CheckedCategoriesValues + "Module"] = ModuleId.ToString();
				if (Session[CheckedCategoriesValues] == null)
				{
					if (Settings["TICKER_SHOW_CATEGORIES"] != null)
					{
						// The setting is a ";"-joined list: "3;7;" splits into "3", "7" and "",
						// and the empty tail is skipped.
						string [] strIds = Settings["TICKER_SHOW_CATEGORIES"].ToString().Split (";".ToCharArray());
						ArrayList checkedCategories = new ArrayList ();
						foreach (string strId in strIds)
						{
							if (strId != string.Empty)
							{
								checkedCategories.Add(strId);
							}
						}
            			Session[CheckedCategoriesValues] = checkedCategories;
					}
				}
				
				if (Session[CheckedCategoriesValues] != null)
				{
					ArrayList a =(ArrayList) (Session[CheckedCategoriesValues]);
					TreeViewNodeCollection nodes = tvCategories.Nodes;
					TreeViewUtils.SetCheckedNodes(a, ref nodes);
				}
				// End Popoulating Previously Checked Tree Nodes...

				tvCategories.ExpandAll();
																			
			}
			


			// This runs on every request; the client-side check handler name is the callback
			// control's ClientID plus "CategoriesTreeNodeSelect".
			tvCategories.ClientSideOnNodeCheckChanged = tvCategoriesCallback.ClientID + "CategoriesTreeNodeSelect";			

			// Settings postback

			if (!Page.IsPostBack)
			{
				if ( Settings["TICKER_NUMBER_OF_ARTS"]!=null )
				{ 
					txtNumberOfArts.Text = Settings["TICKER_NUMBER_OF_ARTS"].ToString();
				}					

				if (Settings["TICKER_TYPE_OF_DISPLAY"] != null)
				{
					// All items are cleared before the saved value is selected, so if no item has
					// that value, none stays selected.
					for (int  i = 0;i<rblTypeOfDisplay.Items.Count;i++)
					{
				  		rblTypeOfDisplay.Items[i].Selected = false;
					}
					ListItem li = rblTypeOfDisplay.Items.FindByValue(Settings["TICKER_TYPE_OF_DISPLAY"].ToString());
					if (li != null)
					{
						li.Selected = true;
					}
				}
				
				if (Settings["TICKER_WIDTH"] != null)
				{
					txtWidth.Text = Settings["TICKER_WIDTH"].ToString();
				}

				if (Settings["TICKER_HEIGHT"] != null)
				{
					txtHeight.Text = Settings["TICKER_HEIGHT"].ToString();
				}
				
				if (Settings["ROTATION_TYPE"] != null)
				{
					// unchecked all before..
					rbSimpleRotator.Checked = false;
					rbRotatorWithTickers.Checked = false;
					rbVerticalHeadlinesRotator.Checked = false;
					rbHorizontalHeadlinesRotator.Checked = false;

					// A saved value that matches no case checks the simple rotator.
					switch (Settings["ROTATION_TYPE"].ToString())
					{
						case "TICKER_RT_ROTATOR_WIT_TICKERS":
							rbRotatorWithTickers.Checked = true;
							break;
						
						case "TICKER_RT_VERTICALHEADLINESROTATOR":
							rbVerticalHeadlinesRotator.Checked = true;
							break;
						
						case "TICKER_RT_HORIZONTALHEADLINESROTATOR":
							rbHorizontalHeadlinesRotator.Checked = true;
							break;
						case "TICKER_RT_SIMPLEROTATOR":
							rbSimpleRotator.Checked = true;
							break;
						default:
							rbSimpleRotator.Checked = true;
							break;
					}
				}

				// All three flags default to shown; each saved flag then overrides its default,
				// and Convert.ToBoolean throws on text other than true or false.
				chbShowAutor.Checked = true;
				chbShowDate.Checked = true;
				chbShowDescription.Checked = true;


				if (Settings["TICKER_SHOW_AUTOR"] != null)
				{
					chbShowAutor.Checked = Convert.ToBoolean (Settings["TICKER_SHOW_AUTOR"].ToString());
				}

				if (Settings["TICKER_SHOW_DATE"] != null)
				{
					chbShowDate.Checked = Convert.ToBoolean (Settings["TICKER_SHOW_DATE"].ToString());
				}

				if (Settings["TICKER_SHOW_DESCRIPTION"] != null)
				{
					chbShowDescription.Checked = Convert.ToBoolean (Settings["TICKER_SHOW_DESCRIPTION"].ToString());
				}
				
			 			
				// Stores the referrer in ViewState, or "" when there is none or on any error, and
				// sets Session "SEARCH_AUTO" only when a referrer exists.
				try
				{
            		if (Page.Request.UrlReferrer != null)
					{
						try
						{
							ViewState["UrlRefferer"] = Page.Request.UrlReferrer;													
         				}
        				catch
        				{
							ViewState["UrlRefferer"] = "";
        				}						
						Session["SEARCH_AUTO"] = true;
					}
					else
					{
						ViewState["UrlRefferer"] = "";
					}
				}
				catch
				{
					ViewState["UrlRefferer"] = "";
				}
			}
        }

        #endregion

        #region protected subs
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            // Adds an admin-only menu action that points to the "ArticlesSingleViewOptions" edit
            // control.
            this.Actions.Add(GetNextActionID(), "Module Options", "", "", "", EditUrl("ArticlesSingleViewOptions"), false, DotNetNuke.Security.SecurityAccessLevel.Admin, true, false);
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            cmdUpdate.Click += new System.EventHandler(cmdUpdate_Click);
            cmdCancel.Click += new System.EventHandler(cmdCancel_Click);
			tvCategoriesCallback.Callback += new ZalneLix.CB.ComponentArt.Web.UI.CallBack.CallbackEventHandler(this.tvCategoriesCallback_Callback);
            this.Load +=new System.EventHandler(Page_Load);
			tvCategories.AppKey = Consts.C_APP_KEY;
			tvCategoriesCallback.AppKey = Consts.C_APP_KEY;
        }

        private void cmdUpdate_Click(object sender, System.EventArgs e)
        {
        	// Nothing is saved while any validator fails.
        	if (Page.IsValid)
			{
				ModuleController m = new ModuleController();

				// The text boxes are stored as typed; the view later converts them with
				// Convert.ToInt32.
				m.UpdateModuleSetting(ModuleId, "TICKER_NUMBER_OF_ARTS", txtNumberOfArts.Text);
				
				m.UpdateModuleSetting(ModuleId, "TICKER_TYPE_OF_DISPLAY", rblTypeOfDisplay.SelectedValue);
				m.UpdateModuleSetting(ModuleId, "TICKER_WIDTH", txtWidth.Text);
				m.UpdateModuleSetting(ModuleId, "TICKER_HEIGHT", txtHeight.Text);

				m.UpdateModuleSetting(ModuleId, "TICKER_SHOW_AUTOR", chbShowAutor.Checked.ToString ());
				m.UpdateModuleSetting(ModuleId, "TICKER_SHOW_DATE", chbShowDate.Checked.ToString ());
				m.UpdateModuleSetting(ModuleId, "TICKER_SHOW_DESCRIPTION", chbShowDescription.Checked.ToString ());

				// The checks run in order, so if several radios were checked the last, the simple
				// rotator, wins. With none checked, "" is stored, which the view's switch matches
				// to no case.
				string rotationType="";
				if (rbRotatorWithTickers.Checked == true) 
				{
					rotationType = "TICKER_RT_ROTATOR_WIT_TICKERS";    
				}
				if (rbVerticalHeadlinesRotator.Checked == true) 
				{
					rotationType = "TICKER_RT_VERTICALHEADLINESROTATOR";
				}
				if (rbHorizontalHeadlinesRotator.Checked == true) 
				{
					rotationType = "TICKER_RT_HORIZONTALHEADLINESROTATOR";    
				}
				if (rbSimpleRotator.Checked == true) 
				{
					rotationType = "TICKER_RT_SIMPLEROTATOR"; 
				}

				m.UpdateModuleSetting(ModuleId, "ROTATION_TYPE", rotationType);
				
				ArrayList checkedCategories = null;
				// Categories are written only when a session list exists, with each id followed by
				// ";". For example, ["3","7"] becomes "3;7;", which the load code splits back.
				if (Session[CheckedCategoriesValues] != null)
				{
					string catagories = "";
					checkedCategories = (ArrayList)(Session[CheckedCategoriesValues]);
					foreach (string catagoryId in checkedCategories)
					{
						catagories = catagories + catagoryId + ";";
					}
					m.UpdateModuleSetting(ModuleId, "TICKER_SHOW_CATEGORIES", catagories);
				}
				// Clearing the list makes the next open reload the checks from the saved setting.
				Session.Remove(CheckedCategoriesValues);

				
				
				
				// Passing true ends the response, so nothing after the redirect runs.
				Response.Redirect(Globals.NavigateURL(), true);
			}
        }

        private void cmdCancel_Click(object sender, System.EventArgs e)
        {
        	// Discards unsaved checks, so the saved setting is used next time.
        	Session.Remove(CheckedCategoriesValues);
        	Response.Redirect(Globals.NavigateURL(), true);
        }					

		/// <summary>
		/// Builds the tree from ClassificationsSelectAll. A self-relation from ClassificationID to
		/// ParentID links the rows, and each root row is added with its subtree filled by
		/// PopulateSubTree. IsAuthorsTree is only passed on to BuildNodeName.
		/// </summary>
		private void buildCATreeView (TreeView tv, bool IsAuthorsTree,bool ShowCheckBox)
		{
			
			tv.Nodes.Clear();
			
			DataProvider dp = DataProvider.Instance();

			SqlDataReader dr;

			DataSet ds;
			dr = dp.ClassificationsSelectAll();
			ds = Globals.ConvertDataReaderToDataSet(dr);

			// An empty table leaves the tree empty and also skips the image path and node
			// selection steps.
			if (ds.Tables[0].Rows.Count == 0)
			{
				return;
			}
			
			foreach (DataRow d in ds.Tables[0].Rows)
			{
				if (d["ParentID"].ToString()=="0")
				{
					// With the relation's default constraints, a ParentID of 0 that matches no
					// ClassificationID would fail; nulling it first makes that row a root.
					d["ParentID"]=System.DBNull.Value;
				}
			}
			ds.Tables[0].AcceptChanges();
			ds.Relations.Add("NodeRelation", ds.Tables[0].Columns["ClassificationID"],ds.Tables[0].Columns["ParentID"]);
			tv.AutoScroll = false;
			TreeViewNode childNode;

			foreach (DataRow d in ds.Tables[0].Rows) 
			{
				if (d.IsNull("ParentID"))
				{
					childNode = CreateNode(TreeViewUtils.BuildNodeName (d, IsAuthorsTree),d["ClassificationId"].ToString(),"",false,ShowCheckBox);
					tv.Nodes.Add(childNode);
					PopulateSubTree(d, childNode,IsAuthorsTree,ShowCheckBox);
				}
			} 


			// The prefix is added only if the folder URL does not already contain ControlPath, so
			// building the tree again does not double it.
			if (tv.LineImagesFolderUrl.IndexOf(ControlPath) == -1)
			{
				tv.LineImagesFolderUrl = ControlPath + tv.LineImagesFolderUrl;
			}
									
			string selectedNodeId="";
			// An id stored in Session is looked up in the tree; one that is no longer present is
			// ignored.
			if (Session[SelectedCategoriesNode] != null)
			{
				selectedNodeId=Session[SelectedCategoriesNode].ToString();
			}
			if (selectedNodeId != "")
			{
				TreeViewNode tn=tv.FindNodeById (selectedNodeId);
				if (tn != null)
				{
					tv.SelectedNode=tn;
					tv.SelectedNode.ExpandAll();
				}
				
			}
		}

		/// <summary>
		/// Adds each child row reached through "NodeRelation" as a child node, then recurses into
		/// it, so the tree mirrors the full parent-child depth.
		/// </summary>
		private void PopulateSubTree(DataRow dbRow, TreeViewNode node, bool IsAuthorsTree, bool ShowCheckBox)
		{
			TreeViewNode childNode;
			
			foreach (DataRow childRow in dbRow.GetChildRows("NodeRelation")) 
			{
				childNode = new TreeViewNode();

				childNode = CreateNode(TreeViewUtils.BuildNodeName (childRow, IsAuthorsTree),childRow["ClassificationId"].ToString(),"",false,ShowCheckBox);

				node.Nodes.Add(childNode);
				PopulateSubTree(childRow, childNode,IsAuthorsTree,ShowCheckBox);
			}
		}

		/// <summary>
		/// Value carries the classification id, which the checked-list code matches against.
		/// </summary>
		private TreeViewNode CreateNode(string text, string value, string imageurl, bool expanded,bool ShowCheckBox)
		{
			TreeViewNode node = new TreeViewNode();
			node.Text = text;
			node.ImageUrl=imageurl;
			node.Expanded=expanded;
			node.Value = value;
			node.ShowCheckBox=ShowCheckBox;
			return node;
		}	
		/// <summary>
		/// Handles a node check change from the client. e.Parameter and the session list go to
		/// CheckNode, which updates the list by reference and collects the nodes that changed. Both
		/// are saved to Session, and PlaceHolder1 is rendered into the callback output so the
		/// client receives the refreshed tree.
		/// </summary>
		private void tvCategoriesCallback_Callback(object sender, ZalneLix.CB.ComponentArt.Web.UI.CallBackEventArgs e)
		{
			System.Collections.ArrayList checkedCategories=null;
			System.Collections.ArrayList CheckedChangedNodes=new ArrayList();
			if (Session[CheckedCategoriesValues] != null)
			{
				checkedCategories =(ArrayList) (Session[CheckedCategoriesValues]);
			}
			else
			{
				// The first check in a session starts from an empty list.
				checkedCategories =new ArrayList();
			}
			
			TreeViewUtils.CheckNode (ref checkedCategories, tvCategories.Nodes, e.Parameter, true, true, true, false,ref CheckedChangedNodes);
			Session[CheckedCategoriesValues] = checkedCategories;
        	Session[LastCheckedCategoriesValues] = CheckedChangedNodes;
			
			tvCategories.ExpandAll();
        	PlaceHolder1.RenderControl(e.Output);
		}

        #endregion
    }
}
