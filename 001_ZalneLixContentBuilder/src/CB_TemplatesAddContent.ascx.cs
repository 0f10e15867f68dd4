/*
 * Edits one content template over several requests that share state in the session. On the first
 * load, Page_Load fills the portal and role lists, then stores an ArticleTemplateXML under
 * C_SESSION_TEMPLATE_OBJECT, either built new or parsed from the stored template body. It also
 * stores that template's id under C_SESSION_TEMPLATE_ID and every template column under
 * SESSION_COLUMNS_ALL. Tab moves, tab deletes and per-portal role choices change only that session
 * object, while TemplatePortalId records which portal's roles the list box shows. Update copies
 * the role selection into the object and saves its XML through the templates controller; Update,
 * Cancel and Delete all clear the session keys before redirecting.
 */
namespace ZalneLix.ContentBuilder {
    using System;
    using System.Collections;
    using System.Web.UI.WebControls;
    using DotNetNuke;
    using DotNetNuke.Common.Utilities;
    using DotNetNuke.Entities.Portals;
    using DotNetNuke.Entities.Modules;
    using DotNetNuke.Security.Roles;
    using DotNetNuke.Services.Mail;
    using DotNetNuke.Services.Localization;
    using DotNetNuke.UI.Skins.Controls;
    using DotNetNuke.UI.Skins;
    using DotNetNuke.Services.Exceptions;

    /// <summary>
    ///		Summary description for CB_TemplatesAddContentEdit.
    /// </summary>
    public class CB_TemplatesAddContentEdit : PortalModuleBase {
        /// <summary>
        /// Holds -1 for a template not yet stored, so SaveTemplate calls Add, and cmdDelete skips
        /// the database. Otherwise it holds the numeric id from the query string. A field
        /// initializer runs on every request, so Page_Load has to set this again on each postback.
        /// </summary>
        int TemplateID = -1;
        /// <summary>
        /// Set only by SaveTemplate's catch block. It lets cmdUpdate_Click stay on the page with
        /// the session intact, so the error message shows and the edits are kept.
        /// </summary>
        bool saveFailed = false;


