/*
 * Edits one article in a DotNetNuke module. An ArticleID request parameter selects an existing
 * article to load and update; without it, a new article is started with a fresh GUID kept in
 * ViewState. Page_Load runs on every request: it rebuilds the category and author trees from the
 * database and, on first load, fills the form, the portal list and the button visibility. The
 * checked categories and authors live in session lists, which the two callback handlers change and
 * the tree builders merge with stored links. Saving writes the article row, then its portal,
 * category and author links, and mails administrators when the article is unapproved.
 */
using System;
using System.Data;
using System.Globalization;
using System.Collections;
using System.Data.SqlClient;
using System.Security.Principal;
using System.Web;
using DotNetNuke.Entities;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DotNetNuke;
using DotNetNuke.Security;
using DotNetNuke.Security.Roles;
using ZalneLix.ContentBuilder.BAL;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Services.Mail;
using DotNetNuke.Entities.Modules;
using DotNetNuke.UI.UserControls;
using ZalneLix.CB.ComponentArt.Web.UI;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Entities.Users;
using DotNetNuke.Common;
using DotNetNuke.Common.Utilities;
using TreeView = ZalneLix.CB.ComponentArt.Web.UI.TreeView;
namespace ZalneLix.ContentBuilder
{
    /// <summary>
    /// Module control whose child controls are bound by the page parser to the protected fields
    /// below, so each field name must match a control ID in the markup.
    /// </summary>
    public class CB_ContentEdit : PortalModuleBase
	{
        protected TextBox txtTitle;
        protected Panel pnlTextContent;
        protected Panel pnlRichContent;
        protected TextBox txtPublicPart;
        protected TextBox txtSubscribersPart;
        protected TextEditor ftPublicPart;
        protected TextEditor ftSubscribersPart;
        protected RadioButtonList rblEditor;
        protected LinkButton cmdCancel;
        protected LinkButton cmdDelete;
        protected LinkButton cmdUpdate;
        protected LinkButton cmdAdd;
        protected CheckBox chkRequiredAuth;
        protected Label lblCreatedBy;
        protected Label lblCreatedDate;
        protected TreeView tvCategories;
        protected CallBack TreeViewCallback;
        protected DotNetNuke.Modules.HTMLEditorProvider.HtmlEditorProvider RichTextEditor;
        protected TextEditor teDescription;
        protected PlaceHolder PlaceHolder1;
        protected TextEditor textEditorNote;
        protected CheckBox chbIsFeatured;
        protected CheckBox chbIsNew;
        protected CheckBox chbIsVideo;
        protected CheckBox chbPublished;
        protected UrlControl urlImageURL;
        protected UrlControl urlExternal;
        protected TextBox txtExternalLink;
        protected TextBox txtIsFeaturedExpiryDate;
        protected HyperLink cmdIsFeaturedExpiryDateCalendar;
        protected CompareValidator valtxtIsFeaturedExpiryDate;
        protected LabelControl plIsFeaturedExpiryDate;
        protected TextBox txtIsNewExpiryDate;
        protected HyperLink cmdIsNewExpiryDateCalendar;
        protected CompareValidator valtxtIsNewExpiryDate;
        protected LabelControl plIsNewExpiryDate;
        protected TextBox txtArchiveOnDate;
        protected HyperLink cmdArchiveOnDate;
        protected CompareValidator valArchiveOnDate;
        protected LabelControl plArchiveOnDate;
        protected TextBox txtStartPublishing;
        protected HyperLink cmdStartPublishing;
        protected CompareValidator valStartPublishing;
        protected LabelControl plStartPublishing;
        protected TreeView tvAuthors;
        protected CheckBox chbApproved;
        protected CallBack AuthorsCallback;
        protected Label lblErrorMessage;
        protected Label Label1;
        protected CheckBoxList chlbxArticlesPortals;
        protected CompareValidator valCreatedDateFrom;
        protected TextBox txtCreatedDate;
        protected System.Web.UI.WebControls.Calendar calCreatedDate;
        protected ImageButton cmdCreatedDate;

        /// <summary>
        /// Article being edited, where -1 means a new article. DoDataBindTree sets it from
        /// ArticleID on each request, and cmdUpdate_Click replaces it with the ID returned by the
        /// add call so the link tables can be written for the new row.
        /// </summary>
        private int ItemID = -1;
        String ImagesPath = "";
        /// <summary>
        /// Display name of the article's creator, taken from the signed-in user for a new article
        /// or from the CreatedByUser column in LoadContent, and copied into lblCreatedBy.
        /// </summary>
        String Creator = "";
        /// <summary>
        /// Category filter text from the FULL_LIST_USER_FILTERS setting. LoadPredefinedCategories
        /// keeps a value already present, and RemoveNotDefinedCategories splits it to decide which
        /// root categories appear.
        /// </summary>
        internal String UserFilters = "";

        /// <summary>
        /// These three strings are session keys, not values. The category and author lists stored
        /// under them hold node values (IDs as strings) and persist across postbacks and callbacks
        /// until cancel, delete or a completed save clears the first and third.
        /// </summary>
        private string CheckedCategoriesValues = "CheckedCategoriesValues";
        private string LastCheckedCategoriesValues = "LastCheckedCategoriesValues";
        private string CheckedAuthorsValues = "CheckedAuthorsValues";

		/// <summary>
		/// Handlers are attached in InitializeComponent before base.OnInit runs, so Load reaches
		/// Page_Load. The two trees and the two callback controls then get the same AppKey from
		/// Consts.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
            
            tvCategories.AppKey = Consts.C_APP_KEY;
            tvAuthors.AppKey = Consts.C_APP_KEY;
            TreeViewCallback.AppKey = Consts.C_APP_KEY;
            AuthorsCallback.AppKey = Consts.C_APP_KEY;
		}
		
		/// <summary>
		///		Required method for Automatic 
		///     Designer support - do not modify
		///     the contents of this method with the code editor.
		///		
		/// </summary>
		private void InitializeComponent()
		{
            TreeViewCallback.Callback += new CallBack.CallbackEventHandler(this.TreeViewCallback_Callback);
            AuthorsCallback.Callback += new CallBack.CallbackEventHandler(this.AuthorsCallback_Callback);
            cmdCreatedDate.Click += new System.Web.UI.ImageClickEventHandler(this.cmdCreatedDate_Click);
            calCreatedDate.SelectionChanged += new System.EventHandler(this.calCreatedDate_SelectionChanged);
            rblEditor.SelectedIndexChanged += new System.EventHandler(this.rblEditor_SelectedIndexChanged);
            cmdAdd.Click += new System.EventHandler(this.cmdUpdate_Click);
            cmdUpdate.Click += new System.EventHandler(this.cmdUpdate_Click);
            cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            cmdDelete.Click += new System.EventHandler(this.cmdDelete_Click);
            this.Load += new System.EventHandler(this.Page_Load);
		}

