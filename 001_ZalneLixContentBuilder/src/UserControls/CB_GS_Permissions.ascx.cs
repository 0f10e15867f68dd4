/*
 * Hosts the permissions editor: a classification tree, a portal drop-down and an embedded
 * CB_GS_ListView that is re-rendered through a client callback. The tree is rebuilt from all
 * classification rows on every request. The selected node ID and the chosen portal ID live in the
 * session keys SelectedCategoriesNode and SelectedPortalID, which CB_GS_ListView reads too. A
 * callback parameter is SAVE_PERMISSIONS, PORTAL_ID followed by a portal number, or a bare node
 * ID. The last two push the category and portal into the list view and render PlaceHolder1 back to
 * the client.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using DotNetNuke.Common.Utilities;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Services.Localization;

using System.Web.UI;
using System.Data.SqlClient;

using DotNetNuke;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Security.Roles;

using ZalneLix.CB.ComponentArt.Web.UI;
using ZalneLix.ContentBuilder.BAL;

namespace ZalneLix.ContentBuilder.UserControls
{
    public class CB_GS_Permissions : DotNetNuke.Entities.Modules.PortalModuleBase
    {
        protected ZalneLix.CB.ComponentArt.Web.UI.TreeView tvCategories;
        protected ZalneLix.CB.ComponentArt.Web.UI.CallBack TreeViewCallback;
        protected PlaceHolder PlaceHolder1;
        protected CB_GS_ListView ctlCBGSListView;
        protected DropDownList ddlPortals;
        protected DotNetNuke.UI.UserControls.LabelControl lblPortals;

        public String CheckedCategoriesValues = "CB_CategoriesTree_CheckedValues";
        /// <summary>
        /// This session key is the same literal that CB_GS_ListView reads.
        /// </summary>
        private string SelectedCategoriesNode = "SelectedCategoriesNode";

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Passes this module's configuration to the child, so it runs under the same module
            // settings.
            ctlCBGSListView.ModuleConfiguration = this.ModuleConfiguration;

            if (!IsPostBack)
            {
                FillPortalList();
            }
            
            // The tree is rebuilt on every request, so both the nodes and the restored selection
            // reflect the current data and session.
            buildCATreeView(tvCategories, false);
            // The client handler name is the callback's client ID plus "CategoriesTreeNodeSelect",
            // so the page script must define a function with that name.
            tvCategories.ClientSideOnNodeSelect = TreeViewCallback.ClientID + "CategoriesTreeNodeSelect";

            // The list view is shown only once a category has been chosen.
            if (Session[SelectedCategoriesNode] != null)
            {
                ctlCBGSListView.Visible = true;
            }
        }

        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);

            tvCategories.AppKey = Consts.C_APP_KEY;
            TreeViewCallback.AppKey = Consts.C_APP_KEY;
        }

        private void InitializeComponent()
        {
            this.TreeViewCallback.Callback += new ZalneLix.CB.ComponentArt.Web.UI.CallBack.CallbackEventHandler(this.TreeViewCallback_Callback);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        #region "Categories tree view"
        /// <summary>
        /// Builds nested nodes from flat rows. A self-relation from ClassificationID to ParentID
        /// lets PopulateSubTree walk the children of each root. An empty result leaves the tree
        /// empty and skips the image path and selection steps.
        /// </summary>
        private void buildCATreeView(ZalneLix.CB.ComponentArt.Web.UI.TreeView tv, bool IsAuthorsTree)
        {
            tv.Nodes.Clear();

            DataProvider Provider = DataProvider.Instance();
            SqlDataReader dr = Provider.ClassificationsSelectAll();
            DataSet dsClassification = DotNetNuke.Common.Globals.ConvertDataReaderToDataSet(dr);

            if (dsClassification.Tables[0].Rows.Count==0)
            {
                return;
            }

            foreach (DataRow Row in dsClassification.Tables[0].Rows)
            {
                // ParentID 0 marks a root. Turning it into DBNull lets the relation's foreign key
                // constraint accept the row, since a value of 0 would need a row with
                // ClassificationID 0.
                if (Row["ParentID"].ToString() == "0")
                {
                    Row["ParentID"] = System.DBNull.Value;
                }
            }
            dsClassification.Tables[0].AcceptChanges();

            dsClassification.Relations.Add("NodeRelation", dsClassification.Tables[0].Columns["ClassificationID"], dsClassification.Tables[0].Columns["ParentID"]);

            tv.AutoScroll = false;

            TreeViewNode parentNode;
            foreach (DataRow Row in dsClassification.Tables[0].Rows)
            {
                if (Row.IsNull("ParentID"))
                {
                    parentNode = CreateNode(Row["Name"].ToString(), Row["ClassificationID"].ToString(), "", false, true);
                    tv.Nodes.Add(parentNode);
                    PopulateSubTree(Row, parentNode);
                }
            }
            // The IndexOf check keeps the control path prefix from being added to the image folder
            // URL twice.
            if (tv.LineImagesFolderUrl.IndexOf(this.ControlPath) == -1)
            {
                tv.LineImagesFolderUrl = this.ControlPath + tv.LineImagesFolderUrl;
            }
            String NodeId = "";
            if (Session[SelectedCategoriesNode] != null)
            {
                NodeId = Session[SelectedCategoriesNode].ToString();
            }
            // Restores the last chosen node from the session. Whenever a node ID is stored, the
            // whole tree is expanded, even if no node with that ID is found.
            if (NodeId != "")
            {
                TreeViewNode tn = null;
                tn = tv.FindNodeById(NodeId);
                if (tn != null)
                {
                    tv.SelectedNode = tn;
                    tv.SelectedNode.ExpandAll();

                }
                tv.ExpandAll();
            }
         }

        /// <summary>
        /// Recursively adds one node per child row, depth-first, in row order.
        /// </summary>
        private void PopulateSubTree(DataRow dbRow, ZalneLix.CB.ComponentArt.Web.UI.TreeViewNode node)
        {
            ZalneLix.CB.ComponentArt.Web.UI.TreeViewNode childNode;
            foreach (DataRow Row in dbRow.GetChildRows("NodeRelation"))
            {
                childNode = new TreeViewNode();
                childNode = CreateNode(Row["Name"].ToString(), Row["ClassificationID"].ToString(), "", false, true);
                node.Nodes.Add(childNode);
                PopulateSubTree(Row, childNode);
            }
        }

        private ZalneLix.CB.ComponentArt.Web.UI.TreeViewNode CreateNode(string text, string value, string imageurl, bool expanded, bool ShowCheckBox)
        {
            TreeViewNode childNode = new TreeViewNode();
            childNode.Text = text;
            childNode.ImageUrl = imageurl;
            childNode.Expanded = expanded;
            childNode.Value = value;
            childNode.ShowCheckBox = false;
            return childNode;
        }

        private void SetCheckedNodes(ZalneLix.CB.ComponentArt.Web.UI.TreeViewNode node)
        {
        }
        #endregion

        /// <summary>
        /// The markers are matched with IndexOf, so they count anywhere in the parameter. A save
        /// request returns without rendering anything.
        /// </summary>
        private void TreeViewCallback_Callback(object sender, ZalneLix.CB.ComponentArt.Web.UI.CallBackEventArgs e)
        {
            if (e.Parameter.IndexOf("SAVE_PERMISSIONS") != -1)
            {
                ctlCBGSListView.SaveAllPermisions();
                return;
            }

            if (e.Parameter.IndexOf("PORTAL_ID") == -1)
            {
                // The bare node ID is kept in the session, so later requests and
                // CB_GS_ListView.Page_Load use it.
                Session[SelectedCategoriesNode] = e.Parameter;
            }

            if (e.Parameter.IndexOf("PORTAL_ID") == -1)
            {
                // CategoryId is set before SelectedPortalID because that setter reloads
                // permissions using the category ID.
                ctlCBGSListView.CategoryId = e.Parameter;
                // On the first selection with no portal in the session, the drop-down's value is
                // taken and stored.
                if (Session["SelectedPortalID"] == null)
                {
                    Session["SelectedPortalID"] = ddlPortals.SelectedValue;
                    ctlCBGSListView.SelectedPortalID = Convert.ToInt32(ddlPortals.SelectedValue);
                }
                else
                {
                    ctlCBGSListView.SelectedPortalID = Convert.ToInt32(Session["SelectedPortalID"]);
                }
            }
            else
            {
                // For example, "PORTAL_ID5" gives 5. A portal not in the allowed list causes a
                // return with nothing rendered and no session change.
                int requestedPortalID = Convert.ToInt32(e.Parameter.Replace("PORTAL_ID", String.Empty));
                if (!IsPortalAllowed(requestedPortalID))
                {
                    return;
                }
                ctlCBGSListView.SelectedPortalID = requestedPortalID;
                Session["SelectedPortalID"] = requestedPortalID;
            }

            ctlCBGSListView.Visible = true;
            // Only PlaceHolder1 is rendered into the callback response.
            PlaceHolder1.RenderControl(e.Output);
        }

        private bool IsPortalAllowed(int portalId)
        {
            foreach (DotNetNuke.Entities.Portals.PortalInfo portal in GetAllowedPortals())
            {
                if (portal != null && portal.PortalID == portalId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Superusers get each portal that has at least one role. Other users get portals where
        /// they hold the portal's administrator role. The user is looked up by login name in the
        /// current portal.
        /// </summary>
        private ArrayList GetAllowedPortals()
        {
            PortalController portalController = new PortalController();
            ArrayList Portals = portalController.GetPortals();

            ArrayList PortalAllowed = new ArrayList();

            DotNetNuke.Security.Roles.RoleController roleController = new DotNetNuke.Security.Roles.RoleController();

            DotNetNuke.Entities.Users.UserInfo objUserInfo = DotNetNuke.Entities.Users.UserController.GetUserByName(base.PortalId, this.Context.User.Identity.Name);

            foreach (DotNetNuke.Entities.Portals.PortalInfo portal in Portals)
            {
                ArrayList roleInfos = roleController.GetPortalRoles(portal.PortalID);
                foreach (RoleInfo roleInfo in roleInfos)
                {
                    if (base.UserInfo.IsSuperUser)
                    {
                        PortalAllowed.Add(portal);
                        break;
                    }
                    else if (portal.AdministratorRoleId == roleInfo.RoleID & objUserInfo != null && roleController.GetUserRole(portal.PortalID, objUserInfo.UserID, roleInfo.RoleID) != null)
                    {
                        PortalAllowed.Add(portal);
                        break;
                    }
                }

            }

            // With no qualifying portal, the current portal is returned, so the list is never
            // empty.
            if (PortalAllowed.Count == 0)
            {
                PortalAllowed.Add(portalController.GetPortal(base.PortalId));
            }

            return PortalAllowed;
        }

        private void FillPortalList()
        {
            ArrayList PortalAllowed = GetAllowedPortals();

            ddlPortals.Items.Clear();
            ddlPortals.DataTextField = "PortalName";
            ddlPortals.DataValueField = "PortalID";
            ddlPortals.DataSource = PortalAllowed;
            ddlPortals.DataBind();
            // Selects the first entry. When only one portal is available, it goes into the session
            // right away, so a tree click works without choosing a portal.
            ddlPortals.SelectedIndex = 0;
            ListItem[] OldItem = new ListItem[ddlPortals.Items.Count];
            ddlPortals.Items.CopyTo(OldItem, 0);
            if (ddlPortals.Items.Count == 1)
            {
                Session["SelectedPortalID"] = ddlPortals.SelectedValue;
            }
        }
    }
}