        //***********************  Form Functions independant from Edit module  **************************//
        private void Page_Load(object sender, System.EventArgs e) {

            // These texts are assigned on every request, postbacks included.
            reqTemplateName.Text = Localization.GetString("reqTemplateNameText", this.LocalResourceFile);
            reqTemplateName.ErrorMessage = Localization.GetString("reqTemplateNameError", this.LocalResourceFile);

            // A value other than "<new>" goes through Convert.ToInt32, which throws
            // FormatException for text that is not a number.
            if (Request["CB_TEMPLATE_ID"] != null && Request["CB_TEMPLATE_ID"] != "<new>")
                TemplateID = Convert.ToInt32(Request["CB_TEMPLATE_ID"]);

            if (!IsPostBack) {
                // bindPortals must run first, because bindData reads _ddlPortals.SelectedValue to
                // choose which portal's roles to load.
                this.bindPortals();
                this.bindData();

                //Store URL Referrer to return to portal
                try {
                    // UrlReferrer is null when the browser sends no referrer. The resulting
                    // NullReferenceException is caught below, and an empty string is stored
                    // instead.
                    ViewState["UrlReferrer"] = Request.UrlReferrer.ToString();
                } catch {
                    ViewState["UrlReferrer"] = "";
                }

                if (Request["CB_TEMPLATE_ID"] != null) {
                    ArticleTemplateXML tml;
                    if (Request["CB_TEMPLATE_ID"].ToString() == "<new>") {
                        // The template object is built when the session holds none or holds
                        // another template's, so returning from the tab edit page keeps the
                        // unsaved tabs and roles already in the session.
                        if (Session["C_SESSION_TEMPLATE_OBJECT"] == null || !Equals(Session["C_SESSION_TEMPLATE_ID"], -1)) {
                            string MainTabName = Localization.GetString("MainTabName", base.LocalResourceFile);
                            string ApproveTabName = Localization.GetString("ApproveTabName", base.LocalResourceFile);
                            // A new template starts from two localized tab names: the main tab and
                            // the approve tab.
                            tml = new ArticleTemplateXML(MainTabName, ApproveTabName);
                            Session.Add("C_SESSION_TEMPLATE_OBJECT", tml);
                            Session["C_SESSION_TEMPLATE_ID"] = -1;

                            BAL.ZalneLix_CB_TemplateColumnsController templateColumnsController = new BAL.ZalneLix_CB_TemplateColumnsController();
                            // HttpSessionState.Add overwrites an existing key, so this replaces
                            // any column list left from an earlier template.
                            Session.Add("SESSION_COLUMNS_ALL", templateColumnsController.GetAll());
                        }
                    }
                    else {
                        TemplateID = Convert.ToInt32(Request["CB_TEMPLATE_ID"]);
                        BAL.ZalneLix_CB_TemplatesController templatesController = new BAL.ZalneLix_CB_TemplatesController();
                        BAL.ZalneLix_CB_TemplatesInfo templateInfo = templatesController.GetItem(TemplateID);

                        // The same rule applies as for a new template. The object is rebuilt from
                        // the database only when the session holds none, or holds another
                        // template's id. An unsaved session copy of this template wins over the
                        // stored body, but the name and description text boxes below are always
                        // reloaded from the database.
                        if (Session["C_SESSION_TEMPLATE_OBJECT"] == null || !Equals(Session["C_SESSION_TEMPLATE_ID"], TemplateID)) {
                            tml = new ArticleTemplateXML(templateInfo.TemplateBody);
                            Session.Add("C_SESSION_TEMPLATE_OBJECT", tml);
                            Session["C_SESSION_TEMPLATE_ID"] = TemplateID;

                            BAL.ZalneLix_CB_TemplateColumnsController templateColumnsController = new BAL.ZalneLix_CB_TemplateColumnsController();
                            Session.Add("SESSION_COLUMNS_ALL", templateColumnsController.GetAll());
                        }
                        this.txtTemplateName.Text = templateInfo.TemplateName;
                        this.txtDescTemplate.Text = templateInfo.TemplateDescription;
                    }
                }



                // Roles are selected a second time here. bindData ran before this request placed
                // the template in the session, so it may have used a missing or stale object.
                this.selectRoles((ArticleTemplateXML)Session["C_SESSION_TEMPLATE_OBJECT"]);

                // GetTabs needs the session template, which is set by this point unless
                // CB_TEMPLATE_ID was absent from the request.
                GetTabs();

                // No Guid is passed, unlike TabEditURL, so the tab edit control opens without a
                // tab to edit.
                cmdAddNewTab.NavigateUrl = this.EditUrl("CB_TemplatesAddContentTabEdit");
            }
        }

        /// <summary>
        /// Setup the portals drop down.
        /// </summary>
        private void bindPortals() {
            PortalController pc = new PortalController();
            ArrayList portals = pc.GetPortals();

            // Clearing the items first keeps a second call from appending duplicate portals.
            _ddlPortals.Items.Clear();
            _ddlPortals.DataTextField = "PortalName";
            _ddlPortals.DataValueField = "PortalID";
            _ddlPortals.DataSource = portals;
            _ddlPortals.DataBind();

            // The session keeps the selected portal id as a string. saveCurrentPortalRoles later
            // reads it to learn which portal the selected list items belong to.
            Session["TemplatePortalId"] = _ddlPortals.SelectedValue;
        }

        private void bindData() {
            int portalID = Convert.ToInt32(_ddlPortals.SelectedValue);
            // The list box is refilled with the roles of the selected portal, passed by ref to the
            // Utils helper.
            Utils.GetRolesForListBox(ref _lbxRolesFortemplate, portalID, base.LocalResourceFile);

            // This is updated after the list box is refilled, so the session key always names the
            // portal that the list items belong to.
            Session["TemplatePortalId"] = _ddlPortals.SelectedValue;

            ArticleTemplateXML tml = (ArticleTemplateXML)Session["C_SESSION_TEMPLATE_OBJECT"];

            this.selectRoles(tml);
        }

