/*
 * Lets a user browse articles by category inside a DotNetNuke module. It shows a tree of
 * classifications and a grid of the articles in the chosen classification, and it links each
 * article to its edit, view, related-articles and photo pages. The chosen classification is kept
 * in Session under CheckedCategoriesValues. The tree callback writes it, and the grid loader, the
 * URL builders and the permission checks read it. A callback on the tree saves the clicked
 * classification ID, reloads and rebinds the grid, and applies permission-based visibility. It
 * then renders the placeholder back to the client without a full page postback. Grid links post
 * back through custom event targets, which Page_Load sends to redirect handlers.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using DotNetNuke;
using DotNetNuke.Common;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Modules.Actions;
using DotNetNuke.Entities.Users;
using DotNetNuke.Security;
using DotNetNuke.Services.Localization;
using DotNetNuke.Services.Search;
using System.Text;
using DotNetNuke.Entities.Controllers;
using ZalneLix.ContentBuilder.BAL;

using ZalneLix.CB.ComponentArt.Web.UI;
using ComponentArt = ZalneLix.CB.ComponentArt;


namespace ZalneLix.ContentBuilder
{
    /// <summary>
    /// DotNetNuke module control that also supplies a module action menu through IActionable.
    /// </summary>
    public class CB_ArticleBrowser : PortalModuleBase, IActionable
    {
        protected ComponentArt.Web.UI.CallBack tvCategoriesCallback;
        protected ComponentArt.Web.UI.TreeView tvCategories;
        protected ComponentArt.Web.UI.Grid grdArticleList;
        protected ComponentArt.Web.UI.CallBack grdArticleListCallback;
        protected System.Web.UI.WebControls.Panel pnlOptions;
        protected System.Web.UI.WebControls.PlaceHolder PlaceHolder1;
        protected System.Web.UI.WebControls.LinkButton btnAddNewContent;
        protected System.Web.UI.WebControls.Image imgAddNewContent;

        /// <summary>
        /// These four fields are not values. They are Session key names that the handlers share, so
        /// every handler reading or writing a key must use the same field.
        /// </summary>
        private string LastCheckedCategoriesValues = "LastCheckedCategoriesValues";
        private string CheckedCategoriesValues = "CheckedCategoriesValues";
        private string SelectedCategoriesNode = "SelectedCategoriesNode";
        private string CheckedGridItemValue = "CheckedGridItemValue";

        #region Class Events
        /// <summary>
        /// Wires every control and page event to its handler. It must run before base.OnInit,
        /// because the Load handler and the grid events would not fire if they were attached later.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.tvCategoriesCallback.Callback += new ComponentArt.Web.UI.CallBack.CallbackEventHandler(this.tvCategoriesCallback_Callback);
            this.grdArticleListCallback.Callback += new ComponentArt.Web.UI.CallBack.CallbackEventHandler(this.grdArticleListCallback_Callback);
            this.grdArticleList.NeedRebind += new ComponentArt.Web.UI.Grid.NeedRebindEventHandler(this.grdArticleList_NeedRebind);
            this.grdArticleList.NeedDataSource += new ComponentArt.Web.UI.Grid.NeedDataSourceEventHandler(this.grdArticleList_NeedDataSource);
            this.grdArticleList.PageIndexChanged += new ComponentArt.Web.UI.Grid.PageIndexChangedEventHandler(this.grdArticleList_PageIndexChanged);
            this.grdArticleList.SortCommand += new ComponentArt.Web.UI.Grid.SortCommandEventHandler(this.grdArticleList_SortCommand);
            this.grdArticleList.SelectCommand += new ComponentArt.Web.UI.Grid.GridItemEventHandler(this.grdArticleList_SelectCommand);
            this.Load += new System.EventHandler(this.Page_Load);
            this.btnAddNewContent.Click += new System.EventHandler(this.btnAddNewContent_Click);
            this.grdArticleList.ItemCommand += new ComponentArt.Web.UI.Grid.ItemCommandEventHandler(this.grdArticleList_ItemCommand);
            this.grdArticleList.ItemContentCreated += new ComponentArt.Web.UI.Grid.ItemContentCreatedEventHandler(this.grdArticleList_ItemContentCreated);
        }

        protected override void OnInit(EventArgs e)
        {

            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            // The ComponentArt controls each get the same application key after the base init has
            // run.
            base.OnInit(e);

            tvCategories.AppKey = Consts.C_APP_KEY;
            tvCategoriesCallback.AppKey = Consts.C_APP_KEY;
            grdArticleList.AppKey = Consts.C_APP_KEY;
            grdArticleListCallback.AppKey = Consts.C_APP_KEY;
        }


        /// <summary>
        /// On the first request it builds the whole view. On postbacks it only checks the custom
        /// event targets raised by the grid's link buttons.
        /// </summary>
        private void Page_Load(System.Object sender, System.EventArgs e)
        {
            // The initial build runs in this order: settings first, so PageSize and size apply
            // before binding; then the tree; then the grid data read from the Session selection;
            // then the column visibility that depends on the settings.
            if (!IsPostBack)
            {
                pnlOptions.Visible = true;
                loadSettings();
                buildCATreeView(tvCategories, false, true);
                buildGridData();
                grdArticleList.DataBind();

                setVisibilityOfGridColumns();

            }
            else
            {

                // The event target names match the strings that grdArticleList_ItemContentCreated
                // puts in the client onclick handlers. The event argument carries the link
                // button's CommandName, which is then used as the article ID.
                if (Request.Form["__EVENTTARGET"] == "ImageButton_Command")
                    ImageButton_Command(Request.Form["__EVENTARGUMENT"]);

                if (Request.Form["__EVENTTARGET"] == "LinkButton_Command")
                    LinkButton_Command(Request.Form["__EVENTARGUMENT"]);

                if (Request.Form["__EVENTTARGET"] == "LinkButtonView_Command")
                    LinkButtonView_Command(Request.Form["__EVENTARGUMENT"]);


            }


        }

        #endregion

        #region Treeview Methods

        /// <summary>
        /// Rebuilds the classification tree from every classification row. It links rows by a
        /// self-relation on the DataSet and then restores the node selected in Session, if there is
        /// one.
        /// </summary>
        private void buildCATreeView(ComponentArt.Web.UI.TreeView tv, bool isAuthorsTree, bool showCheckBox)
        {
            // Clearing first lets this method run again on the same tree, as
            // grdArticleList_NeedDataSource does, without adding duplicate nodes.
            tv.Nodes.Clear();
            DataProvider objDataLayer = DataProvider.Instance();
            SqlDataReader reader = objDataLayer.ClassificationsSelectAll();
            System.Data.DataSet dataSet = DotNetNuke.Common.Globals.ConvertDataReaderToDataSet(reader);

            if (dataSet.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dbRow in dataSet.Tables[0].Rows)
                {
                    // A ParentID of 0 marks a top-level row. Turning it into DBNull lets the
                    // relation below treat the row as a root instead of looking for a parent with
                    // ID 0.
                    if (dbRow["ParentID"].ToString() == "0")
                        dbRow["ParentID"] = System.DBNull.Value;
                }
                // AcceptChanges commits the DBNull edits, so the rows are no longer marked as
                // modified once the relation is built.
                dataSet.Tables[0].AcceptChanges();

                // The parent/child relation requires ClassificationID values to be unique. Every
                // non-null ParentID must also match some ClassificationID in the same table, or
                // adding the relation throws.
                dataSet.Relations.Add("NodeRelation", dataSet.Tables[0].Columns["ClassificationID"], dataSet.Tables[0].Columns["ParentID"]);
                tv.AutoScroll = false;
                ComponentArt.Web.UI.TreeViewNode BaseNode;
                foreach (DataRow rootRow in dataSet.Tables[0].Rows)
                {
                    // Only root rows start a branch here. Each child is reached recursively
                    // through populateSubTree, so no row is added twice.
                    if (rootRow.IsNull("ParentID"))
                    {
                        // Root nodes never get a checkbox. The showCheckBox argument applies only
                        // to child nodes.
                        BaseNode = createNode(
                            TreeViewUtils.BuildNodeName(rootRow, isAuthorsTree),
                            rootRow["ClassificationID"].ToString(),
                            "",
                            false,
                            false);

                        tv.Nodes.Add(BaseNode);
                        populateSubTree(rootRow, BaseNode, isAuthorsTree, showCheckBox);
                    }
                }
                // The IndexOf check adds the control path prefix only once. Without it, rebuilding
                // the tree would stack the prefix, for example ControlPath + ControlPath + folder.
                if (tv.LineImagesFolderUrl.IndexOf(ControlPath) == -1)
                    tv.LineImagesFolderUrl = ControlPath + tv.LineImagesFolderUrl;

                string selectedNodeId = "";
                // Restores the selected node saved in Session and expands it. If the session holds
                // no ID, or the ID is no longer in the tree, nothing is selected.
                if (Session[SelectedCategoriesNode] != null)
                    selectedNodeId = Session[SelectedCategoriesNode].ToString();
                if (selectedNodeId != "")
                {
                    ComponentArt.Web.UI.TreeViewNode selectedNode = null;
                    selectedNode = tv.FindNodeById(selectedNodeId);
                    if (selectedNode != null)
                    {
                        tv.SelectedNode = selectedNode;
                        tv.SelectedNode.ExpandAll();
                    }
                }
            }
        }

        /// <summary>
        /// Depth-first recursion: it adds each child row of dbRow under the given node and then
        /// descends into that child. It stops at rows that have no child rows.
        /// </summary>
        private void populateSubTree(DataRow dbRow, ComponentArt.Web.UI.TreeViewNode node, bool isAuthorsTree, bool showCheckBox)
        {
            ComponentArt.Web.UI.TreeViewNode childNode;
            foreach (DataRow childRow in dbRow.GetChildRows("NodeRelation"))
            {
                childNode = createNode(
                    TreeViewUtils.BuildNodeName(childRow, isAuthorsTree),
                    childRow["ClassificationID"].ToString(),
                    "",
                    false,
                    showCheckBox);

                node.Nodes.Add(childNode);
                populateSubTree(childRow, childNode, isAuthorsTree, showCheckBox);
            }

        }


        /// <summary>
        /// Creates a new node for the treeView control
        /// </summary>
        private ComponentArt.Web.UI.TreeViewNode createNode(string text, string value, string imageurl, bool expanded, bool showCheckBox)
        {
            // The node's Value holds the classification ID as a string, and FindNodeById and the
            // tree callback rely on that ID. The Text comes from TreeViewUtils.BuildNodeName.
            ComponentArt.Web.UI.TreeViewNode newNode = new ComponentArt.Web.UI.TreeViewNode();

            newNode.Text = text;
            newNode.ImageUrl = imageurl;
            newNode.Expanded = expanded;
            newNode.Value = value;
            newNode.ShowCheckBox = showCheckBox;

            return newNode;

        }
        #endregion
        #region Grid Methods

        /// <summary>
        /// Supplies fresh data whenever the grid asks for it. buildGridData already assigns the
        /// DataSource, so the assignment here simply repeats that. The tree is rebuilt too, so that
        /// it matches the current Session selection.
        /// </summary>
        private void grdArticleList_NeedDataSource(object sender, EventArgs e)
        {
            grdArticleList.DataSource = buildGridData();
            buildCATreeView(tvCategories, false, true);
        }

        /// <summary>
        /// Rebinding after paging or sorting makes the grid pull data again through NeedDataSource.
        /// </summary>
        private void grdArticleList_NeedRebind(object sender, System.EventArgs e)
        {
            grdArticleList.DataBind();
        }

        private void grdArticleList_PageIndexChanged(object sender, GridPageIndexChangedEventArgs e)
        {
            // Only the page index is stored here. The data is reloaded when the grid raises
            // NeedRebind.
            grdArticleList.CurrentPageIndex = e.NewIndex;
        }

        private void grdArticleList_ItemCommand(object sender, GridItemCommandEventArgs e)
        {
            // The clicked control is cast to LinkButton, and its CommandName becomes the AutoId
            // value in the edit URL.
            Response.Redirect(EditUrl("AutoId", ((System.Web.UI.WebControls.LinkButton)e.Control).CommandName, "Edit"));
        }

        /// <summary>
        /// Redirects to the page that holds the portal's FullView module. The URL carries the
        /// selected row's ArticleId, this module's ID and the current classification. If no
        /// FullView module is found, nothing happens.
        /// </summary>
        private void grdArticleList_SelectCommand(object sender, GridItemEventArgs e)
        {
            ModuleController MObj = new ModuleController();
            ModuleInfo moduleInfo = MObj.GetModuleByDefinition(PortalId, "ZalneLix.CB.FullView");
            string retUrl = "";

            if (moduleInfo != null)
            {
                ArrayList classificationIdList;
                if (Session[CheckedCategoriesValues] != null)
                {
                    classificationIdList = (ArrayList)Session[CheckedCategoriesValues];
                }
                else
                {
                    classificationIdList = new ArrayList();
                }
                // The checked classification IDs are joined with commas. With no selection the
                // value becomes "-1", so the target page gets an explicit "no category" value.
                string[] stringArray = (string[])classificationIdList.ToArray(System.Type.GetType("System.String"));
                string classificationId = String.Join(",", stringArray);

                if (classificationId.Equals(String.Empty))
                    classificationId = "-1";
                int cId = int.Parse(classificationId);

                // With friendly URLs, each key and value is passed as separate array items.
                // Otherwise each item is a single "key=value" string. The same split appears in
                // every URL builder in this control.
                if (DotNetNuke.Entities.Host.Host.UseFriendlyUrls)
                {
                    retUrl += Globals.NavigateURL(moduleInfo.TabID, "", new string[] { 
                        "ArticleID" , e.Item["ArticleId"].ToString(),
                        Consts.C_CB_MODULE_ID, ModuleId.ToString(),
                        Consts.CB_ART_CLASSIFICATION_ID_PARAMETER, cId.ToString()} );
                }
                else
                {
                    retUrl += Globals.NavigateURL(moduleInfo.TabID, "", new string[] { 
                        "ArticleID=" + e.Item["ArticleId"],
                        Consts.C_CB_MODULE_ID + "=" + ModuleId,
                        Consts.CB_ART_CLASSIFICATION_ID_PARAMETER  + "=" + cId} );

                }

                Response.Redirect(retUrl);
            }
        }

        private void grdArticleList_SortCommand(object sender, GridSortCommandEventArgs e)
        {
            // Only the sort expression is stored here. The rebind that follows reloads the data.
            grdArticleList.Sort = e.SortExpression;
        }

        /// <summary>
        /// Reads the checkbox setting "chk" + name. It returns true only when the stored string
        /// equals true.ToString(), which is "True". Any other stored value gives false, and a
        /// missing setting gives defaultReturn.
        /// </summary>
        private bool checkVisibility(string name, bool defaultReturn)
        {
            if (Settings["chk" + name] != null)
            {
                if (Settings["chk" + name].ToString() == true.ToString())
                    return true;
                else
                    return false;
            }
            else
            {
                return defaultReturn;
            }

        }

        /// <summary>
        /// Shows or hides grid columns based on module settings. Each setting key that starts with
        /// "txt" names a column, and the matching "chk" setting decides whether that column is
        /// visible.
        /// </summary>
        private void setVisibilityOfGridColumns()
        {
            ArrayList settingsArrayList = new ArrayList();
            System.Collections.IDictionaryEnumerator enume = Settings.GetEnumerator();
            while (enume.MoveNext())
            {
                // The column name is whatever follows "txt". For example, the key "txtFeatured"
                // yields "Featured", and checkVisibility then reads "chkFeatured".
                if (enume.Key.ToString().Substring(0, 3) == "txt")
                {
                    string colName = enume.Key.ToString().Substring(3);
                    bool colVisible = checkVisibility(colName, false);
                    foreach (GridColumn column in grdArticleList.Levels[0].Columns)
                    {
                        // Columns with a server template are matched by template ID: "st" is
                        // replaced by "Is", the result is lowercased, and the code checks whether
                        // it contains the name. For example, "stFeatured" becomes "isfeatured",
                        // which matches "featured". Columns without a template are matched by
                        // DataField, and that match is case-sensitive.
                        if (column.DataCellServerTemplateId != string.Empty)
                        {
                            if (column.DataCellServerTemplateId.Replace("st", "Is").ToLower().IndexOf(colName.ToLower()) > -1)
                            {
                                column.Visible = colVisible;
                            }
                        }
                        else
                        {
                            if (column.DataField.IndexOf(colName) > -1)
                            {
                                column.Visible = colVisible;
                            }
                        }
                        if (checkVisibility(colName, false))
                        {
                            SettingsObject so = new SettingsObject(enume.Key.ToString(), enume.Value.ToString());
                            settingsArrayList.Add(so);
                        }
                    }

                }
            }
            // The photo gallery link column ("linkButtonPhotos") is hidden or shown by a global CB
            // setting, apart from the per-module settings above.
            bool galEnabled = ZalneLix.ContentBuilder.Utilities.CBSettings.GetSettingValueBool("EnableAddingGalleryToArticles");
            foreach (GridColumn column in grdArticleList.Levels[0].Columns)
            {
                if (column.DataCellServerTemplateId != string.Empty && column.DataCellServerTemplateId == "linkButtonPhotos")
                {
                    column.Visible = galEnabled;
                }
            }

        }

        /// <summary>
        /// Loads the articles for the checked classifications. It binds them as the grid's
        /// DataSource and also returns them for NeedDataSource.
        /// </summary>
        private DataTable buildGridData()
        {
            ArrayList classificationIdList = new ArrayList();
            if (Session[CheckedCategoriesValues] != null)
            {
                classificationIdList = (ArrayList)Session[CheckedCategoriesValues];
            }
            string[] stringArray = (string[])classificationIdList.ToArray(System.Type.GetType("System.String"));
            string classificationId = String.Join(",", stringArray);

            // "-1" is sent to the data layer when nothing is checked, for example on a first visit
            // before any tree click.
            if (classificationId.Equals(String.Empty))
                classificationId = "-1";

            DataProvider objDataLayer = DataProvider.Instance();
            // The article list call passes the comma-joined IDs, a true flag, the portal and the
            // current user, so the rows returned can depend on who is viewing.
            SqlDataReader articlesReader = objDataLayer.ZalneLix_CB_ArticlesListByCategory(
                classificationId,
                true,
                PortalId,
                UserId);
            DataTable articlesTable = DotNetNuke.Common.Globals.ConvertDataReaderToDataTable(articlesReader);

            grdArticleList.DataSource = articlesTable;

            return articlesTable;
        }
        #endregion

        #region CALLBACKS

        /// <summary>
        /// Runs when a tree node is clicked, and e.Parameter holds that node's classification ID.
        /// The order matters: the Session selection is written before buildGridData, because
        /// buildGridData reads it.
        /// </summary>
        private void tvCategoriesCallback_Callback(object sender, CallBackEventArgs e)
        {

            ArrayList classificationIdList = null;
            ArrayList tempClassificationIdList = new ArrayList();
            // Settings are loaded again so that PageSize, width and height apply to the grid being
            // rendered in this callback.
            loadSettings();

            classificationIdList = new ArrayList();
            // The selection is replaced with a list holding only the clicked ID, so just one
            // classification is active at a time. SetCheckedNodes then marks it in the tree.
            classificationIdList.Add(e.Parameter);
            TreeViewNodeCollection treeViewNodes = tvCategories.Nodes;
            TreeViewUtils.SetCheckedNodes(classificationIdList, ref treeViewNodes);


            Session[CheckedCategoriesValues] = classificationIdList;
            Session[LastCheckedCategoriesValues] = tempClassificationIdList;
            tvCategories.ExpandAll();

            buildGridData();
            grdArticleList.DataBind();
            setVisibilityOfGridColumns();

            // The same ID, as an integer, drives the permission checks below. The add button and
            // icon are shown only to superusers or to users with add-article rights on this
            // classification.
            int catid = Convert.ToInt32(e.Parameter);

            //article settings
            bool showSettings = false;
            ZalneLix_CB_PermissionsController lController = new ZalneLix_CB_PermissionsController();
            ArrayList gridArrayList = lController.GetItemsByUser("C_PERM_ADDNEWARTICLE_ROLES", catid, PortalId, UserId);
            showSettings = UserInfo.IsSuperUser || gridArrayList.Count > 0;

            btnAddNewContent.Visible = showSettings;
            imgAddNewContent.Visible = showSettings;

            // Hides or shows the Approved and Published columns depending on the user's approve
            // and publish rights for this classification.
            MakeGridColumnInvisible(null, "Approved", "C_PERM_APPROVEARTICLES_ROLES", catid);
            MakeGridColumnInvisible(null, "Published", "C_PERM_PUBLISHARTICLES_ROLES", catid);

            // Only PlaceHolder1 is rendered into the callback output, and the client replaces its
            // area with that markup.
            PlaceHolder1.RenderControl(e.Output);
        }

        /// <summary>
        /// Toggles the stored grid item. The same value sent twice, for example "12" and then "12",
        /// clears it. An empty parameter also clears it, and any other value replaces it.
        /// </summary>
        private void grdArticleListCallback_Callback(object sender, CallBackEventArgs e)
        {
            string lastCheckedItemValue = "";
            if (Session[CheckedGridItemValue] != null)
                lastCheckedItemValue = (string)Session[CheckedGridItemValue];

            if ((lastCheckedItemValue.Equals(e.Parameter) || e.Parameter.Equals(String.Empty)))
            {
                Session.Remove(CheckedGridItemValue);
            }
            else
            {
                Session[CheckedGridItemValue] = e.Parameter;
            }
        }

        #region Command Buttons

        /// <summary>
        /// Redirects to the content edit control for a new article. CatId is the first checked
        /// classification, or empty when the Session holds no list.
        /// </summary>
        protected void btnAddNewContent_Click(Object sender, EventArgs e)
        {
            string url = String.Empty;
            string catid = String.Empty;

            ArrayList classificationIdList = (ArrayList)Session[CheckedCategoriesValues];

            if (classificationIdList != null)
                catid = classificationIdList[0].ToString();


            url = EditUrl("CatId", catid, Consts.CB_ART_CONTENT_EDIT);

            Response.Redirect(url);
        }


        /// <summary>
        /// Attaches client onclick handlers to the "lb" and "lb2" buttons in each grid cell. They
        /// post back with the custom event targets that Page_Load checks, and the button's
        /// CommandName is the argument.
        /// </summary>
        public void grdArticleList_ItemContentCreated(object sender, GridItemContentCreatedEventArgs args)
        {
            LinkButton lb = (LinkButton)args.Content.FindControl("lb");
            if (lb != null)
            {
                lb.Attributes.Add("onclick", "return myDoPostback('LinkButton_Command','" + lb.CommandName + "')");
            }
            LinkButton lb2 = (LinkButton)args.Content.FindControl("lb2");
            if (lb2 != null)
            {
                lb2.Attributes.Add("onclick", "return myDoPostback_View('LinkButtonView_Command','" + lb2.CommandName + "')");
            }

        }
        /// <summary>
        /// Writes the HTML-encoded command into the response.
        /// </summary>
        protected void ImageButton_Command(string command)
        {
            Response.Write("<br/>[ImageButton_Command] :'" + Server.HtmlEncode(command) + "' issued.");
        }

        /// <summary>
        /// Builds the edit URL for the article ID in command, within the first checked category.
        /// The true argument to Redirect ends the response right after the redirect.
        /// </summary>
        protected void LinkButton_Command(string command)
        {
            string catid = string.Empty;
            ArrayList classificationIdList;
            if (Session[CheckedCategoriesValues] != null)
            {
                classificationIdList = (ArrayList)Session[CheckedCategoriesValues];
                if (classificationIdList.Count > 0)
                {
                    catid = classificationIdList[0].ToString();
                }
            }
            string retUrl = String.Empty;
            if (DotNetNuke.Entities.Host.Host.UseFriendlyUrls)
            {
                retUrl += EditUrl("CatId", catid, Consts.CB_ART_CONTENT_EDIT, new string[] { 
                    "ArticleID", command} );
            }
            else
            {
                retUrl += EditUrl("CatId", catid, Consts.CB_ART_CONTENT_EDIT, new string[] { 
                    "ArticleID=" + command} );
            }
            Response.Redirect(retUrl, true);
        }

        /// <summary>
        /// Works like grdArticleList_SelectCommand, but the article ID comes from the postback
        /// argument instead of a grid row.
        /// </summary>
        protected void LinkButtonView_Command(string command)
        {
            ModuleController MObj = new ModuleController();
            ModuleInfo moduleInfo = MObj.GetModuleByDefinition(PortalId, "ZalneLix.CB.FullView");
            string retUrl = "";

            if (moduleInfo != null)
            {
                ArrayList classificationIdList;
                if (Session[CheckedCategoriesValues] != null)
                {
                    classificationIdList = (ArrayList)Session[CheckedCategoriesValues];
                }
                else
                {
                    classificationIdList = new ArrayList();
                }
                string[] stringArray = (string[])classificationIdList.ToArray(System.Type.GetType("System.String"));
                string classificationId = String.Join(",", stringArray);

                if (classificationId.Equals(String.Empty))
                    classificationId = "-1";
                int cId = int.Parse(classificationId);

                if (DotNetNuke.Entities.Host.Host.UseFriendlyUrls)
                {
                    retUrl += Globals.NavigateURL(moduleInfo.TabID, "", new string[] { 
                        "ArticleID" , command,
                        Consts.C_CB_MODULE_ID, ModuleId.ToString(),
                        Consts.CB_ART_CLASSIFICATION_ID_PARAMETER, cId.ToString()} );
                }
                else
                {
                    retUrl += Globals.NavigateURL(moduleInfo.TabID, "", new string[] { 
                        "ArticleID=" + command,
                        Consts.C_CB_MODULE_ID + "=" + ModuleId,
                        Consts.CB_ART_CLASSIFICATION_ID_PARAMETER  + "=" + cId} );

                }

                Response.Redirect(retUrl);
            }
        }

        /// <summary>
        /// Unlike the other builders, this one always uses the "key=value" form and adds no
        /// classification. It returns an empty string when the portal has no FullView module.
        /// </summary>
        protected string ReturnArticleViewUrl(string command)
        {
            ModuleController MObj = new ModuleController();
            ModuleInfo moduleInfo = MObj.GetModuleByDefinition(PortalId, "ZalneLix.CB.FullView");

            string retUrl = "";
            if (moduleInfo != null)
            {
                retUrl += Globals.NavigateURL(moduleInfo.TabID, "", new string[] { 
                    "ArticleID=" + command,
                    Consts.C_CB_MODULE_ID + "=" + ModuleId});

            }
            return retUrl;
        }

        /// <summary>
        /// Returns the related-articles edit URL for an article, scoped to the first checked
        /// category, or to an empty CatId if there is none.
        /// </summary>
        protected string ReturnRelatedArticleManageUrl(string command)
        {
            string catid = string.Empty;
            ArrayList classificationIdList;
            if (Session[CheckedCategoriesValues] != null)
            {
                classificationIdList = (ArrayList)Session[CheckedCategoriesValues];
                if (classificationIdList.Count > 0)
                {
                    catid = classificationIdList[0].ToString();
                }
            }
            string retUrl = string.Empty;
            if (DotNetNuke.Entities.Host.Host.UseFriendlyUrls)
            {
                retUrl += EditUrl("CatId", catid, Consts.CB_ART_RELATED_ARTICLES, new string[] { 
                    "ArticleID" , command} );
            }
            else
            {
                retUrl += EditUrl("CatId", catid, Consts.CB_ART_RELATED_ARTICLES, new string[] { 
                    "ArticleID=" + command} );
            }
            return retUrl;
        }

        /// <summary>
        /// Returns the article photos edit URL, following the same CatId rule as the other edit URL
        /// builders.
        /// </summary>
        protected string ReturnArticlePhotosUrl(string command)
        {
            string catid = string.Empty;
            ArrayList classificationIdList;
            if (Session[CheckedCategoriesValues] != null)
            {
                classificationIdList = (ArrayList)Session[CheckedCategoriesValues];
                if (classificationIdList.Count > 0)
                {
                    catid = classificationIdList[0].ToString();
                }
            }
            string retUrl = string.Empty;
            if (DotNetNuke.Entities.Host.Host.UseFriendlyUrls)
            {
                retUrl += EditUrl("CatId", catid, Consts.CB_ART_PHOTOS, new string[] { 
                    "ArticleID" , command} );
            }
            else
            {
                retUrl += EditUrl("CatId", catid, Consts.CB_ART_PHOTOS, new string[] { 
                    "ArticleID=" + command} );
            }
            return retUrl;
        }

        /// <summary>
        /// Returns the content edit URL. It gives the same result that LinkButton_Command redirects
        /// to, but returns it for use in markup instead of redirecting.
        /// </summary>
        protected string ReturnArticleEditUrl(string command)
        {
            string catid = string.Empty;
            ArrayList classificationIdList;
            if (Session[CheckedCategoriesValues] != null)
            {
                classificationIdList = (ArrayList)Session[CheckedCategoriesValues];
                if (classificationIdList.Count > 0)
                {
                    catid = classificationIdList[0].ToString();
                }
            }
            string retUrl = string.Empty;
            if (DotNetNuke.Entities.Host.Host.UseFriendlyUrls)
            {
                retUrl += EditUrl("CatId", catid, Consts.CB_ART_CONTENT_EDIT, new string[] { 
                    "ArticleID" , command} );
            }
            else
            {
                retUrl += EditUrl("CatId", catid, Consts.CB_ART_CONTENT_EDIT, new string[] { 
                    "ArticleID=" + command} );
            }
            return retUrl;
        }
        #endregion
        #endregion

        #region Optional Interfaces

        /// <summary>
        /// Adds one menu action that opens the ModuleOptions edit control. It uses the localized
        /// SettingsAction text and requires edit access.
        /// </summary>
        public ModuleActionCollection ModuleActions
        {
            get
            {
                ModuleActionCollection Actions = new ModuleActionCollection();
                Actions.Add(GetNextActionID(),
                    Localization.GetString("SettingsAction.Text", this.LocalResourceFile),
                    "Edit",
                    "",
                    "",
                    EditUrl("ModuleOptions"),
                    false,
                    SecurityAccessLevel.Edit,
                    true,
                    false);
                return Actions;
            }
        }

        #endregion

        #region Misc. Methods

        /// <summary>
        /// Applies module settings to the grid. Each value falls back on its own: page size 15,
        /// width 500 and height 300 pixels.
        /// </summary>
        private void loadSettings()
        {
            try
            {
                try
                {
                    // A missing setting makes ToString throw, and a non-numeric one makes
                    // int.Parse throw. Both cases fall through to 15.
                    grdArticleList.PageSize = int.Parse(Settings[Consts.CB_SETTINGS_PAGESIZE].ToString());

                }
                catch
                {
                    grdArticleList.PageSize = 15;
                }
                try
                {
                    //check if setting exists
                    if (Settings["width"] != null)
                    {
                        // The Unit string constructor accepts values such as "600px" or "80%". A
                        // string it cannot parse throws and falls back to 500.
                        grdArticleList.Width = new System.Web.UI.WebControls.Unit((string)Settings["width"]);
                    }
                    else
                    {
                        grdArticleList.Width = new System.Web.UI.WebControls.Unit(500);
                    }

                }
                catch
                {
                    grdArticleList.Width = new System.Web.UI.WebControls.Unit(500);
                }
                try
                {
                    //check if setting exists
                    if (Settings["height"] != null)
                    {
                        grdArticleList.Height = new System.Web.UI.WebControls.Unit((string)Settings["height"]);
                    }
                    else
                    {
                        grdArticleList.Height = new System.Web.UI.WebControls.Unit(300);
                    }

                }
                catch
                {
                    grdArticleList.Height = new System.Web.UI.WebControls.Unit(300);
                }
            }
            catch
            {
                grdArticleList.Width = new System.Web.UI.WebControls.Unit(500);
            }
        }

        /// <summary>
        /// Only the exact string "1" counts as visible.
        /// </summary>
        protected bool ColumnVisible(string val)
        {
            if (val == "1")
                return true;
            else
                return false;
        }

        /// <summary>
        /// Shows the first column whose DataField matches columnName, ignoring case, or whose
        /// EditCellServerTemplateId contains it, but only if the user has permissionName on the
        /// classification. For "Approved" and "Published", only the edit template match applies.
        /// </summary>
        private void MakeGridColumnInvisible(GridLevel level, string columnName, string permissionName, int classifficationId)
        {
            foreach (GridColumn column in grdArticleList.Levels[0].Columns)
            {
                if ((column.DataField.ToUpper().Equals(columnName.ToUpper()) && columnName != "Approved" && columnName != "Published") || column.EditCellServerTemplateId.IndexOf(columnName) != -1)
                {
                    ZalneLix_CB_PermissionsController lController = new ZalneLix_CB_PermissionsController();
                    ArrayList gridArrayList = lController.GetItemsByUser(permissionName, classifficationId, PortalId, UserId);
                    bool showSettings = UserInfo.IsSuperUser || gridArrayList.Count > 0;
                    column.Visible = showSettings;
                    break;
                }
            }
        }

        /// <summary>
        /// Reports whether the user may publish in the first checked classification. It returns
        /// false when no classification is checked.
        /// </summary>
        protected bool PublishedVisibleIcon()
        {
            bool retVal = false;

            if (Session[CheckedCategoriesValues] != null)
            {
                ArrayList classificationIdList = (ArrayList)Session[CheckedCategoriesValues];
                if (classificationIdList.Count > 0)
                {
                    ZalneLix_CB_PermissionsController lController = new ZalneLix_CB_PermissionsController();
                    ArrayList gridArrayList = lController.GetItemsByUser("C_PERM_PUBLISHARTICLES_ROLES", Convert.ToInt32(classificationIdList[0]), PortalId, UserId);
                    retVal = UserInfo.IsSuperUser || gridArrayList.Count > 0;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Convert.ToBoolean takes "True" or "False" in any letter case and treats null as false. A
        /// true value returns the featured icon, and anything else returns a blank placeholder
        /// image. The image helpers below follow the same pattern.
        /// </summary>
        protected string FeaturedImagePath(string visible)
        {

            string imgPath = "images/Empty_white.GIF";

            if (Convert.ToBoolean(visible))
            {
                imgPath = "images/featured.gif";
            }

            return imgPath;
        }

        /// <summary>
        /// Returns the "new" icon when the flag is true and the blank image otherwise.
        /// </summary>
        protected string NewImagePath(string visible)
        {
            string imgPath = "images/Empty_white.GIF";


            if (Convert.ToBoolean(visible))
            {
                imgPath = "images/new.gif";
            }

            return imgPath;
        }

        /// <summary>
        /// Returns the approved icon when the flag is true and the blank image otherwise.
        /// </summary>
        protected string ApprovedImagePath(string visible)
        {

            string imgPath = "images/Empty_white.GIF";
            if (Convert.ToBoolean(visible))
            {
                imgPath = "images/approve.gif";
            }

            return imgPath;
        }

        /// <summary>
        /// Returns the security roles icon when the flag is true and the blank image otherwise.
        /// </summary>
        protected string RequiredAuthImagePath(string visible)
        {
            string imgPath = "images/Empty_white.GIF";

            if (Convert.ToBoolean(visible))
            {
                imgPath = "images/icon_securityroles_16px.gif";
            }

            return imgPath;
        }

        /// <summary>
        /// Returns the published icon when the flag is true and the blank image otherwise.
        /// </summary>
        protected string PublishedImagePath(string visible)
        {
            string imgPath = "images/Empty_white.GIF";


            if (Convert.ToBoolean(visible))
            {
                imgPath = "images/publish.gif";
            }

            return imgPath;
        }

        /// <summary>
        /// Decodes HTML entities in the stored title before it is displayed.
        /// </summary>
        protected string ReturnArticleTitle(string pTitle)
        {
            return Server.HtmlDecode(pTitle);
        }

        #endregion
    }
}