        /// <summary>
        /// Reads ArticleID from Request.Params (query string, form, cookies or server variables)
        /// into ItemID. It must run before the tree builders and LoadContent, which all query by
        /// ItemID; a non-numeric value makes int.Parse throw FormatException.
        /// </summary>
        private void DoDataBindTree()
        {
            if (Request.Params["ArticleID"] != null)
            {
                ItemID = int.Parse(Request.Params["ArticleID"]);
            }
        }

        /// <summary>
        /// The page load event.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event parameters.</param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            //Create a custom template for render HTML on author tree nodes
            NavigationCustomTemplate template = new NavigationCustomTemplate();
            // Author nodes refer to this template through ServerTemplateId "RenderHtml" in
            // buildCATreeViewAuthors, so it is added on each request before the author tree is
            // built.
            template.Template = new RenderHtmlServerTemplate();
            template.ID = "RenderHtml";
            this.tvAuthors.ServerTemplates.Add(template);

            // call generic datrabind routine for tree
            DoDataBindTree();
            //load predefined categories filter
            LoadPredefinedCategories();
            //build categories tree view
            buildCATreeView(tvCategories, true);

            //build categories tree view by authors
            buildCATreeViewAuthors(tvAuthors, true);

            // Each calendar link gets the popup script that writes the picked date into its paired
            // text box. These four boxes are parsed with Convert.ToDateTime on save, and an empty
            // box is stored as DBNull.
            cmdIsFeaturedExpiryDateCalendar.NavigateUrl = DotNetNuke.Common.Utilities.Calendar.InvokePopupCal(txtIsFeaturedExpiryDate);
            cmdIsNewExpiryDateCalendar.NavigateUrl = DotNetNuke.Common.Utilities.Calendar.InvokePopupCal(txtIsNewExpiryDate);
            cmdStartPublishing.NavigateUrl = DotNetNuke.Common.Utilities.Calendar.InvokePopupCal(txtStartPublishing);
            cmdArchiveOnDate.NavigateUrl = DotNetNuke.Common.Utilities.Calendar.InvokePopupCal(txtArchiveOnDate);

            // First request only: the portal list is filled, the buttons are set for the mode, and
            // an existing article's fields and links are loaded. On postback these values come
            // back from ViewState and the posted form, and the referrer URL stored at the end of
            // this block serves every redirect.
            if (!Page.IsPostBack)
			{
                //Load all possible portals
                GetAllPortals();

                // The client confirm returns false when the user declines, which stops the
                // postback that would run cmdDelete_Click.
                cmdDelete.Attributes.Add("onClick", "javascript:return confirm( 'Are You Sure You Want To Delete This Item ?');");


                // Edit mode hides cmdAdd, but both buttons share cmdUpdate_Click, which chooses
                // update or add from ItemID rather than from the button clicked.
                if (ItemID != -1)
				{

                    LoadContent();
					
					cmdAdd.Visible=false;
					cmdUpdate.Visible=true;
					cmdDelete.Visible=true;
					cmdCancel.Visible=true;

                    // buildCATreeView has already stored the article's categories in the session
                    // unless it found no classifications, so this call fills the list mainly when
                    // that method returned early.
                    GetSelectedCategories();

                    //Set Articles
                    SetArticlesPortals();
				}
				else
				{
                    //Make Articles portals default to current installation
                    ListItem li = chlbxArticlesPortals.Items.FindByValue(this.PortalId.ToString());
                    // For a new article the current portal is preselected, and its ID is stored in
                    // the session the first time so a later postback can restore it while the list
                    // is disabled.
                    if (li != null)
                    { li.Selected = true; }
                    if (Session["CONTENT_EDIT_SELECTED_PORTALS"] == null)
                    {
                        Session["CONTENT_EDIT_SELECTED_PORTALS"] = li.Value;
                    }

                    cmdAdd.Visible=true;
					cmdUpdate.Visible=false;
					cmdDelete.Visible=false;
					cmdCancel.Visible=true;

                    //assign a new guid
                    if (ViewState["ArticleGUID"] == null)
                    { ViewState["ArticleGUID"] = Guid.NewGuid(); }

                    // getting creator of article
                    UserController UserController = new UserController();
                    // The creator label shows the signed-in user, but on save the creator ID comes
                    // from a separate lookup by identity name in cmdUpdate_Click.
                    UserInfo UserCreator = UserController.GetUser(PortalId, UserId);

                    //Set creator 
                    if (UserCreator != null)
                    {
                        Creator = UserCreator.DisplayName;
                        lblCreatedBy.Text = Creator;
                    }

                    // The created date starts as today in the server culture's short date format.
                    // The editable text box is the value that gets saved, parsed back by
                    // Convert.ToDateTime in the same culture.
                    lblCreatedDate.Text=DateTime.Now.ToShortDateString();
                    txtCreatedDate.Text = DateTime.Now.ToShortDateString();

                    //Check Approved checkbox visibility
                    SetApprovedCheckboxVisibility();

                    //Set Articles portals default to current installation
                    SetArticlesPortals();
				}

                // Save the referring URL so we can use it when updating/cancelling/deleting
                ViewState["UrlReferrer"] = Globals.NavigateURL(TabId);
			}
            else if (Session["CONTENT_EDIT_SELECTED_PORTALS"] != null && ItemID == -1 && !chlbxArticlesPortals.Enabled)
            {
                // Browsers do not post disabled checkboxes, so when SetArticlesPortals has
                // disabled the list for a new article, the portal stored in the session on first
                // load is selected again here and is picked up by SaveSelectedArticlesPortlas.
                ListItem li = chlbxArticlesPortals.Items.FindByValue(Session["CONTENT_EDIT_SELECTED_PORTALS"].ToString());
                if (li != null)
                { li.Selected = true; }
            }


            // The image folder depends on TOP_LIST_IMAGE_LOCATION: a missing setting or "0" gives
            // a folder per article named by its GUID, and "1" uses the portal home directory with
            // its first and last characters removed, so "/abc/" becomes "abc".
            if (Settings["TOP_LIST_IMAGE_LOCATION"] == null)
            {
                ImagesPath = @"ZalneLix.ContentBuilder\" + ViewState["ArticleGUID"];
            }
            if (Settings["TOP_LIST_IMAGE_LOCATION"] != null)
            {
                switch (Settings["TOP_LIST_IMAGE_LOCATION"].ToString())
                {
                    case "0":
                        ImagesPath = @"ZalneLix.ContentBuilder\" + ViewState["ArticleGUID"];
                        break;
                    case "1":
                        ImagesPath = PortalSettings.HomeDirectory.Substring(1, PortalSettings.HomeDirectory.Length - 2);
                        break;
                }
            }
            // Example: ApplicationPath "/site" with the GUID folder gives
            // "/site\ZalneLix.ContentBuilder\<guid>\".
            ImagesPath = Request.ApplicationPath + "\\" + ImagesPath + "\\";