        /// <summary>
        /// Marks the list box items whose values match the template's role ids.
        /// </summary>
        private void selectRoles(ArticleTemplateXML tml) {

            string selectedRoles = "";
            // A null template, as on a first load before the session is filled, leaves
            // selectedRoles empty, so Split yields a single empty entry.
            if (tml != null) {

                foreach (ArticleTemplateXMLRole role in tml.Roles) {
                    // Role ids from every portal are gathered, not only the shown portal. For
                    // roles 5 and 7 the string becomes "5|7|", which splits into "5", "7" and a
                    // trailing empty entry.
                    selectedRoles += role.RoleId + "|";
                }
            }

            char[] delimiter = new char[] { '|' };
            string[] roles = selectedRoles.Split(delimiter);
            Utils.SelectListBoxItemsSelected(ref this._lbxRolesFortemplate, roles);
        }

        /// <summary>
        /// Replaces the template's roles for the portal named in TemplatePortalId with the items
        /// currently selected in the list box. Roles of other portals are left as they are. It must
        /// run before bindData changes TemplatePortalId, or the selection would be filed under the
        /// new portal.
        /// </summary>
        private void saveCurrentPortalRoles() {
            int portalId = -1;
            // save the selections for the existing portal, cycle through the collection and remove the existing portal items.
            if (Session["TemplatePortalId"] != null && (string)Session["TemplatePortalId"] != "") {

                ArticleTemplateXML tml = (ArticleTemplateXML)Session["C_SESSION_TEMPLATE_OBJECT"];

                portalId = Convert.ToInt32(Session["TemplatePortalId"]);

                // i advances only when nothing is removed, because RemoveAt shifts later items
                // down. For role portals [0,1,0] and portalId 0: index 0 is removed, leaving
                // [1,0]. Portal 1 moves i to 1, then the last role is removed and c drops to 1.
                int c = tml.Roles.Count;
                int i = 0;
                while (i < c) {
                    ArticleTemplateXMLRole role = (ArticleTemplateXMLRole)tml.Roles[i];
                    if (role.PortalId == portalId) {
                        tml.Roles.RemoveAt(i);
                        c--;
                    } else
                        i++;
                }

                // Each selected item becomes a new role with the list item's value as RoleId and
                // its text as RoleName. Unselected roles of this portal are simply gone after the
                // loop above.
                for (int j = 0; j < _lbxRolesFortemplate.Items.Count; j++) {
                    if (_lbxRolesFortemplate.Items[j].Selected) {
                        ArticleTemplateXMLRole newRole = new ArticleTemplateXMLRole();
                        newRole.PortalId = portalId;
                        newRole.RoleId = Convert.ToInt32(_lbxRolesFortemplate.Items[j].Value);
                        newRole.RoleName = _lbxRolesFortemplate.Items[j].Text;

                        tml.Roles.Add(newRole);
                    }
                }
            }
        }

        //***********************  Form Functions  **************************//
        private void SaveTemplate(string templateName) {
            try {
                ArticleTemplateXML tml = null;
                if (Session["C_SESSION_TEMPLATE_OBJECT"] != null) {
                    tml = (ArticleTemplateXML)Session["C_SESSION_TEMPLATE_OBJECT"];
                }

                // Name and description are trimmed before they are stored in both the XML object
                // and the database record.
                tml.Name = txtTemplateName.Text.Trim();
                tml.Description = txtDescTemplate.Text.Trim();
                BAL.ZalneLix_CB_TemplatesController tmpController = new BAL.ZalneLix_CB_TemplatesController();
                BAL.ZalneLix_CB_TemplatesInfo templateInfo = new BAL.ZalneLix_CB_TemplatesInfo();

                templateInfo.TemplateID = TemplateID;
                templateInfo.TemplateName = tml.Name;
                templateInfo.TemplateDescription = tml.Description;
                templateInfo.TemplateBody = tml.XML;

                if (TemplateID == -1) { // create
                    tmpController.Add(templateInfo);
                } else {
                    tmpController.Update(templateInfo);
                }

            } catch {
                saveFailed = true;
                string errMsg = Localization.GetString("ErrorOnSaveTemplate", base.LocalResourceFile);
                DotNetNuke.UI.Skins.Skin.AddModuleMessage(this, errMsg, ModuleMessage.ModuleMessageType.RedError);
            }
        }