            // The error label is reset on each load, so a message set by cmdUpdate_Click shows
            // only in the response to the failing postback.
            lblErrorMessage.Text = "";
            lblErrorMessage.Visible = false;

            // ControlPath is prefixed to the image URL from the markup so the button image
            // resolves relative to this control's folder.
            cmdCreatedDate.ImageUrl = ControlPath + "\\" + cmdCreatedDate.ImageUrl;
        }
        
        /// <summary>
        /// Copies one article row, fetched by ItemID through ContentsSelectOne, into the form. When
        /// no row comes back, the user is sent to the referrer URL in ViewState.
        /// </summary>
        private void LoadContent()
        {
            //Load content
            DataProvider dp = DataProvider.Instance();

            SqlDataReader dr = dp.ContentsSelectOne(ItemID, Null.NullInteger, "");
            if (dr.Read())
            {
                // The editor fields are cleared before filling so that only the panel chosen by
                // BodyHtml holds body text.
                txtTitle.Text = "";
                teDescription.Text = "";
                txtPublicPart.Text = "";
                txtSubscribersPart.Text = "";
                ftPublicPart.Text = "";
                ftSubscribersPart.Text = "";
                chkRequiredAuth.Checked = false;

                txtTitle.Text = dr["Title"].ToString();
                teDescription.Text = dr["Description"].ToString();
                textEditorNote.Text = dr["EditorNote"].ToString();

                // The Boolean cast needs a non-null bit value; the same holds for the other flag
                // columns read below with this cast.
                chkRequiredAuth.Checked = (Boolean)dr["RequiredAuth"];

                // Hide all editor panels
                pnlTextContent.Visible = false;
                pnlRichContent.Visible = false;

                // Show the proper html editor
                if ((Boolean)dr["BodyHtml"] == true)
                {
                    // Rich text
                    pnlRichContent.Visible = true;
                    rblEditor.SelectedIndex = 0;
                    ftPublicPart.Text = dr["Body"].ToString();
                    ftSubscribersPart.Text = dr["BodyAuth"].ToString();
                }
                else
                {
                    // Normal text
                    pnlTextContent.Visible = true;
                    rblEditor.SelectedIndex = 1;
                    txtPublicPart.Text = dr["Body"].ToString();
                    txtSubscribersPart.Text = dr["BodyAuth"].ToString();
                }

                // getting creator of article
                UserController UserController = new UserController();
                // CreatedByUser must hold an integer. A user not found in this portal leaves the
                // creator label as it was.
                UserInfo User = UserController.GetUser(PortalId, (Int32)dr["CreatedByUser"]);

                //Set creator 
                if (User != null)
                {
                    Creator = User.DisplayName;
                    lblCreatedBy.Text = Creator;
                }

                //Set create date
                lblCreatedDate.Text = ((DateTime)dr["CreatedDate"]).ToShortDateString();
                // Only the short date of the stored time reaches the text box, so after a resave,
                // Convert.ToDateTime gives that date at midnight.
                txtCreatedDate.Text = ((DateTime)dr["CreatedDate"]).ToShortDateString();

                // The stored GUID replaces any new one, so ImagesPath built in Page_Load on later
                // postbacks points at this article's folder.
                ViewState["ArticleGUID"] = dr["ArticleGUID"];

                // Approved is read before the visibility check, so a hidden checkbox still carries
                // the stored value into cmdUpdate_Click.
                chbApproved.Checked = (Boolean)dr["Approved"];

                SetApprovedCheckboxVisibility();
                
                chbIsFeatured.Checked = (Boolean)dr["IsFeatured"];
                chbIsNew.Checked = (Boolean)dr["IsNew"];
                chbPublished.Checked = (Boolean)dr["Published"];
                // A DBNull date makes the DateTime cast throw InvalidCastException, and the catch
                // turns that into an empty box, which cmdUpdate_Click saves back as DBNull; the
                // three dates below follow the same pattern.
                try
                { txtIsFeaturedExpiryDate.Text = ((DateTime)dr["IsFeaturedExpiryDate"]).ToShortDateString(); }
                catch
                { txtIsFeaturedExpiryDate.Text = string.Empty; }
                try
                { txtIsNewExpiryDate.Text = ((DateTime)dr["IsNewExpiryDate"]).ToShortDateString(); }
                catch
                { txtIsNewExpiryDate.Text = string.Empty; }
                try
                { txtStartPublishing.Text = ((DateTime)dr["StartPublishing"]).ToShortDateString(); }
                catch
                { txtStartPublishing.Text = string.Empty; }
                try
                { txtArchiveOnDate.Text = ((DateTime)dr["ArchiveOnDate"]).ToShortDateString(); }
                catch
                { txtArchiveOnDate.Text = string.Empty; }

                urlImageURL.Url = dr["Image"].ToString();
                chbIsVideo.Checked = (Boolean)dr["IsVideo"];
                urlExternal.Url = dr["ExternalUrl"].ToString();
                urlExternal.NewWindow = (Boolean)dr["ExternalUrlNewWindow"];
                txtExternalLink.Text = dr["ExternalUrlText"].ToString();
            }
            else
            {
                Response.Redirect(ViewState["UrlReferrer"].ToString());
            }
            dr.Close();
        }

        /// <summary>
        /// Moves the body text to the editor being shown so switching does not lose it. Plain to
        /// rich HTML-encodes the text, so "a &lt; b" becomes "a &amp;lt; b" and displays literally;
        /// rich to plain copies the markup unchanged, so tags appear as text in the plain boxes.
        /// </summary>
        private void rblEditor_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (rblEditor.SelectedValue == "0")
            {
                // Rich Text
                pnlRichContent.Visible = true;
                pnlTextContent.Visible = false;
                ftPublicPart.Text = Server.HtmlEncode(txtPublicPart.Text);
                ftSubscribersPart.Text = Server.HtmlEncode(txtSubscribersPart.Text);
            }
            else
            {
                // Normal Text
                pnlRichContent.Visible = false;
                pnlTextContent.Visible = true;
                txtPublicPart.Text = ftPublicPart.Text;
                txtSubscribersPart.Text = ftSubscribersPart.Text;
            }
        }

        /// <summary>
        /// Clears the category and author session lists so the next article opened in this session
        /// starts from its stored links, then returns to the referrer URL;
        /// LastCheckedCategoriesValues is left in the session.
        /// </summary>
        private void cmdCancel_Click(object sender, System.EventArgs e)
        {
            Session[CheckedCategoriesValues] = null;
            Session[CheckedAuthorsValues] = null;
            
            //Redirect back to the portal home page
            Page.Response.Redirect(ViewState["UrlReferrer"].ToString());
        }
		
        /// <summary>
        /// Handles both Add and Update. The steps run in this order: category check, article row,
        /// portal links, then (with an article ID) category and author links, mail when unapproved,
        /// and finally clearing the session lists and redirecting. A caught exception returns
        /// early, shows its message and keeps the session lists.
        /// </summary>
        private void cmdUpdate_Click(object sender, System.EventArgs e)
        {
            // These carry a newly created default author for the current user from the author
            // checks below to the final link insert.
            bool defaultAuthorAdded = false;
            Int32 AuthorId = -1;

            if (Page.IsValid)
            {
                try
                {
                    // Tests the posted tree's checked nodes before anything is written, so a save
                    // with no category stops here without touching the database.
                    CheckCategories();
                }
                catch (Exception ex)
                {
                    lblErrorMessage.Text = ex.Message;
                    lblErrorMessage.Visible = true;
                    return;
                }

                DataProvider dp = DataProvider.Instance();

                Boolean RequiredAuth = chkRequiredAuth.Checked;
                String Body = null;
                String BodyAuth = null;
                Byte BodyHtml = 0;

                // The visible panel, not the radio list, decides which editor's text is saved and
                // whether BodyHtml is 1 or 0.
                if (pnlTextContent.Visible == true)
                {
                    Body = txtPublicPart.Text;
                    BodyAuth = txtSubscribersPart.Text;
                    BodyHtml = 0;
                }
                else
                {
                    Body = ftPublicPart.Text;
                    BodyAuth = ftSubscribersPart.Text;
                    BodyHtml = 1;
                }

                UserController UserController = new UserController();
                // The user is looked up by the login name of the current identity; if none
                // matches, neither the update call nor the add call below runs.
                UserInfo UserCreator = UserController.GetUserByName(PortalId, HttpContext.Current.User.Identity.Name);

                // Empty date boxes become DBNull.Value so the column is stored as null. Non-empty
                // text must parse in the server culture, otherwise Convert.ToDateTime throws
                // FormatException.
                Object IsFeaturedExpiryDate = DBNull.Value;
                if (txtIsFeaturedExpiryDate.Text != String.Empty)
                {
                    IsFeaturedExpiryDate = Convert.ToDateTime(txtIsFeaturedExpiryDate.Text);
                }
                Object IsNewExpiryDate = DBNull.Value;
                if (txtIsNewExpiryDate.Text != String.Empty)
                {
                    IsNewExpiryDate = Convert.ToDateTime(txtIsNewExpiryDate.Text);
                }
                Object StartPublishing = DBNull.Value;
                if (txtStartPublishing.Text != String.Empty)
                {
                    StartPublishing = Convert.ToDateTime(txtStartPublishing.Text);
                }
                Object ArchiveOnDate = DBNull.Value;
                if (txtArchiveOnDate.Text != String.Empty)
                {
                    ArchiveOnDate = Convert.ToDateTime(txtArchiveOnDate.Text);
                }

                if (ItemID != -1)
                {
                    // update
                    if (UserCreator != null)
                    {
                        // The created date passed here is the edited text box value, so changing
                        // it on the form changes the stored date.
                        dp.ContentsUpdate(ItemID, txtTitle.Text, 0, 0, 0, teDescription.Text, Body, BodyAuth, BodyHtml, urlImageURL.Url,
                            RequiredAuth, UserCreator.UserID, chbApproved.Checked, Convert.ToDateTime(txtCreatedDate.Text), textEditorNote.Text,
                            chbIsFeatured.Checked, IsFeaturedExpiryDate, chbIsNew.Checked, IsNewExpiryDate, chbPublished.Checked, StartPublishing, ArchiveOnDate,
                            string.Empty, string.Empty, string.Empty, chbIsVideo.Checked, urlExternal.Url, txtExternalLink.Text, urlExternal.NewWindow,
                            -1, false, ContentType.Article.ToString(),true,true,true,false,"");
                    }
                }
                else
                {
                    // add
                    Guid ArticleGUID = new Guid(ViewState["ArticleGUID"].ToString());

                    // The GUID created on first load is reused so the new row matches the GUID
                    // used in ImagesPath. ContentsAdd returns the new ID, which the link saves
                    // below depend on.
                    if (UserCreator != null)
                    {
                        ItemID = dp.ContentsAdd(txtTitle.Text, UserId, 0, 0, teDescription.Text, Body, BodyAuth, BodyHtml,
                            urlImageURL.Url, RequiredAuth, UserCreator.UserID, ArticleGUID, chbApproved.Checked, 
                            Convert.ToDateTime(txtCreatedDate.Text), textEditorNote.Text, 
                            chbIsFeatured.Checked, IsFeaturedExpiryDate, chbIsNew.Checked, IsNewExpiryDate, chbPublished.Checked, StartPublishing, ArchiveOnDate,
                            string.Empty, string.Empty, string.Empty, chbIsVideo.Checked, urlExternal.Url, txtExternalLink.Text, urlExternal.NewWindow,
                            -1, false, ContentType.Article.ToString(),true,true,true,false,"");
                    }
                }

                //Save articles portals
                SaveSelectedArticlesPortlas();

                // Links are written only with a valid article ID; after an add, this is the ID
                // just returned.
                if (ItemID != -1)
                {
                    //Save categories
                    ArrayList arrCheckedValuesCategories = new ArrayList();

                    try
                    {
                        // The session list is filled by the tree builders and the category
                        // callback. When it is missing, the article row already written stays, but
                        // no links or mail are produced.
                        if (Session[CheckedCategoriesValues] == null)
                        {
                            throw new ApplicationException("Category is required. Please select Category.");
                        }

                        //Add default author when no author was chosen
                        if (Session[CheckedAuthorsValues] == null)
                        {
                            // With no author list in the session, an author record is built from
                            // the signed-in user's display name, email, first and last name, and
                            // its new ID is kept for the link added at the end.
                            ZalneLix_CB_AuthorInfoController  adc = new ZalneLix_CB_AuthorInfoController();
                            ZalneLix_CB_AuthorInfoInfo        ar = new ZalneLix_CB_AuthorInfoInfo();
                            UserInfo AuthorUser = UserController.GetUserById(PortalId, UserId);
                            ar.Description = AuthorUser.DisplayName;
                            ar.Email = AuthorUser.Email;
                            ar.FirstName = AuthorUser.FirstName;
                            ar.LastName = AuthorUser.LastName;
                            ar.AuthorID = adc.Add(ar);

                            defaultAuthorAdded = true;
                            AuthorId = ar.AuthorID;
                        }

                        //Save categories againsts articles
                        if (Session[CheckedCategoriesValues] != null)
                        {
                            // The IDs written come from the posted tree's checked nodes, not from
                            // the session list, which only gates this step.
                            TreeViewNodeCollection nNodes = tvCategories.Nodes;
                            TreeViewUtils.SetArrayOfCheckedNodes(ref arrCheckedValuesCategories, ref nNodes);

                            if (arrCheckedValuesCategories.Count == 0)
                            {
                                throw new ApplicationException("Category is required. Please select Category.");
                            }

                            // Each ID goes through int.Parse, so node values must be numeric
                            // category IDs.
                            foreach (string sCategoryId in arrCheckedValuesCategories)
                            {
                                dp.ArticlesClassificationsAdd(ItemID, int.Parse(sCategoryId));
                            }
                        }

                        if (!defaultAuthorAdded)
                        {
                            if (Session[CheckedAuthorsValues] != null)
                            {
                                ArrayList arrCheckedValuesAuthors = new ArrayList();
                                TreeViewNodeCollection nNodes = tvAuthors.Nodes;
                                TreeViewUtils.SetArrayOfCheckedNodes(ref arrCheckedValuesAuthors, ref nNodes);

                                // An author list exists but no node is checked, for example after
                                // unticking the only ticked author, so a default author for the
                                // signed-in user is created as above.
                                if (arrCheckedValuesAuthors.Count == 0)
                                {
                                    //Add default author
                                    ZalneLix_CB_AuthorInfoController  adc = new ZalneLix_CB_AuthorInfoController();
                                    ZalneLix_CB_AuthorInfoInfo        ar = new ZalneLix_CB_AuthorInfoInfo();
                                    UserInfo AuthorUser = UserController.GetUserById(PortalId, UserId);
                                    ar.Description = AuthorUser.DisplayName;
                                    ar.Email = AuthorUser.Email;
                                    ar.FirstName = AuthorUser.FirstName;
                                    ar.LastName = AuthorUser.LastName;
                                    ar.AuthorID = adc.Add(ar);

                                    defaultAuthorAdded = true;
                                    AuthorId = ar.AuthorID;
                                }


                                // Replaces the article's author links: each stored pair is deleted
                                // by article and author ID, then one link per checked author is
                                // added. Example: stored authors 3 and 5 with 5 and 8 checked
                                // gives delete 3, delete 5, add 5, add 8.
                                if (!defaultAuthorAdded)
                                {

                                    //Save Authors agsisnts article
                                    ZalneLix_CB_ArticlesAuthorsController da = new ZalneLix_CB_ArticlesAuthorsController();
                                    ArrayList items = null;

                                    //Delete old author
                                    items = da.GetByZalneLix_CB_Articles(ItemID);
                                    if (items != null)
                                    {
                                        foreach (ZalneLix_CB_ArticlesAuthorsInfo item in items)
                                        {
                                            da.Delete(item.ArticleID, item.AuthorID);
                                        }
                                    }

                                    //Save new Author againsts article
                                    foreach (string sAuthorId in arrCheckedValuesAuthors)
                                    {
                                        ZalneLix_CB_ArticlesAuthorsInfo ci = new ZalneLix_CB_ArticlesAuthorsInfo();
                                        ci.ArticleID = ItemID;
                                        ci.AuthorID = int.Parse(sAuthorId);
                                        da.Add(ci);
                                    }
                                }
                            }
                        }



                        // A default author created in either branch gets a single link to the
                        // article.
                        if (defaultAuthorAdded)
                        {
                            ZalneLix_CB_ArticlesAuthorsController da = new ZalneLix_CB_ArticlesAuthorsController();
                            ZalneLix_CB_ArticlesAuthorsInfo       ar = new ZalneLix_CB_ArticlesAuthorsInfo();
                            ar.ArticleID = ItemID;
                            ar.AuthorID = AuthorId;
                            da.Add(ar);
                        }

                    }
                    catch (Exception ex)
                    {
                        // Messages from the category checks and any data error in the link saves
                        // land here, leaving the user on the page with the session lists intact.
                        lblErrorMessage.Text = ex.Message;
                        lblErrorMessage.Visible = true;
                        return;
                    }


                    //Email Administrators 
                    if (!chbApproved.Checked)
                    {
                        // Any exception while building or sending the mail is swallowed, so the
                        // save still finishes with the redirect below.
                        try
                        {
                            //emailing
                            RoleController rolectrl = new RoleController();
                            // Portal settings come from HttpContext.Items. Each member of the
                            // administrator role is looked up and sent the subject and edit link,
                            // with the portal email as sender.
                            PortalSettings ps = (PortalSettings)System.Web.HttpContext.Current.Items["PortalSettings"];
                            ArrayList alAdmins = rolectrl.GetUsersByRoleName(this.PortalId, ps.AdministratorRoleName);
                            if (alAdmins != null)
                            {
                                String EmailSubject = null;
                                String EmailBody = null;
                                EmailSubject = "New article awaiting authorization on " + ps.PortalName;
                                // EditUrl builds a link to this control with ArticleID set, so
                                // following it opens the article in edit mode through
                                // DoDataBindTree.
                                EmailBody = "New article was added and awaits authorization at " + this.EditUrl("ArticleID", ItemID.ToString(), "edit");
                                foreach (UserRoleInfo ur in alAdmins)
                                {
                                    UserInfo userinfo = new UserInfo();
                                    UserController uc = new UserController();
                                    userinfo = uc.GetUser(PortalId, ur.UserID);
                                    if (userinfo != null)
                                    {
                                        Mail.SendMail(ps.Email, userinfo.Email, "",
                                            EmailSubject, EmailBody, "", "", "", "", "", "");
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                
                //redirect back
                Session[CheckedCategoriesValues] = null;
                // The lists are cleared only on a completed save; the early returns above keep
                // them so the trees keep the user's ticks.
                Session[CheckedAuthorsValues] = null;
                Response.Redirect(ViewState["UrlReferrer"].ToString());
			}
        }
		/// <summary>
		/// Deletes the row for an existing ItemID (the button is hidden for new articles), then
		/// clears the session lists and redirects. The click first passes the client confirm added
		/// in Page_Load.
		/// </summary>
		private void cmdDelete_Click(object sender, System.EventArgs e)
		{
            if (ItemID != -1)
            {
                DataProvider dp = DataProvider.Instance();
                dp.ContentsDelete(ItemID);
            }
            Session[CheckedCategoriesValues] = null;
            Session[CheckedAuthorsValues] = null;
            Response.Redirect((String)ViewState["UrlReferrer"]);

        }
        /// <summary>
        /// Rebuilds the category tree on every load from ClassificationsSelectAll. Roots are rows
        /// with ParentID 0 whose ID is listed in UserFilters, and their children are added
        /// recursively through NodeRelation. On first load the article's linked categories are
        /// merged into the session list, which then sets the checked state.
        /// </summary>
        private void buildCATreeView(TreeView tv, bool ShowCheckBox)
        {
            tv.Nodes.Clear();

            DataProvider dp = DataProvider.Instance();
            SqlDataReader dr = null;
            dr = dp.ClassificationsSelectAll(ItemID, -1);


            DataSet ds = DotNetNuke.Common.Globals.ConvertDataReaderToDataSet(dr);

            // With no classifications it returns before the line-image prefix and before any
            // session list is stored.
            if (ds.Tables[0].Rows.Count == 0)
            {
                return;
            }

            SqlDataReader drCategoriesChecked = dp.ArticlesClassificationsGetByArticle(ItemID);
            DataTable dtCategoriesChecked = DotNetNuke.Common.Globals.ConvertDataReaderToDataTable(drCategoriesChecked);
            // The primary key lets SetCheckedNodes use Rows.Find by ClassificationID; a duplicate
            // ID from the reader would make setting the key throw.
            dtCategoriesChecked.PrimaryKey = new DataColumn[] { dtCategoriesChecked.Columns["ClassificationID"] };

            // Mods for parent ID, change 0 to DBNull
            foreach (DataRow dbRow in ds.Tables[0].Rows)
            {
                // The relation added below creates a foreign key constraint by default, so a
                // ParentID of 0 with no classification 0 would fail. DBNull marks a root and
                // satisfies the constraint, and AcceptChanges commits these edits.
                if (dbRow["ParentID"].ToString() == "0")
                {
                    dbRow["ParentID"] = DBNull.Value;
                }
            }
            ds.Tables[0].AcceptChanges();

            // Parent column ClassificationID, child column ParentID: GetChildRows in
            // PopulateSubTree returns the rows whose ParentID equals a row's ClassificationID.
            ds.Relations.Add("NodeRelation",
                ds.Tables[0].Columns["ClassificationID"],
                ds.Tables[0].Columns["ParentID"]);

            tv.AutoScroll = false;

            foreach (DataRow dbRow in ds.Tables[0].Rows)
            {
                if (dbRow.IsNull("ParentID"))
                {
                    // RemoveNotDefinedCategories returns false for IDs found in UserFilters, so
                    // only listed roots are added, each with its whole subtree; roots are created
                    // without a checkbox.
                    if (RemoveNotDefinedCategories(dbRow["ClassificationID"].ToString()) != true)
                    {
                        TreeViewNode node = CreateNode(dbRow["Name"].ToString(), dbRow["ClassificationID"].ToString(),
                            "", false, dtCategoriesChecked, false);
                        tv.Nodes.Add(node);
                        PopulateSubTree(dbRow, node, dtCategoriesChecked, ShowCheckBox);
                    }
                }
            }
            //force tree to have a correct path
            if (tv.LineImagesFolderUrl.IndexOf(ControlPath) == -1)
            {
                // The IndexOf test keeps ControlPath from being prefixed a second time when the
                // URL already contains it.
                tv.LineImagesFolderUrl = ControlPath + tv.LineImagesFolderUrl;
            }
            
            ArrayList arrCheckedCategories = null;
            if (Session[CheckedCategoriesValues] == null)
            {
                arrCheckedCategories = new ArrayList();
            }
            else
            {
                arrCheckedCategories = (ArrayList)Session[CheckedCategoriesValues];
            }

            //Remember state of checked items
            if (!Page.IsPostBack)
            {
                // First load only: each linked category found in the tree is passed with the
                // session list to TreeViewUtils.CheckUncheckParentNode and added to the list if
                // absent; later loads use the list as the callbacks left it.
                foreach (DataRow row in dtCategoriesChecked.Rows)
                {
                    TreeViewNode nd = TreeViewUtils.FindTreeViewNode(tv.Nodes, row["ClassificationID"].ToString());
                    if (nd != null)
                    {

                        TreeViewUtils.CheckUncheckParentNode(ref arrCheckedCategories, nd, true, nd.Checked);

                        //Add root node
                        if (arrCheckedCategories.IndexOf(nd.Value) == -1)
                        {
                            arrCheckedCategories.Add(nd.Value);
                        }
                    }
                }

                Session[CheckedCategoriesValues] = arrCheckedCategories;
            }
            
            //Set checked nodes
            TreeViewNodeCollection nNodes = tv.Nodes;
            // The session list, not the database, sets the final checked state, so ticks from
            // earlier callbacks survive the rebuild on postback.
            TreeViewUtils.SetCheckedNodes(arrCheckedCategories, ref nNodes);
            //Hide root checkboxes
            TreeViewUtils.HideRootCheckboxes(nNodes, false);
        }
        /// <summary>
        /// Depth-first: for each child row a node is made with the requested checkbox setting,
        /// attached to its parent, and then filled with its own children.
        /// </summary>
        private void PopulateSubTree(DataRow dbRow, TreeViewNode node, DataTable dtChecked, bool ShowCheckBox)
        {
            TreeViewNode childNode;
            foreach (DataRow childRow in dbRow.GetChildRows("NodeRelation"))
            {
                childNode = new TreeViewNode();

                childNode = CreateNode(childRow["Name"].ToString(), childRow["ClassificationID"].ToString(),
                    "", false, dtChecked, ShowCheckBox);

                node.Nodes.Add(childNode);

                PopulateSubTree(childRow, childNode, dtChecked, ShowCheckBox);
            }
        }
        /// <summary>
        /// ShowCheckBox is set before SetCheckedNodes because that method checks a node only when
        /// its checkbox is shown; root categories, created with false, are therefore not checked
        /// here.
        /// </summary>
        private TreeViewNode CreateNode(string text,
            string value,
            string imageurl,
            bool expanded,
            DataTable dtChecked,
            bool showCheckBox)
        {
            TreeViewNode nd = new TreeViewNode();
            nd.Text = text;
            nd.ImageUrl = imageurl;
            nd.Expanded = expanded;
            nd.Value = value;
            nd.ShowCheckBox = showCheckBox;
            SetCheckedNodes(dtChecked, nd);
            return nd;
        }
        /// <summary>
        /// Handles the category tree's callback. TreeViewUtils.CheckNode updates the session list
        /// for the node named by e.Parameter and fills a second list, both are stored in the
        /// session, and the placeholder holding the tree is rendered into the callback output with
        /// every node expanded.
        /// </summary>
        private void TreeViewCallback_Callback(object sender, CallBackEventArgs e)
        {
            ArrayList arrCheckedCategories = null;
            ArrayList arrLastCheckedCategories = new ArrayList();
            if (Session[CheckedCategoriesValues] != null)
            {
                arrCheckedCategories = (ArrayList)Session[CheckedCategoriesValues];
            }
            else
            {
                arrCheckedCategories = new ArrayList();
            }



            //Remeber last check state
            TreeViewUtils.CheckNode(ref arrCheckedCategories, tvCategories.Nodes, e.Parameter, true, false, true, false, ref arrLastCheckedCategories);



            Session[CheckedCategoriesValues] = arrCheckedCategories;
            Session[LastCheckedCategoriesValues] = arrLastCheckedCategories;

            // Root checkboxes are hidden again before rendering, matching buildCATreeView.
            TreeViewUtils.HideRootCheckboxes(tvCategories.Nodes, false);

            tvCategories.ExpandAll();
            PlaceHolder1.RenderControl(e.Output);
        }
        /// <summary>
        /// Rows.Find works on the table's primary key and throws when none is set, which is why
        /// both callers set one. Nodes without a checkbox stay unchecked.
        /// </summary>
        private void SetCheckedNodes(DataTable dtChecked, TreeViewNode node)
        {
            DataRow dr = dtChecked.Rows.Find(node.Value);
            if (dr != null && node.ShowCheckBox)
            {
                node.Checked = true;
            }
        }
        
        private void LoadPredefinedCategories()
        {
            // Keeps a non-empty UserFilters; otherwise it takes the FULL_LIST_USER_FILTERS setting
            // when present.
            if (UserFilters == "" && Settings["FULL_LIST_USER_FILTERS"] != null)
            {
                UserFilters = Settings["FULL_LIST_USER_FILTERS"].ToString();
            }
        }
        /// <summary>
        /// Returns true when the value is not among the filter IDs. Splitting on the characters of
        /// "::" breaks at each colon, so "3::7" gives "3", "", "7"; then "7" returns false and "4"
        /// returns true.
        /// </summary>
        private Boolean RemoveNotDefinedCategories(String value)
        {
            Boolean retval = false;

            String[] items = UserFilters.Split("::".ToCharArray());
            foreach (String itemID in items)
            {
                if (itemID.Equals(value) == true)
                {
                    retval = true;
                }
            }

            return !retval;
        }
        /// <summary>
        /// Fills the category session list from the article's stored links only when no list
        /// exists, as string IDs matching node values.
        /// </summary>
        private void GetSelectedCategories()
        {
            //
            //Load categories 
            //
            if (Session[CheckedCategoriesValues] == null)
            {
                DataProvider dp = DataProvider.Instance();
                SqlDataReader drClass = dp.ArticlesClassificationsGetByArticle(ItemID);
                DataTable dtClass = DotNetNuke.Common.Globals.ConvertDataReaderToDataTable(drClass);
                ArrayList arrCheckedValues = null; ;

                arrCheckedValues = new ArrayList();
                for (int i = 0; i < dtClass.Rows.Count; i++)
                {
                    arrCheckedValues.Add(dtClass.Rows[i]["ClassificationID"].ToString());
                }

                Session[CheckedCategoriesValues] = arrCheckedValues;
            }
        }
        /// <summary>
        /// Hides the Approved checkbox from users who are neither in the portal's administrator
        /// role nor superusers. The hidden box keeps the value set earlier, so such users save it
        /// unchanged, which is unchecked for a new article.
        /// </summary>
        private void SetApprovedCheckboxVisibility()
        {
            // Administrator role from installation settings
            PortalSettings ps = (PortalSettings)System.Web.HttpContext.Current.Items["PortalSettings"];
            bool bAdmin = (UserController.GetCurrentUserInfo().IsInRole(ps.AdministratorRoleName.ToString())
                || Utils.UserIsSuperUser(ps.PortalId, (Context.User.Identity.Name)));

            //Article without approval can add only Admin
            if (!bAdmin)
            {
                chbApproved.Visible = false;
            }
        }
        /// <summary>
        /// Toggles e.Parameter in the author session list and renders nothing back. Example: list
        /// ["4"] with parameter "4" gives an empty list, while parameter "9" gives ["4", "9"]. An
        /// empty list still counts as present for the default-author test in cmdUpdate_Click.
        /// </summary>
        private void AuthorsCallback_Callback(object sender, CallBackEventArgs e)
        {
            ArrayList arrCheckedAuthors = null;
            if (Session[CheckedAuthorsValues] != null)
            {
                arrCheckedAuthors = (ArrayList)Session[CheckedAuthorsValues];
            }
            else
            {
                arrCheckedAuthors = new ArrayList();
            }

            if (arrCheckedAuthors.IndexOf(e.Parameter) != -1)
            {
                arrCheckedAuthors.Remove(e.Parameter);
            }
            else
            {
                arrCheckedAuthors.Add(e.Parameter);
            }

            Session[CheckedAuthorsValues] = arrCheckedAuthors;
        }


        /// <summary>
        /// Lists the portals the user may tag: every portal for a superuser, otherwise those whose
        /// AdministratorId is the user, and the current portal alone when none match. The local
        /// UserId, found by identity name, hides the module's UserId property.
        /// </summary>
        private void GetAllPortals()
        {
            // Administrator role from installation settings
            PortalSettings ps = (PortalSettings)System.Web.HttpContext.Current.Items["PortalSettings"];
            Boolean IsUserSuperUser = Utils.UserIsSuperUser(ps.PortalId, (Context.User.Identity.Name));

            UserController UserController = new UserController();
            int UserId=UserController.GetUserByName(PortalId, Context.User.Identity.Name).UserID;

            PortalController PortalController = new PortalController();
            ArrayList portals = PortalController.GetPortals();

            ArrayList AllowedPortals = new ArrayList();

            //List all portals that user has access based on a ADMIN role name
            foreach (PortalInfo PortalInfo in portals)
            {
                if ((UserId == PortalInfo.AdministratorId) || (IsUserSuperUser == true))
                {
                    AllowedPortals.Add(PortalInfo);
                }
            }

            //Add current installation in case with only one installation where ADMIN is HOST
            if (AllowedPortals.Count == 0)
            {
                AllowedPortals.Add( PortalController.GetPortal(PortalId) );
            }

            chlbxArticlesPortals.DataValueField = "PortalId";
            chlbxArticlesPortals.DataTextField = "PortalName";
            chlbxArticlesPortals.DataSource = AllowedPortals;
            chlbxArticlesPortals.DataBind();
        }
        /// <summary>
        /// For an existing article, each listed portal is selected when a link row for it and the
        /// article exists, and cleared otherwise; the list is then disabled for users who are
        /// neither administrators nor superusers. GetAllPortals must have filled the list first.
        /// </summary>
        private void SetArticlesPortals()
        {
            // Administrator role from installation settings
            PortalSettings ps = (PortalSettings)System.Web.HttpContext.Current.Items["PortalSettings"];
            Boolean IsUserAdmin = UserController.GetCurrentUserInfo().IsInRole(ps.AdministratorRoleName.ToString());
            Boolean IsUserSuperUser = Utils.UserIsSuperUser(ps.PortalId, (Context.User.Identity.Name));

            //Check selected
            if (ItemID != -1)
            {
                ZalneLix_CB_ArticlesPortalsController  ca = new ZalneLix_CB_ArticlesPortalsController();
                ZalneLix_CB_ArticlesPortalsInfo AP;

                for (int i = 0; i < chlbxArticlesPortals.Items.Count; i++)
                {
                    AP = ca.GetItem(System.Convert.ToInt32(chlbxArticlesPortals.Items[i].Value), ItemID);
                    if (AP != null)
                    { chlbxArticlesPortals.Items[i].Selected = true; }
                    else
                    { chlbxArticlesPortals.Items[i].Selected = false; }
                }
            }

            //Allow only superusers/admins change portal
            if (!IsUserAdmin && !IsUserSuperUser)
            {
                chlbxArticlesPortals.Enabled = false;
            }
        }
        /// <summary>
        /// Rewrites the article's portal links: a delete for every listed portal, then an add for
        /// each selected one. Example: portals 0, 2 and 5 listed with 0 and 5 selected gives three
        /// deletes and two adds, and portals not in the list keep their links. The finally block
        /// restores Enabled even if a controller call throws.
        /// </summary>
        private void SaveSelectedArticlesPortlas()
        {

            Boolean bEnabled = chlbxArticlesPortals.Enabled;

            try
            {
                //Be sure to change it for update purposes
                chlbxArticlesPortals.Enabled = true;

                ZalneLix_CB_ArticlesPortalsController  cp = new ZalneLix_CB_ArticlesPortalsController();
                for (int i = 0; i < chlbxArticlesPortals.Items.Count; i++)
                {
                    cp.Delete(System.Convert.ToInt32(chlbxArticlesPortals.Items[i].Value), ItemID);
                }


                for (int i = 0; i < chlbxArticlesPortals.Items.Count; i++)
                {
                    if (chlbxArticlesPortals.Items[i].Selected == true)
                    {
                        ZalneLix_CB_ArticlesPortalsInfo AP = new ZalneLix_CB_ArticlesPortalsInfo();
                        AP.PortalId = System.Convert.ToInt32(chlbxArticlesPortals.Items[i].Value);
                        AP.ArticleId = ItemID;
                        cp.Add(AP);
                    }
                }
            }
            finally
            {
                chlbxArticlesPortals.Enabled = bEnabled;
            }

        }

        /// <summary>
        /// Throws ApplicationException when the posted category tree has no checked node;
        /// cmdUpdate_Click shows the message and writes nothing.
        /// </summary>
        private void CheckCategories()
        {
            if (tvCategories.CheckedNodes.Length == 0)
            {
                throw (new ApplicationException("Category is required. Please select Category."));
            }
        }

        /// <summary>
        /// Opens the server calendar on the current created date; the text must parse with
        /// DateTime.Parse in the server culture, or FormatException is thrown.
        /// </summary>
        private void cmdCreatedDate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (txtCreatedDate.Text != "")
            {
                calCreatedDate.SelectedDate = DateTime.Parse(txtCreatedDate.Text);
            }
            calCreatedDate.Visible = true;
        }

        /// <summary>
        /// Writes the picked date back in short date form and hides the calendar until the image
        /// button is clicked again.
        /// </summary>
        private void calCreatedDate_SelectionChanged(object sender, System.EventArgs e)
        {
            txtCreatedDate.Text = calCreatedDate.SelectedDate.ToShortDateString();
            calCreatedDate.Visible = false;
        }

        /// <summary>
        /// Builds a flat author list with one checkbox node per author, whose text comes from
        /// TreeViewUtils.BuildNodeNameAuthor. Linked authors are checked through the primary-keyed
        /// table and merged into the session list on first load, and that list then sets the final
        /// checked state.
        /// </summary>
        private void buildCATreeViewAuthors(TreeView tv, Boolean ShowCheckBox)
        {
            tv.Nodes.Clear();

            DataProvider dp = DataProvider.Instance();
            SqlDataReader dr = null;
            dr = (SqlDataReader)dp.ZalneLix_CB_AuthorInfoGetAll();
            DataSet ds = DotNetNuke.Common.Globals.ConvertDataReaderToDataSet(dr);

            if (ds.Tables[0].Rows.Count == 0)
            {
                return;
            }

            SqlDataReader drAuthorsChecked = (SqlDataReader)dp.ZalneLix_CB_ArticlesAuthorsByZalneLix_CB_Articles(ItemID);
            DataTable dtAuthorsChecked = DotNetNuke.Common.Globals.ConvertDataReaderToDataTable(drAuthorsChecked);
            dtAuthorsChecked.PrimaryKey = new DataColumn[] { dtAuthorsChecked.Columns["AuthorID"] };



            foreach (DataRow dbRow in ds.Tables[0].Rows)
            {
                TreeViewNode node = CreateNode(TreeViewUtils.BuildNodeNameAuthor(dbRow), dbRow["AuthorID"].ToString(),
                    "", false, dtAuthorsChecked, true);
                // The template ID matches the one added in Page_Load.
                node.ServerTemplateId = "RenderHtml";
                tv.Nodes.Add(node);
            }


            //force tree to have a correct path
            if (tv.LineImagesFolderUrl.IndexOf(ControlPath) == -1)
            {
                tv.LineImagesFolderUrl = ControlPath + tv.LineImagesFolderUrl;
            }



            ArrayList arrCheckedAuthors = null;
            if (Session[CheckedAuthorsValues] == null)
            {
                arrCheckedAuthors = new ArrayList();
            }
            else
            {
                arrCheckedAuthors = (ArrayList)Session[CheckedAuthorsValues];
            }

            //Remember state of checked items
            if (!Page.IsPostBack)
            {
                foreach (DataRow row in dtAuthorsChecked.Rows)
                {
                    TreeViewNode nd = TreeViewUtils.FindTreeViewNode(tv.Nodes, row["AuthorID"].ToString());
                    if (nd != null)
                    {
                        //Add nodes
                        if (arrCheckedAuthors.IndexOf(nd.Value) == -1)
                        {
                            arrCheckedAuthors.Add(nd.Value);
                        }
                    }
                }

                Session[CheckedAuthorsValues] = arrCheckedAuthors;
            }


            //Set checked nodes
            TreeViewNodeCollection nNodes = tv.Nodes;
            TreeViewUtils.SetCheckedNodes(arrCheckedAuthors, ref nNodes);
        }
        
		/// <summary>
		/// Renders a node by adding the container's Text attribute as a LiteralControl, which
		/// writes it without HTML encoding, so markup in the node text is output as HTML. The
		/// container must be a NavigationTemplateContainer, or the cast throws
		/// InvalidCastException.
		/// </summary>
		private class RenderHtmlServerTemplate : System.Web.UI.ITemplate
		{
			void System.Web.UI.ITemplate.InstantiateIn(System.Web.UI.Control container)
			{
                NavigationTemplateContainer c = (NavigationTemplateContainer)container;
                container.Controls.Add(new LiteralControl(c.Attributes["Text"]));
			}
		}
    }
}