        private void btnAddTab_Click(object sender, System.EventArgs e) {
            // The second argument ends the current response once the redirect is issued.
            Response.Redirect(this.EditUrl("CB_TemplatesAddContentTabEdit"), true);
        }

        /// <summary>
        /// Deletes the stored template only when it has an id. In every case it drops the session
        /// copy and column list, then returns to the module's page.
        /// </summary>
        private void cmdDelete_Click(object sender, System.EventArgs e) {
            if (TemplateID != -1) {
                BAL.ZalneLix_CB_TemplatesController tmpController = new BAL.ZalneLix_CB_TemplatesController();
                tmpController.Delete(TemplateID);
            }
            Session["C_SESSION_TEMPLATE_OBJECT"] = null;
            Session["SESSION_COLUMNS_ALL"] = null;
            Response.Redirect(DotNetNuke.Common.Globals.NavigateURL(TabId), true);
        }

        private void cmdUpdate_Click(object sender, System.EventArgs e) {
            // With an empty name nothing is saved, but the session is still cleared and the page
            // still redirects below.
            if (!String.IsNullOrEmpty(this.txtTemplateName.Text)) {
                // The role selection for the shown portal is copied into the object first, so it
                // is part of the XML that SaveTemplate stores.
                this.saveCurrentPortalRoles();
                SaveTemplate(this.txtTemplateName.Text);
                if (saveFailed) return;
            }
            Session["C_SESSION_TEMPLATE_OBJECT"] = null;
            Session["SESSION_COLUMNS_ALL"] = null;
            // Before the redirect, these session keys are set to tabGlobalSettings and
            // tabTemplates.
            Session["SelectedTab"] = "tabGlobalSettings";
            Session["SelectedTabChild"] = "tabTemplates";
            Response.Redirect(DotNetNuke.Common.Globals.NavigateURL(), true);
        }

        /// <summary>
        /// Leaves without saving. Clearing the session discards tab and role edits made since the
        /// last load.
        /// </summary>
        private void cmdCancel_Click(object sender, System.EventArgs e) {
            Session["C_SESSION_TEMPLATE_OBJECT"] = null;
            Session["SESSION_COLUMNS_ALL"] = null;
            Response.Redirect(DotNetNuke.Common.Globals.NavigateURL(TabId), true);
        }


        #region Tabs functions
        private void GetTabs() {
            // Binds the grid straight to the Tabs collection of the session template. The "as"
            // cast yields null when the session key is empty, so this requires Page_Load to have
            // stored a template first.
            dtgTabsList.DataSource = (Session["C_SESSION_TEMPLATE_OBJECT"] as ArticleTemplateXML).Tabs;
            dtgTabsList.DataBind();
        }

        /// <summary>
        /// Builds an edit link that passes the tab's Guid to the tab edit control.
        /// </summary>
        protected string TabEditURL(string guid) {
            return this.EditUrl("Guid", guid, "CB_TemplatesAddContentTabEdit");
        }

        protected string TabDeleteURL(string guid) {
            return this.EditUrl("Guid", guid, "CB_TemplatesAddContentTabEdit");
        }

        /// <summary>
        /// Maps a one-letter column type code to a display name. Any other code, null included,
        /// returns an empty string.
        /// </summary>
        protected string DisplayDataType(string ColumnType) {
            string ColumnDataType = string.Empty;

                switch (ColumnType) {
                    case "C":
                        ColumnDataType = "CheckBox";
                        break;
                    case "D":
                        ColumnDataType = "Date";
                        break;
                    case "R":
                        ColumnDataType = "RichTextBox";
                        break;
                    case "S":
                        ColumnDataType = "TextBox";
                        break;
                    case "T":
                        ColumnDataType = "TreeView";
                        break;
                    case "W":
                        ColumnDataType = "WebUserControl";
                        break;
                }
            return ColumnDataType;
        }

        /// <summary>
        /// Returns true when columnName appears in the SESSION_COLUMNS_TO_ADD list. When that key
        /// is missing, an empty list is used, so the result is false.
        /// </summary>
        protected bool CheckedAvailable(string columnName) {
            bool result = false;
            System.Collections.ArrayList columnsFromSession = new System.Collections.ArrayList();
            if (Session["SESSION_COLUMNS_TO_ADD"] != null) {
                columnsFromSession = (System.Collections.ArrayList)Session["SESSION_COLUMNS_TO_ADD"];
            }
            result = !(columnsFromSession.IndexOf(columnName) == -1);
            return result;
        }

        protected bool IsVisible(string guid) {
            // Row controls are hidden in every row when the module is not editable, and in the
            // approve tab's row at all times.
            return base.IsEditable && !String.Equals(guid, Consts.C_APPROVE_TAB_CONTENT_GUID);
        }

        protected bool IsVisibleMoveUp(string guid) {
            // Positions count from 1 and j stays -1 when the guid is not found. Since only j > 2
            // shows the control, the first two tabs and unknown guids get no move-up link.
            int j = -1;
            int i = 1;
            foreach (ArticleTemplateXMLTab currentTab in (Session["C_SESSION_TEMPLATE_OBJECT"] as ArticleTemplateXML).Tabs) {
                if (String.Equals(guid, currentTab.Guid)) {
                    j = i; break;
                }
                i++;
            }
            return base.IsEditable && j > 2 && !String.Equals(guid, Consts.C_APPROVE_TAB_CONTENT_GUID);
        }

        protected bool IsVisibleMoveDown(string guid) {
            int tabsAmount = (Session["C_SESSION_TEMPLATE_OBJECT"] as ArticleTemplateXML).Tabs.Count;
            int j = -1;
            int i = 1;
            foreach (ArticleTemplateXMLTab currentTab in (Session["C_SESSION_TEMPLATE_OBJECT"] as ArticleTemplateXML).Tabs) {
                if (String.Equals(guid, currentTab.Guid)) {
                    j = i; break;
                }
                i++;
            }
            // Only positions below count - 1 show the control. With 4 tabs, positions 1 and 2 get
            // a move-down link, and 3 and 4 do not; j = -1 also passes this test.
            return base.IsEditable && j < tabsAmount - 1 && !String.Equals(guid, Consts.C_APPROVE_TAB_CONTENT_GUID);
        }

        /// <summary>
        /// Handles the grid's delete and move commands for the tab whose Guid is the command
        /// argument. Each command finds the tab's 0-based index by a linear scan. All changes touch
        /// only the session object until Update saves it, and the grid is rebound afterwards.
        /// </summary>
        protected void dtgTabsList_RowCommand(object source, GridViewCommandEventArgs e) {
            string guid = e.CommandArgument.ToString();

            int j = -1;
            int i = 0;
            switch (e.CommandName) {
                case "DeleteTab":
                    foreach (ArticleTemplateXMLTab currentTab in (Session["C_SESSION_TEMPLATE_OBJECT"] as ArticleTemplateXML).Tabs) {
                        if (String.Equals(guid, currentTab.Guid)) {
                            j = i; break;
                        }
                        i++;
                    }
                    if (j != -1) {
                        (Session["C_SESSION_TEMPLATE_OBJECT"] as ArticleTemplateXML).Tabs.RemoveAt(j);
                    }
                    break;
                case "MoveDownTab":
                    foreach (ArticleTemplateXMLTab currentTab in (Session["C_SESSION_TEMPLATE_OBJECT"] as ArticleTemplateXML).Tabs) {
                        if (String.Equals(guid, currentTab.Guid)) {
                            j = i; break;
                        }
                        i++;
                    }

                    if (j != -1) {
                        // The tab is taken out and reinserted one place later. For tabs [A,B,C]
                        // with j = 0, removing A leaves [B,C], and inserting at 1 gives [B,A,C].
                        object o = (Session["C_SESSION_TEMPLATE_OBJECT"] as ArticleTemplateXML).Tabs[j];
                        (Session["C_SESSION_TEMPLATE_OBJECT"] as ArticleTemplateXML).Tabs.RemoveAt(j);
                        (Session["C_SESSION_TEMPLATE_OBJECT"] as ArticleTemplateXML).Tabs.Insert(j + 1, o);
                    }
                    break;
                case "MoveUpTab":
                    foreach (ArticleTemplateXMLTab currentTab in (Session["C_SESSION_TEMPLATE_OBJECT"] as ArticleTemplateXML).Tabs) {
                        if (String.Equals(guid, currentTab.Guid)) {
                            j = i; break;
                        }
                        i++;
                    }

                    if (j != -1) {
                        // The mirror of move-down. For [A,B,C] with j = 2, removing C leaves
                        // [A,B], and inserting at 1 gives [A,C,B].
                        object o = (Session["C_SESSION_TEMPLATE_OBJECT"] as ArticleTemplateXML).Tabs[j];
                        (Session["C_SESSION_TEMPLATE_OBJECT"] as ArticleTemplateXML).Tabs.RemoveAt(j);
                        (Session["C_SESSION_TEMPLATE_OBJECT"] as ArticleTemplateXML).Tabs.Insert(j - 1, o);
                    }
                    break;
            }
            // Rebinding is needed because the grid's rows still reflect the order from before the
            // command.
            GetTabs();
        }
        #endregion

        #region Web Form Designer generated code
        /// <summary>
        /// InitializeComponent runs before base.OnInit, so the Load and click handlers are attached
        /// before the base class raises its events.
        /// </summary>
        override protected void OnInit(EventArgs e) {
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
        private void InitializeComponent() {
            this.Load += new System.EventHandler(this.Page_Load);
            this.cmdUpdate.Click += new System.EventHandler(this.cmdUpdate_Click);
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            this.cmdDelete.Click += new System.EventHandler(this.cmdDelete_Click);
            this.dtgTabsList.RowCommand += new GridViewCommandEventHandler(dtgTabsList_RowCommand);
            _ddlPortals.SelectedIndexChanged += new System.EventHandler(this.ddlPortals_SelectedIndexChanged);
        }



        protected TextBox txtTemplateName;
        protected System.Web.UI.WebControls.TextBox txtDescTemplate;
        protected System.Web.UI.WebControls.RequiredFieldValidator reqTemplateName;

        protected System.Web.UI.WebControls.LinkButton cmdCancel;
        protected System.Web.UI.WebControls.LinkButton cmdDelete;
        protected System.Web.UI.WebControls.LinkButton cmdUpdate;

        protected System.Web.UI.WebControls.GridView dtgTabsList;
        protected HyperLink cmdAddNewTab;

        protected ListBox _lbxRolesFortemplate;
        protected DropDownList _ddlPortals;

        /// <summary>
        /// The order matters. saveCurrentPortalRoles still sees the previous portal in
        /// TemplatePortalId, and bindData then loads the new portal's roles and records it.
        /// </summary>
        private void ddlPortals_SelectedIndexChanged(object sender, EventArgs e) {
            this.saveCurrentPortalRoles();
            this.bindData();
        }
        #endregion
    }
}
