/*
 * Runs the add/edit screen for one article inside a DotNetNuke module. On the first request,
 * page_Load either shows a template picker for a new article or looks up the stored template of an
 * existing one, and it keeps the template id in Session["_templateID"]. On every request,
 * loadContentTemplate rebuilds the tabbed editor from that template's XML, and
 * ArticleContentEditProvider.instantiateMultiPage fills _mDynamicControls. saveAndExit walks those
 * controls twice: first to collect column values and check them, then, once the article id is
 * known, to save images, product, categories, authors, portals and video. It finally records a
 * version row and may redirect. ViewState keeps the new article's GUID and id between postbacks,
 * and the Session keys carry the template and return URL.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Threading;
using DotNetNuke.Common;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Users;
using DotNetNuke.Services.Mail;
using DotNetNuke.Services.Localization;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.UI.Skins;
using DotNetNuke.UI.Skins.Controls;
using DotNetNuke.UI.UserControls;
using DotNetNuke.Web.UI.WebControls;
using ZalneLix.ContentBuilder.Utilities;
using ZalneLix.ContentBuilder.BAL;
using System.Xml.Serialization;
using DotNetNuke.Security.Roles;
using ZalneLix.ContentBuilder.LINQ;
using ZalneLix.ContentBuilder.UserControls;
using ZalneLix.CB.Store.Utilities;
using System.Data.Linq;
using ZalneLix.CB.ComponentArt.Web.UI;
using System.Text.RegularExpressions;

namespace ZalneLix.ContentBuilder
{
    /// <summary>
    /// Edit control for a single article. It keeps no data of its own beyond the fields below, so
    /// the dynamic editor must be rebuilt on each request before the click handlers read it.
    /// </summary>
    public class CB_ArticleContentEditEx : PortalModuleBase
    {
        /// <summary>
        /// Filled with the editor controls created by instantiateMultiPage and read by type in
        /// saveAndExit. It stays null when loadContentTemplate returns early because neither a
        /// dropdown selection nor a session template exists.
        /// </summary>
        private ArrayList _mDynamicControls;
        /// <summary>
        /// This placeholder, the multipage and the tab strip are passed by ref to
        /// instantiateMultiPage, which builds one tab per template tab inside them.
        /// </summary>
        protected System.Web.UI.WebControls.PlaceHolder _plhMultipageContent;
        protected ZalneLix.CB.ComponentArt.Web.UI.MultiPage _mpContent;
        protected ZalneLix.CB.ComponentArt.Web.UI.TabStrip _tbstrMain;
        /// <summary>
        /// The two panels swap: the template picker is shown for a new article until a template is
        /// known, and after that the content editor is shown.
        /// </summary>
        protected System.Web.UI.WebControls.Panel _pnlSelectTemplate;
        protected System.Web.UI.WebControls.Panel _pnlContent;
        protected System.Web.UI.WebControls.DropDownList _ddlTemplates;
        protected System.Web.UI.WebControls.ImageButton _btnNext;
        protected System.Web.UI.WebControls.LinkButton _lnkNext;
        protected System.Web.UI.WebControls.LinkButton _lnkCancel;
        protected System.Web.UI.WebControls.ImageButton _btnCancel;
        /// <summary>
        /// The three command buttons and update-and-exit are wired in InitializeComponent. Update
        /// saves and stays on the page, while update-and-exit saves and then redirects.
        /// </summary>
        protected System.Web.UI.WebControls.LinkButton _cmdUpdate;
        protected System.Web.UI.WebControls.LinkButton _cmdCancel;
        protected System.Web.UI.WebControls.LinkButton _cmdDelete;
        protected System.Web.UI.WebControls.Label _lblWarning;
        /// <summary>
        /// Lists the saved versions of the current article for the language chosen in
        /// _ddlArticleLanguage. Its row buttons carry a VersionId as their command argument.
        /// </summary>
        protected DotNetNuke.Web.UI.WebControls.DnnGrid dgVersions;
        protected System.Web.UI.HtmlControls.HtmlTableRow _trVersions;
        protected System.Web.UI.HtmlControls.HtmlTableRow _trMultilanguage;
        /// <summary>
        /// Its selected value is the language used when loading the editor, reading and writing
        /// versions, and deciding whether the main article row is updated.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList _ddlArticleLanguage;
        protected System.Web.UI.WebControls.LinkButton _cmdUpdateAndExit;

        /// <summary>
        /// -1 means the article is not saved yet. The value comes from the ArticleID query
        /// parameter or from ViewState["NewArticleID"] after a first insert.
        /// </summary>
        private int _itemID = -1;
        /// <summary>
        /// Resolved in loadContentTemplate and written to the article row by ContentsAdd and
        /// ContentsUpdate.
        /// </summary>
        private int _templateID = -1;
        /// <summary>
        /// Taken from the VersionId query parameter, which the preview command adds, and handed to
        /// instantiateMultiPage.
        /// </summary>
        private int _itemVersionId = -1;
        /// <summary>
        /// These two fields hold Session key names, not data. The entries they name are cleared on
        /// first load, on delete and on save-and-exit.
        /// </summary>
        private string CheckedCategoriesValues = "CheckedCategoriesValues";
        private string CheckedAuthorsValues = "CheckedAuthorsValues";
        /// <summary>
        /// InitializeComponent runs before base.OnInit so that the Load handler and the button
        /// handlers are attached before those events can fire.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }
        /// <summary>
        /// Handles the Load event of the page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void page_Load(Object sender, EventArgs e)
        {
            // Any exception during load, including bad query numbers or a missing template, is
            // logged and shown as a red module message instead of failing the page.
            try
            {
                // Int32.Parse throws on a non-numeric ArticleID, and the catch below handles it.
                if (Request.Params["ArticleID"] != null)
                {
                    _itemID = Int32.Parse(Request.Params["ArticleID"]);
                }
                if (Request.Params["VersionId"] != null)
                {
                    _itemVersionId = Int32.Parse(Request.Params["VersionId"]);
                }
                // After a new article is first saved, its id is kept in view state. Later
                // postbacks then update that row instead of inserting another one.
                if (ViewState["NewArticleID"] != null)
                {
                    _itemID = (int)ViewState["NewArticleID"];
                }

                // Visibility of the versions row is set on every request from the site setting.
                if (CBSettings.GetSettingValueBool("VersionsEnabled"))
                {
                    _trVersions.Visible = true;
                }
                else
                {
                    _trVersions.Visible = false;
                }

                if (!IsPostBack)
                {
                    _trVersions.Visible = CBSettings.GetSettingValueBool("VersionsEnabled");
                    _trMultilanguage.Visible = CBSettings.GetSettingValueBool("MultilanguageEnabled");
                    // Languages are bound before loadContentTemplate because the selected language
                    // value is passed on to the editor controls.
                    bindLanguages();

                    // Adds a browser confirm box, so the server delete handler runs only if the
                    // user accepts it.
                    _cmdDelete.Attributes.Add("onClick", @"javascript:return confirm( 'Are You Sure You Want To Delete This Item ?');");

                    // The referring page is stored once per session and used later by the cancel
                    // handler. When the browser sent no Referer header, UrlReferrer is null,
                    // ToString throws, and the catch absorbs it.
                    try
                    {
                        if (Session["ReturnUrlSet"] == null)
                        {
                            Session["ReturnUrlSet"] = (Request.UrlReferrer.ToString());
                        }
                    }
                    catch
                    {
                        ViewState["UrlReferrer"] = "";
                    }
                    // Clears any category and author selections left over in the session from an
                    // earlier edit.
                    this.Session[this.CheckedCategoriesValues] = null;
                    this.Session[this.CheckedAuthorsValues] = null;

                    // New article: the template id is cleared so that the first postback takes the
                    // template from the dropdown, and the picker panel is shown instead of the
                    // editor.
                    if (_itemID == -1)
                    {
                        Session["_templateID"] = null;
                        _pnlContent.Visible = false;
                        _pnlSelectTemplate.Visible = true;

                        loadTemplates();

                        // The GUID is created once and kept across postbacks, so the one passed to
                        // ContentsAdd does not change between requests.
                        if (ViewState["ArticleGUID"] == null)
                        {
                            ViewState["ArticleGUID"] = Guid.NewGuid();
                        }
                    }
                    else
                    {
                        //suggest template for item being edited
                        SqlDataReader dr =
                            DataProvider.Instance().ContentsSelectOne(_itemID, DotNetNuke.Common.Utilities.Null.NullInteger, "");
                        // The article row is read without a language, only to find the TemplateId
                        // the article was created with.
                        DataTable dt = DotNetNuke.Common.Globals.ConvertDataReaderToDataTable(dr);
                        if (dt.Rows.Count > 0)
                        {
                            // An article with no template cannot build its editor, so loading
                            // stops here and the outer catch shows the message.
                            if (dt.Rows[0]["TemplateId"] == DBNull.Value)
                            {
                                throw new ApplicationException("Template is not set for current article!");
                            }
                            // Storing the article's own template in the session makes
                            // loadContentTemplate use it rather than any dropdown value.
                            Session["_templateID"] = Convert.ToInt32(dt.Rows[0]["TemplateId"]);
                        }

                        _pnlContent.Visible = true;
                        _pnlSelectTemplate.Visible = false;

                        // The editor is built first and then the versions grid is bound for the
                        // current language.
                        loadContentTemplate();
                        bindArticleVersions();
                    }
                }
                else
                {
                    // On a postback, an ArticleID in the query takes precedence over
                    // ViewState["NewArticleID"]. A new article has no ArticleID, so its saved id
                    // from view state is kept.
                    if (Request.Params["ArticleID"] != null)
                    {
                        _itemID = Int32.Parse(Request.Params["ArticleID"]);
                    }

                    if (_itemID == -1 && !IsPostBack)
                    {
                        Session["_templateID"] = null;
                    }

                    // Dynamic controls are not kept by ASP.NET between requests. They are
                    // recreated here during Load so that posted values and events reach them
                    // before the click handlers run.
                    loadContentTemplate();
                }

                // Link texts come from the module's resource file on every request.
                _lnkNext.Text = Localization.GetString("_lnkNext", LocalResourceFile);
                _lnkCancel.Text = Localization.GetString("_lnkCancel", LocalResourceFile);
            }
            catch (Exception exc) //Module failed to load
            {
                // The exception is processed as a page-load failure, and its message is also shown
                // to the user as a red module message.
                Exceptions.ProcessPageLoadException(exc);
                Skin.AddModuleMessage(this, exc.Message, ModuleMessage.ModuleMessageType.RedError);
            }
        }

        /// <summary>
        /// Binds the languages.
        /// </summary>
        private void bindLanguages()
        {
            // Fills the language list from the portal's enabled locales, using the native name as
            // text and the locale key as value. It then passes the current thread culture name,
            // such as en-US, to mark the matching item selected.
            _ddlArticleLanguage.Items.Clear();

            Dictionary<string, Locale> enabledLocales = new Dictionary<string, Locale>();
            enabledLocales = Localization.GetLocales(PortalId);
            foreach (KeyValuePair<string, Locale> kvp in enabledLocales)
            {
                _ddlArticleLanguage.Items.Add(new ListItem(kvp.Value.NativeName, kvp.Key));
            }

            Utils.SelectDropDownListItemSelected(_ddlArticleLanguage, Thread.CurrentThread.CurrentCulture.Name);
        }

        /// <summary>
        /// Binds the article versions.
        /// </summary>
        private void bindArticleVersions()
        {
            // An unsaved article has no versions, so the grid is left unbound.
            if (_itemID == -1)
            {
                return;
            }
            // Versions are fetched for this article in the selected language only and bound to the
            // grid as a DataTable.
            IDataReader ir = DataProvider.Instance().ZalneLix_CB_ArticlesVersionsGetAll_ByArticleID(_itemID, _ddlArticleLanguage.SelectedValue);
            DataTable dt = DotNetNuke.Common.Globals.ConvertDataReaderToDataTable(ir);
            dgVersions.DataSource = dt;
            dgVersions.DataBind();
        }

        /// <summary>
        /// Loads the templates.
        /// </summary>
        private void loadTemplates()
        {
            // Starts from every template, narrows the list by the module setting, and then, for
            // non-admins, by the roles listed in each template's XML.
            PortalSettings portalSettings = (PortalSettings)HttpContext.Current.Items["PortalSettings"];
            DotNetNuke.Security.Roles.RoleController roleController = new DotNetNuke.Security.Roles.RoleController();

            // The current user's roles in this portal, matched against template roles further
            // down.
            ArrayList userRoles = roleController.GetUserRoles(PortalId, UserId);

            ZalneLix_CB_TemplatesController controller = new ZalneLix_CB_TemplatesController();
            ArrayList arrTemplates = controller.GetAll();

            // Portal administrators and super users skip the role filter and see every template
            // the module setting allows.
            bool isAdmin = DotNetNuke.Entities.Users.UserController.GetCurrentUserInfo().IsInRole(portalSettings.AdministratorRoleName) ||
                UserInfo.IsSuperUser;

            // When the setting exists, an empty value leaves no templates and hides the Next
            // buttons. Otherwise the value is a pipe-separated list of template ids.
            if (Settings[Consts._c_LV_ADD_CONTENT_TEMPLATE] != null)
            {   //IF this is set, only create buttons for templates in this list
                if (Settings[Consts._c_LV_ADD_CONTENT_TEMPLATE].ToString() == "")
                {
                    arrTemplates = new ArrayList();
                }
                else
                {
                    string[] addTemplates = Settings[Consts._c_LV_ADD_CONTENT_TEMPLATE].ToString().Split('|');
                    // Empty entries, such as the one after a trailing pipe, are skipped. A
                    // non-numeric entry makes Convert.ToInt32 throw, and page_Load's catch handles
                    // it.
                    foreach (string templateID in addTemplates)
                    {
                        //check to see if in the qarticle template 

                        if (templateID == "")
                        {
                            continue;
                        }
                        bool isTemplateInArrays = false;
                        int foundItemIndex = -1;

                        int totalNbrTemplates = arrTemplates.Count;
                        if (totalNbrTemplates != 0)
                        {
                            for (int i = 0; i < totalNbrTemplates; i++)
                            {
                                ZalneLix_CB_TemplatesInfo ti = (ZalneLix_CB_TemplatesInfo)arrTemplates[i];
                                if (ti.TemplateID == Convert.ToInt32(templateID))
                                {
                                    isTemplateInArrays = true;
                                    foundItemIndex = i;
                                    break;
                                }
                            }
                            // This condition is never true: foundItemIndex is set only when the
                            // template was found. Templates missing from the setting's list
                            // are removed after this loop.
                            if (!isTemplateInArrays && foundItemIndex != -1)
                            {
                                arrTemplates.RemoveAt(foundItemIndex);
                            }
                        }
                    }
                    // Keeps only templates whose id appears in the setting, in the order GetAll
                    // returned them. For example, the setting "7|3|" with templates 3, 5 and 7
                    // leaves 3 and 7.
                    arrTemplates = new ArrayList(arrTemplates.Cast<ZalneLix_CB_TemplatesInfo>().Where(ti => addTemplates.Any(id => id != "" && Convert.ToInt32(id) == ti.TemplateID)).ToList());
                }
            }

            // The index advances only when nothing is removed, because RemoveAt shifts later items
            // down. For example, in [A,B,C] with B removed, t stays 1 and next checks C.
            if (!isAdmin && arrTemplates.Count > 0)
            {
                int totalTemplates = arrTemplates.Count;
                for (int t = 0; t < totalTemplates; )
                {
                    ZalneLix_CB_TemplatesInfo tinfo = (ZalneLix_CB_TemplatesInfo)arrTemplates[t];
                    // Each template body is parsed as XML to get its allowed roles.
                    ArticleTemplateXML xmlT = new ArticleTemplateXML(tinfo.TemplateBody);
                    if (!templateIsInUserRoles(userRoles, xmlT.Roles))
                    {
                        arrTemplates.RemoveAt(t);
                        totalTemplates--;
                    }
                    else
                    {
                        t++;
                    }
                }
            }


            // The dropdown posts back a TemplateID, which loadContentTemplate reads.
            _ddlTemplates.DataValueField = "TemplateID";
            _ddlTemplates.DataTextField = "TemplateName";
            _ddlTemplates.DataSource = arrTemplates;
            _ddlTemplates.DataBind();

            // With no usable template, both Next controls are hidden, so the user can only cancel.
            _lnkNext.Visible = arrTemplates.Count > 0;
            _btnNext.Visible = arrTemplates.Count > 0;
        }

        /// <summary>
        /// Check if user in template roles.
        /// </summary>
        /// <param name="arrRoles">The arr roles.</param>
        /// <param name="tmplRoles">The GMPL roles.</param>
        /// <returns></returns>
        private bool templateIsInUserRoles(ArrayList arrRoles, ArrayList tmplRoles)
        {
            // Returns true as soon as any user role id equals any template role id. If either list
            // is empty it returns false, so a template listing no roles is hidden from non-admins.
            foreach (UserRoleInfo role in arrRoles)
            {
                foreach (ArticleTemplateXMLRole xmlRole in tmplRoles)
                {
                    bool isMatch = xmlRole.RoleId == role.RoleID;
                    if (isMatch)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Loads the content template.
        /// </summary>
        private void loadContentTemplate()
        {
            // Nothing to build yet: this is the first view of a new article, before a template is
            // chosen.
            if ((_ddlTemplates.SelectedValue == "") && (Session["_templateID"] == null))
            {
                return;
            }

            // A fresh list on each call, because the controls from an earlier request no longer
            // exist.
            _mDynamicControls = new ArrayList();

            _pnlContent.Visible = true;
            _pnlSelectTemplate.Visible = false;

            // The dropdown gives the template on the postback from Next, whose handlers are empty
            // because this method does the work during Load. After that the session value wins.
            // For example, picking 5 stores 5, and later postbacks keep using 5.
            if (_ddlTemplates.SelectedValue != "")
            {
                _templateID = Convert.ToInt32(_ddlTemplates.SelectedValue);
            }

            if (Session["_templateID"] != null)
            {
                _templateID = Convert.ToInt32(Session["_templateID"]);
            }

            // Writes back the chosen id, so following postbacks take the session branch above.
            Session["_templateID"] = _templateID;

            ZalneLix_CB_TemplatesController templatesController = new ZalneLix_CB_TemplatesController();
            // When the stored id has no template row, the first template from GetAll is used
            // instead, and with no templates at all an exception stops the load.
            ZalneLix_CB_TemplatesInfo templateInfo = templatesController.GetItem(_templateID);

            if (templateInfo != null)
            {
                ArticleTemplateXML xmlT = new ArticleTemplateXML(templateInfo.TemplateBody);

                // Builds the tabs and their editor controls, adds each control to
                // _mDynamicControls, and passes along the article, version and language they
                // belong to.
                ArticleContentEditProvider.instantiateMultiPage(xmlT.Tabs,
                    ref _plhMultipageContent, ref _mpContent, ref _tbstrMain, this, ref _mDynamicControls, _itemID, _itemVersionId, _ddlArticleLanguage.SelectedValue);
            }
            else
            {
                //try loading a template
                ArrayList arrTemplates = templatesController.GetAll();

                if (arrTemplates.Count > 0)
                {
                    templateInfo = (ZalneLix_CB_TemplatesInfo)arrTemplates[0];
                    ArticleTemplateXML xmlT = new ArticleTemplateXML(templateInfo.TemplateBody);

                    ArticleContentEditProvider.instantiateMultiPage(xmlT.Tabs,
                        ref _plhMultipageContent, ref _mpContent, ref _tbstrMain, this, ref _mDynamicControls, _itemID, _itemVersionId, _ddlArticleLanguage.SelectedValue);
                }
                else
                {
                    throw new Exception("Default add content template is needed");
                }
            }
        }


        /// <summary>
        /// Handles the Click event of the update button.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void _cmdUpdate_Click(object sender, EventArgs e)
        {
            // Saves without leaving the page, so the user keeps editing the same article.
            saveAndExit(false);
        }

        /// <summary>
        /// Adds the update article author.
        /// This also updates the current user's author info.
        /// </summary>
        /// <returns></returns>
        private int addUpdateArticleAuthor()
        {
            // Finds or creates the author record linked to the current user, refreshes its name,
            // email and display name from the user profile, and returns its AuthorID. saveAndExit
            // calls it when no author is checked.
            int aID;
            ZalneLix_CB_AuthorInfoController authorController = new ZalneLix_CB_AuthorInfoController();
            ZalneLix_CB_AuthorInfoInfo author = authorController.GetByUserId(UserId);
            UserInfo currentUserInfo = UserController.GetUserById(PortalId, UserId);
            bool insert = false;
            if (author == null)
            {
                author = new ZalneLix_CB_AuthorInfoInfo();
                insert = true;
            }

            //get user profile data
            author.Description = currentUserInfo.DisplayName;
            author.Email = currentUserInfo.Email;
            author.FirstName = currentUserInfo.FirstName;
            author.LastName = currentUserInfo.LastName;
            author.UserId = UserId; 

            // For a new record, Add returns the generated id, which is copied onto the object and
            // returned.
            if (insert)
            {
                author.AuthorID = authorController.Add(author);
                aID = author.AuthorID;
            }
            else
            {
                authorController.Update(author);
                aID = author.AuthorID;
            }

            return aID;
        }

        /// <summary>
        /// Saves and exit.
        /// </summary>
        /// <param name="isExit">if set to <c>true</c> [update and exit].</param>
        protected void saveAndExit(bool isExit)
        {

            // Any failure while saving is logged and shown as a red module message. Rows written
            // before the failure stay written.
            try
            {

            // set the warning label to empty
            _lblWarning.Text = "";

            // set the default values of all the article columns
            bool published = false;
            // Columns with no editor control in the template keep these defaults. Comments,
            // comment expansion, related-content expansion and versions default to true, and the
            // other flags default to false.
            bool isNew = false;
            bool isFeatured = false;
            bool approved = false;
            bool ExternalUrlNewWindow = false;
            bool RequiredAuth = false;
            bool isVideo = false;
            bool isStoreItem = false;
            bool commentsEnabled = true;
            bool isCommentsExpanded = true;
            bool isRelatedContentExpanded = true;
            bool versionsEnabled = true;


            string body = string.Empty, title = string.Empty, bodyAuth = string.Empty,
                description = string.Empty, editorNote = String.Empty;

            // Date columns default to DBNull, so an absent date control stores a database null.
            object isFeaturedExpiryDate = DBNull.Value,
                isNewExpiryDate = DBNull.Value,
                archiveOnDate = DBNull.Value,
                startPublishing = DBNull.Value, applicationGuid = DBNull.Value;
            // Replaced by the CreatedDate control when it has a value, and for an existing article
            // by the stored CreatedDate.
            DateTime createdDate = DateTime.Now;

            // Status is always passed as 0 to both ContentsAdd and ContentsUpdate.
            byte status = (byte)0;

            // Defaults to the Article content type name. The version logic near the end runs only
            // while it keeps this value.
            string UrlContentType = ContentType.Article.ToString();
            string externalurl = string.Empty,
                externalurlText = string.Empty,
                imageFileNameRelativeToDisplay = string.Empty,
                SEODescription = string.Empty,
                SEOKeywords = string.Empty,
                SEOTitle = string.Empty,
                thumbnail = string.Empty,
                productSKU = string.Empty;

            double productPrice = 0;
            double productSalePrice = 0;
            ArrayList categories;

            // get the form values
            foreach (object objControl in _mDynamicControls)
            {
                // First pass: each control is matched by type, then by ColumnName, and its value
                // is copied into the matching local. Columns not listed here are ignored.
                if (objControl is CB_ArticleCheckboxEdit)
                {

                    switch ((objControl as CB_ArticleCheckboxEdit).ColumnName)
                    {
                        case "IsVideo":
                            isVideo = (objControl as CB_ArticleCheckboxEdit).IsChecked;
                            break;
                        case "Published":
                            published = (objControl as CB_ArticleCheckboxEdit).IsChecked;
                            break;
                        case "IsNew":
                            isNew = (objControl as CB_ArticleCheckboxEdit).IsChecked;
                            break;
                        case "IsFeatured":
                            isFeatured = (objControl as CB_ArticleCheckboxEdit).IsChecked;
                            break;
                        case "Approved":
                            approved = (objControl as CB_ArticleCheckboxEdit).IsChecked;
                            break;
                        case "ExternalUrlNewWindow":
                            ExternalUrlNewWindow = (objControl as CB_ArticleCheckboxEdit).IsChecked;
                            break;
                        case "RequiredAuth":
                            RequiredAuth = (objControl as CB_ArticleCheckboxEdit).IsChecked;
                            break;
                        case "CommentsEnabled":
                            commentsEnabled = (objControl as CB_ArticleCheckboxEdit).IsChecked; ;
                            break;
                        case "IsStoreItem":
                            isStoreItem = (objControl as CB_ArticleCheckboxEdit).IsChecked;
                            break;
                        case "IsCommentsExpanded":
                            isCommentsExpanded = (objControl as CB_ArticleCheckboxEdit).IsChecked;
                            break;
                        case "IsRelatedContentExpanded":
                            isRelatedContentExpanded = (objControl as CB_ArticleCheckboxEdit).IsChecked;
                            break;
                        case "VersionsEnabled":
                            versionsEnabled = (objControl as CB_ArticleCheckboxEdit).IsChecked;
                            break;
                        case "IsImageGallery":
                            bool isImageGallery = (objControl as CB_ArticleCheckboxEdit).IsChecked;
                            break;
                        default:
                            break;
                    }
                }
                // Date controls return an object that can be DBNull, and it is passed through as
                // is.
                if (objControl is CB_ArticleDateEdit)
                {
                    switch ((objControl as CB_ArticleDateEdit).ColumnName)
                    {
                        case "IsFeaturedExpiryDate":
                            isFeaturedExpiryDate = (objControl as CB_ArticleDateEdit).Date;
                            break;
                        case "IsNewExpiryDate":
                            isNewExpiryDate = (objControl as CB_ArticleDateEdit).Date;
                            break;
                        case "ArchiveOnDate":
                            archiveOnDate = (objControl as CB_ArticleDateEdit).Date;
                            break;
                        case "StartPublishing":
                            startPublishing = (objControl as CB_ArticleDateEdit).Date;
                            break;
                        case "CreatedDate":
                            // CreatedDate is overwritten only when the control holds a date.
                            if ((objControl as CB_ArticleDateEdit).Date != DBNull.Value)
                            {
                                createdDate = Convert.ToDateTime((objControl as CB_ArticleDateEdit).Date);
                            }
                            break;
                    }
                }
                if (objControl is CB_ArticleRichTextEditorEdit)
                {
                    switch ((objControl as CB_ArticleRichTextEditorEdit).ColumnName)
                    {
                        case "Description":
                            description = (objControl as CB_ArticleRichTextEditorEdit).Text;
                            break;
                        case "EditorNote":
                             editorNote= (objControl as CB_ArticleRichTextEditorEdit).Text;
                            break;
                        case "Body":
                            body = (objControl as CB_ArticleRichTextEditorEdit).Text;
                            break;
                        case "BodyAuth":
                            bodyAuth = (objControl as CB_ArticleRichTextEditorEdit).Text;
                            break;
                        case "Title":
                            title = (objControl as CB_ArticleRichTextEditorEdit).Text;
                            break;
                    }
                }
                // The application GUID is kept as the selected string here and turned into a Guid
                // or DBNull later.
                if (objControl is CB_ArticleDropDownEdit)
                {
                    switch ((objControl as CB_ArticleDropDownEdit).ColumnName)
                    {
                        case "ContentType":
                            UrlContentType = (objControl as CB_ArticleDropDownEdit).SelectedValue;
                            break;
                        case "LM_ApplicationGuid":
                            applicationGuid = (objControl as CB_ArticleDropDownEdit).SelectedValue;
                            break;
                    }
                }
                if (objControl is CB_ArticleTextBoxEdit)
                {
                    switch ((objControl as CB_ArticleTextBoxEdit).ColumnName)
                    {
                        case "ExternalUrl":
                            externalurl = (objControl as CB_ArticleTextBoxEdit).Text;
                            break;
                        case "ExternalUrlText":
                            externalurlText = (objControl as CB_ArticleTextBoxEdit).Text;
                            break;
                        case "SEODescription":
                            SEODescription = (objControl as CB_ArticleTextBoxEdit).Text;
                            break;
                        case "SEOKeywords":
                            SEOKeywords = (objControl as CB_ArticleTextBoxEdit).Text;
                            break;
                        case "SEOTitle":
                            SEOTitle = (objControl as CB_ArticleTextBoxEdit).Text;
                            break;
                        case "ProductSKU":
                            productSKU = (objControl as CB_ArticleTextBoxEdit).Text;
                            break;
                    }
                }
                // Prices are read only if isStoreItem is already true. This depends on the
                // IsStoreItem checkbox coming before the money controls in _mDynamicControls;
                // otherwise prices stay 0.
                if (objControl is CB_ArticleMoneyBoxEdit)
                {
                    if (isStoreItem)
                    {
                        // An invalid amount ends the save before any database write, without
                        // setting a warning text.
                        if ((objControl as CB_ArticleMoneyBoxEdit).IsMoneyValid == false)
                        {
                            return;
                        }
                        switch ((objControl as CB_ArticleMoneyBoxEdit).ColumnName)
                        {
                            case "Price":
                                productPrice = Convert.ToDouble((objControl as CB_ArticleMoneyBoxEdit).Text);
                                break;
                            case "SalePrice":
                                productSalePrice = Convert.ToDouble((objControl as CB_ArticleMoneyBoxEdit).Text);
                                break;
                        }
                    }
                }
                // Checks the category tree before anything is written. An empty selection stops
                // the save with a warning, while a null selection skips the check.
                if (objControl is CB_ArticleTreeViewEdit)
                {
                    if (!(objControl as CB_ArticleTreeViewEdit).IsAuthorTreeView)
                    {
                        if ((objControl as CB_ArticleTreeViewEdit).CheckedCategories != null)
                        {
                            categories = (ArrayList)((objControl as CB_ArticleTreeViewEdit).CheckedCategories);
                            if (categories.Count == 0)
                            {
                                _lblWarning.Text = "Category is required. Please select Category.";
                                return;
                            }
                        }
                    }
                }
            }


            // We have all the content, so update or create as needed
            if (_itemID != -1)
            {
                //get default multilanguage value
                SqlDataReader dr = DataProvider.Instance().ContentsSelectOne(_itemID, DotNetNuke.Common.Utilities.Null.NullInteger, _ddlArticleLanguage.SelectedValue);
                // Existing article: its row is read in the selected language, and its stored
                // CreatedDate replaces whatever the form gave.
                DataTable dt = DotNetNuke.Common.Globals.ConvertDataReaderToDataTable(dr);
                if (dt.Rows.Count > 0)
                {
                    createdDate = Convert.ToDateTime(dt.Rows[0]["CreatedDate"]);
                }
                // With multilanguage on, the main row is updated only when editing in the
                // article's DefaultLanguage, compared ignoring case. For example, with default
                // en-US, editing de-DE skips ContentsUpdate and keeps the text only in the version
                // rows below.
                bool isDefaultLocale = true;
                if (CBSettings.GetSettingValueBool("MultilanguageEnabled"))
                {
                    isDefaultLocale = dt.Rows[0]["DefaultLanguage"].ToString().ToLower() == _ddlArticleLanguage.SelectedValue.ToLower();
                }

                if (isDefaultLocale)
                {
                    // The current user is passed as the last editor, and the article's own
                    // DefaultLanguage is passed back unchanged.
                    DataProvider.Instance().ContentsUpdate(_itemID, title,
                                                           DBNull.Value, DBNull.Value, DBNull.Value, description,
                                                           body, bodyAuth, status, imageFileNameRelativeToDisplay,
                                                           RequiredAuth, UserId, approved, createdDate,
                                                           editorNote, isFeatured, isFeaturedExpiryDate,
                                                           isNew, isNewExpiryDate, published, startPublishing,
                                                           archiveOnDate, SEOTitle, SEODescription, SEOKeywords, isVideo,
                                                           externalurl, externalurlText,
                                                           ExternalUrlNewWindow, _templateID, isStoreItem,
                                                           UrlContentType, commentsEnabled, isCommentsExpanded,
                                                           isRelatedContentExpanded, versionsEnabled,dt.Rows[0]["DefaultLanguage"].ToString());
                }
            }
            else
            {
                // Inserts the article with the current user as creator and the GUID from view
                // state, and returns the new id.
                _itemID = DataProvider.Instance().ContentsAdd(title,
                                                              UserId, DBNull.Value,
                                                              DBNull.Value, description, body,
                                                              bodyAuth, status, imageFileNameRelativeToDisplay,
                                                              RequiredAuth, UserId, (Guid)ViewState["ArticleGUID"], approved,
                                                              createdDate, editorNote,
                                                              isFeatured, isFeaturedExpiryDate, isNew,
                                                              isNewExpiryDate, published, startPublishing,
                                                              archiveOnDate, SEOTitle, SEODescription, SEOKeywords, isVideo,
                                                              externalurl, externalurlText,
                                                              ExternalUrlNewWindow, _templateID, isStoreItem,
                                                              UrlContentType, commentsEnabled, isCommentsExpanded, isRelatedContentExpanded,
                                                              versionsEnabled,_ddlArticleLanguage.SelectedValue);
                // Keeps the new id so that the next postback goes down the update branch.
                ViewState["NewArticleID"] = _itemID;

                if (_itemID != -1)
                {
                    //if product type = save price
                    if (isStoreItem)
                    {
                        // An empty selection becomes DBNull. Any other value is parsed with new
                        // Guid, which throws on a malformed string and is handled by the outer
                        // catch.
                        if (string.IsNullOrEmpty(applicationGuid.ToString()))
                        {
                            applicationGuid = DBNull.Value;
                        }
                        else
                        {
                            applicationGuid = new Guid(applicationGuid.ToString());
                        }

                        // The product row shares the article id, so later saves can find it by
                        // PostId.
                        DataProvider.Instance().ZalneLix_CB_Product_Add(_itemID, productSKU, Convert.ToDecimal(productPrice),
                                                                          Convert.ToDecimal(productSalePrice), string.Empty, string.Empty, applicationGuid);
                    }
                }
            }


                // now that the content stuff has been calculated, do the dynamic controls
                foreach (object objControl in _mDynamicControls)
                {
                    // Second pass: these controls need the article id, which is final only after
                    // the insert or update above.
                    if (objControl is CB_ArticleImageEdit)
                    {
                        (objControl as CB_ArticleImageEdit).ArticleId = _itemID;
                        (objControl as CB_ArticleImageEdit).MaxWidth = Convert.ToInt32(CBSettings.GetSettingValue(StoreConsts._sett_MAX_PHOTO_WIDTH));
                        (objControl as CB_ArticleImageEdit).MaxHeight = Convert.ToInt32(CBSettings.GetSettingValue(StoreConsts._sett_MAX_PHOTO_HEIGHT));
                        // Maximum photo size comes from the store settings. Convert.ToInt32 throws
                        // if a setting is not numeric.
                        switch ((objControl as CB_ArticleImageEdit).ColumnName)
                        {
                            // The main article image is saved without a thumbnail. If the save
                            // fails, the warning is shown and the method returns, but the article
                            // row is already written.
                            case "Image":
                                (objControl as CB_ArticleImageEdit).ThumbnailNeeded = false;

                                if (!(objControl as CB_ArticleImageEdit).SaveImage())
                                {
                                    _lblWarning.Text = (objControl as CB_ArticleImageEdit).ErrorMessage;
                                    return;
                                }

                                //image file relative
                                imageFileNameRelativeToDisplay = (objControl as CB_ArticleImageEdit).ImageFileNameRelative;

                                //update article image
                                using (CBClassesDataContext myDataContext = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
                                {
                                    // Single throws when no article row matches, and the outer
                                    // catch reports that.
                                    ZalneLix_CB_Article article = myDataContext.ZalneLix_CB_Articles.Where(cc => cc.ArticleID == _itemID).Single();
                                    if (article != null)
                                    {
                                        // The stored image is replaced only when the save produced
                                        // a path, so an empty upload keeps the current image.
                                        if (!string.IsNullOrEmpty(imageFileNameRelativeToDisplay))
                                        {
                                            article.Image = imageFileNameRelativeToDisplay;
                                            myDataContext.SubmitChanges();
                                        }
                                    }
                                }
                                break;

                            // The product image and thumbnail are processed only for store items.
                            case "ImageUrl":
                                if (!isStoreItem)
                                {
                                    //do not save the image data from this field unless we are saving as product type //
                                    break;
                                }

                                (objControl as CB_ArticleImageEdit).ThumbnailNeeded = true;
                                if (!(objControl as CB_ArticleImageEdit).SaveImage())
                                {
                                    _lblWarning.Text = (objControl as CB_ArticleImageEdit).ErrorMessage;
                                    return;
                                }
                                if (objControl != null)
                                {
                                    imageFileNameRelativeToDisplay = (objControl as CB_ArticleImageEdit).ImageFileNameRelative;
                                    if ((objControl as CB_ArticleImageEdit).ThumbnailImageFileNameRelative != null)
                                    {
                                        thumbnail = (objControl as CB_ArticleImageEdit).ThumbnailImageFileNameRelative;
                                    }
                                }

                                //update image url via ZalneLix_CB_Products
                                using (CBClassesDataContext myDataContext = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
                                {
                                    ZalneLix_CB_Product product = myDataContext.ZalneLix_CB_Products.SingleOrDefault(cc => cc.PostId == _itemID);
                                    if (product != null)
                                    {
                                        if (!string.IsNullOrEmpty(imageFileNameRelativeToDisplay))
                                        {
                                            string holder_image = imageFileNameRelativeToDisplay;
                                            string holder_thumbnail = thumbnail;
                                            // Keeps the path from "\Portals" onward. For example,
                                            // "C:\site\Portals\0\a.jpg" becomes
                                            // "\Portals\0\a.jpg", while a path without that part
                                            // is kept whole.
                                            if (holder_thumbnail.IndexOf(@"\Portals") != -1)
                                            {
                                                thumbnail = holder_thumbnail.Substring(holder_thumbnail.IndexOf(@"\Portals"),
                                                    holder_thumbnail.Length - (holder_thumbnail.IndexOf(@"\Portals")));
                                            }

                                            if (holder_image.IndexOf(@"\Portals") != -1)
                                            {
                                                imageFileNameRelativeToDisplay = holder_image.Substring(holder_image.IndexOf(@"\Portals"),
                                                holder_image.Length - (holder_image.IndexOf(@"\Portals")));
                                            }

                                            product.ImageUrl = imageFileNameRelativeToDisplay;
                                            product.IconUrl = thumbnail;
                                        }
                                        // applicationGuid may already be a Guid or DBNull from the
                                        // insert branch. Its string form is parsed again, and
                                        // DBNull gives an empty string, so it is skipped.
                                        if (applicationGuid != null && (!string.IsNullOrEmpty(applicationGuid.ToString())))
                                        {
                                            Guid appGuid = new Guid(applicationGuid.ToString());
                                            product.LM_ApplicationGuid = appGuid;
                                        }
                                        // Prices are written to an existing product even when no
                                        // new image was saved.
                                        product.Price = Convert.ToDecimal(productPrice);
                                        product.SalePrice = Convert.ToDecimal(productSalePrice);
                                        myDataContext.SubmitChanges();
                                    }
                                    else
                                    {
                                        //  Might need to add for manually added products
                                        DataProvider.Instance().ZalneLix_CB_Product_Add(_itemID, productSKU, Convert.ToDecimal(productPrice),
                                                                              Convert.ToDecimal(productSalePrice), string.Empty, string.Empty, applicationGuid);
                                        // Resubmit images just for product
                                        if (!string.IsNullOrEmpty(imageFileNameRelativeToDisplay))
                                        {
                                            product = myDataContext.ZalneLix_CB_Products.SingleOrDefault(cc => cc.PostId == _itemID);

                                            product.ImageUrl = imageFileNameRelativeToDisplay;
                                            product.IconUrl = thumbnail;

                                            myDataContext.SubmitChanges();
                                        }
                                    }


                                }
                                break;

                            default:
                                break;
                        }
                    }

                    // Saves the portal selection against the article id.
                    if (objControl is CB_ArticlePortalsEdit)
                    {
                        (objControl as CB_ArticlePortalsEdit).ItemID = _itemID;
                        (objControl as CB_ArticlePortalsEdit).SaveSelectedArticlesPortlas();
                    }

                    // Categories are checked again here because this pass returns on an empty
                    // selection too. Each id is parsed with Int32.Parse and linked to the article.
                    if (objControl is CB_ArticleTreeViewEdit)
                    {
                        if (!(objControl as CB_ArticleTreeViewEdit).IsAuthorTreeView)
                        {
                            if ((objControl as CB_ArticleTreeViewEdit).CheckedCategories != null)
                            {
                                categories = (ArrayList)((objControl as CB_ArticleTreeViewEdit).CheckedCategories);
                                if (categories.Count == 0)
                                {
                                    _lblWarning.Text = "Category is required. Please select Category.";
                                    return;
                                }
                                foreach (string categoryID in categories)
                                {
                                    DataProvider.Instance().ArticlesClassificationsAdd(_itemID, Int32.Parse(categoryID));
                                }
                            }
                        }

                        // Author links are replaced as a whole: every existing link is deleted,
                        // then the checked authors are added.
                        if ((objControl as CB_ArticleTreeViewEdit).IsAuthorTreeView)
                        {
                            if ((objControl as CB_ArticleTreeViewEdit).CheckedAuthors != null)
                            {
                                ArrayList authorItems = (ArrayList)((objControl as CB_ArticleTreeViewEdit).CheckedAuthors);
                                ZalneLix_CB_ArticlesAuthorsController authorItemController = new ZalneLix_CB_ArticlesAuthorsController();
                                ArrayList arAuthorItems = authorItemController.GetByZalneLix_CB_Articles(_itemID);
                                if (arAuthorItems != null)
                                {
                                    foreach (ZalneLix_CB_ArticlesAuthorsInfo authorLink in arAuthorItems)
                                    {
                                        authorItemController.Delete(authorLink.ArticleID, authorLink.AuthorID);
                                    }
                                }

                                // No author checked: the current user's author record is created
                                // or refreshed and linked instead.
                                if (authorItems.Count == 0)
                                {
                                    int aID = addUpdateArticleAuthor();
                                    authorItems.Add(aID.ToString());
                                }

                                foreach (string AuthorItemID in authorItems)
                                {
                                    ZalneLix_CB_ArticlesAuthorsInfo articleAuthor = new ZalneLix_CB_ArticlesAuthorsInfo();
                                    articleAuthor.ArticleID = _itemID;
                                    articleAuthor.AuthorID = Int32.Parse(AuthorItemID);
                                    authorItemController.Add(articleAuthor);
                                }
                            }
                        }
                    }

                    // A new video URL replaces every stored video for the article. A blank URL
                    // leaves them untouched.
                    if (objControl is VideoUpload)
                    {
                        // store the video     
                        if (!string.IsNullOrEmpty((objControl as VideoUpload).VideoUrl))
                        {
                            ZalneLix_CB_VideosController videocontroller = new ZalneLix_CB_VideosController();
                            ArrayList arvideoItems = videocontroller.GetByZalneLix_CB_Listings(_itemID);
                            foreach (ZalneLix_CB_VideosInfo vi in arvideoItems)
                            {
                                videocontroller.Delete(vi.VideoId);
                            }
                            ZalneLix_CB_VideosInfo VideoInfo = new ZalneLix_CB_VideosInfo();
                            VideoInfo.DateUploaded = DateTime.Now;
                            VideoInfo.ArticleID = _itemID;
                            VideoInfo.SourceType = String.Empty;
                            VideoInfo.UserId = UserId;
                            VideoInfo.VideoLength = 0;
                            VideoInfo.VideoUrl = (objControl as VideoUpload).VideoUrl;
                            videocontroller.Add(VideoInfo);
                        }
                    }
                }

                // The steps after the save need a valid article id.
                if (_itemID != -1)
                {
                    // An unapproved article triggers a mail to each user in the portal's
                    // administrator role, with an edit link. Any mail error is absorbed so the
                    // save still completes.
                    if (approved == false)
                    {
                        //get all administrators
                        //send them an email.
                        try
                        {
                            RoleController roleController = new RoleController();
                            PortalSettings portalSettings = (PortalSettings)HttpContext.Current.Items["PortalSettings"];

                            ArrayList allAdminUsers = roleController.GetUsersByRoleName(PortalId, portalSettings.AdministratorRoleName);

                            if (allAdminUsers != null)
                            {
                                string subject = "New article awaiting authorization on " + portalSettings.PortalName,
                                    body2 = "New article was added and awaits authorization at " + EditUrl("ArticleID", _itemID.ToString(), "edit");
                                foreach (UserRoleInfo ur in allAdminUsers)
                                {
                                    UserInfo u = new UserInfo();
                                    UserController uc = new UserController();
                                    u = uc.GetUser(PortalId, ur.UserID);
                                    if (u != null)
                                    {
                                        Mail.SendMail(portalSettings.Email, u.Email, "", subject, body2, "", "", "", "", "", "");
                                    }
                                }
                            }

                        }
                        catch
                        {
                        }

                    }

                    // The per-article flag and the site setting must both be on for a new version
                    // row to be added on each save, and only for the Article content type.
                    bool is_versions_enabled = CBSettings.GetSettingValueBool("VersionsEnabled");
                    bool is_multilanguage_enabled = CBSettings.GetSettingValueBool("MultilanguageEnabled");
                    if (UrlContentType == ContentType.Article.ToString() && versionsEnabled == true && is_versions_enabled == true)
                    {
                        DataProvider.Instance().ZalneLix_CB_ArticlesVersionsAdd(_itemID, -1, title, description, body, bodyAuth, UserId, DateTime.Now, UserId,_ddlArticleLanguage.SelectedValue);
                    }
                    // When versions are off but multilanguage is on, one version row per language
                    // holds the text. It is created on the first save and updated afterwards.
                    if (UrlContentType == ContentType.Article.ToString() && is_multilanguage_enabled == true && (versionsEnabled == false || is_versions_enabled == false))
                    {
                        //ADD REF: CHECK FOR EXISTING VERSIONS
                        IDataReader ir1 = DataProvider.Instance().ZalneLix_CB_ArticlesVersionsGetAll_ByArticleID(_itemID, _ddlArticleLanguage.SelectedValue);
                        DataTable dt1 = DotNetNuke.Common.Globals.ConvertDataReaderToDataTable(ir1);
                        if (dt1.Rows.Count == 0)
                        {
                            DataProvider.Instance().ZalneLix_CB_ArticlesVersionsAdd(_itemID, -1, title, description, body, bodyAuth, UserId, DateTime.Now, UserId, _ddlArticleLanguage.SelectedValue);
                        }
                        else
                        {
                            // Sorting by Version descending puts the newest version first. For
                            // example, versions 1, 3 and 2 sort to 3, 2, 1, and version 3 is
                            // updated with its number and creator kept.
                            dt1.DefaultView.Sort = "Version DESC";
                            dt1 = dt1.DefaultView.ToTable();

                            int VersionId = Convert.ToInt32(dt1.Rows[0]["VersionId"]);
                            DataProvider.Instance().ZalneLix_CB_ArticlesVersionsUpdate(VersionId, _itemID, (int)dt1.Rows[0]["Version"], title, description, body, bodyAuth, (int)dt1.Rows[0]["CreatedByUser"], DateTime.Now, UserId, _ddlArticleLanguage.SelectedValue);
                        }
                        
                    }
                    // Exit clears this editing session's selections and return URL, then goes to
                    // the module's default view.
                    if (isExit)
                    {
                        this.Session[this.CheckedCategoriesValues] = null;
                        this.Session[this.CheckedAuthorsValues] = null;

                        Session["ReturnUrlSet"] = null;
                        Response.Redirect(Globals.NavigateURL());
                    }
                }

            }
            catch (Exception ex)
            {
                Exceptions.LogException(ex);
                Skin.AddModuleMessage(this, ex.Message, ModuleMessage.ModuleMessageType.RedError);
            }
        }

        /// <summary>
        /// Handles the Click event of the delete button.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void _cmdDelete_Click(object sender, EventArgs e)
        {
            // An unsaved article has nothing to delete. Either way the session selections are
            // cleared and the page returns to the current tab.
            try
            {
                if (_itemID != -1)
                {
                    DataProvider dp = DataProvider.Instance();
                    dp.ContentsDelete(_itemID);
                }

                Session[CheckedCategoriesValues] = null;
                Session[CheckedAuthorsValues] = null;

                Page.Response.Redirect(Globals.NavigateURL(TabId));
            }
            catch (Exception exc)
            {
                // A failure is shown in the warning label rather than as a module message.
                _lblWarning.Text = exc.Message;
                Exceptions.LogException(exc);
            }
        }

        /// <summary>
        /// Handles the Click event of the cancel button.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void _btnCancel_Click(object sender, ImageClickEventArgs e)
        {
            // Leaves without saving. The session template and return URL are not cleared here.
            Response.Redirect(Globals.NavigateURL());
        }

        /// <summary>
        /// Handles the Click event of the cancel link.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void _lnkCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect(Globals.NavigateURL());
        }

        /// <summary>
        /// Handles the Click event of the next button.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Web.UI.ImageClickEventArgs"/> instance containing the event data.</param>
        private void _btnNext_Click(object sender, ImageClickEventArgs e)
        {
        }

        /// <summary>
        /// Handles the Click event of the next link button.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void _lnkNext_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Handles the Click event of the cancel button.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void _cmdCancel_Click(object sender, EventArgs e)
        {
            // Clears the template so the next visit starts fresh, and consumes the stored return
            // URL.
            Session["_templateID"] = null;

            string redirectUrl = (string)Session["ReturnUrlSet"];
            Session["ReturnUrlSet"] = null;
            // The referrer is used only when it is an absolute http(s) address on this request's
            // host. Otherwise the module's default view is used.
            if (!string.IsNullOrEmpty(redirectUrl) && isSameHostUrl(redirectUrl))
            {
                Response.Redirect(redirectUrl);
                return;
            }

            Response.Redirect(Globals.NavigateURL());
        }

        /// <summary>
        /// Checks that the url is an http(s) address on the host of the current request.
        /// </summary>
        /// <param name="url">The url to check.</param>
        /// <returns></returns>
        private bool isSameHostUrl(string url)
        {
            // A relative path fails TryCreate because an absolute URI is required, an ftp address
            // fails the scheme test, and hosts are compared ignoring case.
            Uri uri;
            return Uri.TryCreate(url, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
                && string.Equals(uri.Host, Request.Url.Host, StringComparison.OrdinalIgnoreCase);
        }

        #region Web Form Designer generated code

        /// <summary>
        /// Attaches every handler, including the Telerik grid events and the language change.
        /// OnInit calls it before base.OnInit.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.page_Load);
            this._lnkNext.Click += new EventHandler(_lnkNext_Click);
            this._btnNext.Click += new ImageClickEventHandler(_btnNext_Click);
            this._lnkCancel.Click += new EventHandler(_lnkCancel_Click);
            this._btnCancel.Click += new ImageClickEventHandler(_btnCancel_Click);
            this._cmdUpdate.Click += new EventHandler(_cmdUpdate_Click); 
            this._cmdCancel.Click += new EventHandler(_cmdCancel_Click);
            this._cmdDelete.Click += new EventHandler(_cmdDelete_Click);
            this.dgVersions.ItemCommand += new Telerik.Web.UI.GridCommandEventHandler(dgVersions_ItemCommand);
            this.dgVersions.ItemDataBound += new Telerik.Web.UI.GridItemEventHandler(dgVersions_ItemDataBound);
            this._ddlArticleLanguage.SelectedIndexChanged += new EventHandler(_ddlArticleLanguage_SelectedIndexChanged);
            this._cmdUpdateAndExit.Click += new EventHandler(_cmdUpdateAndExit_Click); 
        }

        #endregion

        // save the article and leave the page
        private void _cmdUpdateAndExit_Click(object sender, EventArgs e)
        {
            // Same save as update, then redirects when the article id is valid.
            saveAndExit(true); 
        }

        // rebind the version by the language select
        private void _ddlArticleLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The language change only rebinds the versions grid for the newly selected language.
            bindArticleVersions();
        }

        #region Versions Binding
        /// <summary>
        // bind a version control row to an id
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void dgVersions_ItemDataBound(object sender, Telerik.Web.UI.GridItemEventArgs e)
        {
            // Only data rows get button setup. Header, footer and pager rows are skipped.
            if (e.Item.ItemType == Telerik.Web.UI.GridItemType.Item || e.Item.ItemType == Telerik.Web.UI.GridItemType.AlternatingItem || e.Item.ItemType == Telerik.Web.UI.GridItemType.EditItem)
            {
                Telerik.Web.UI.GridDataItem item = e.Item as Telerik.Web.UI.GridDataItem;
                DataRowView drv = item.DataItem as DataRowView;
                {
                    foreach (TableCell cell in item.Cells)
                    {
                        foreach (Control ctr in cell.Controls)
                        {
                            if (ctr is ImageButton)
                            {
                                ImageButton imgButton = ctr as ImageButton;
                                // Every image button in the row carries the row's VersionId, which
                                // ItemCommand converts back to an int.
                                imgButton.CommandArgument = drv["VersionId"].ToString();
                                switch (imgButton.CommandName.ToLower())
                                {
                                    case "rollback":
                                        // The rollback button's visibility follows the row's
                                        // IsCurrent value.
                                        imgButton.Visible = Convert.ToBoolean(drv["IsCurrent"]);
                                        string message = Localization.GetString("VersionRollbackMessage.Text", LocalResourceFile);
                                        // The localized message is placed inside double quotes in
                                        // the confirm call.
                                        imgButton.OnClientClick = "return confirm(\"" + message + "\");";
                                        break;
                                    case "remove":
                                        imgButton.OnClientClick = "return confirm(\"" + Consts._c_Delete_Confirmation + "\");";
                                        break;
                                }
                            }
                        }
                    }
                }
            }
        }

         // do the version edits
        private void dgVersions_ItemCommand(object sender, Telerik.Web.UI.GridCommandEventArgs e)
        {
            try
            {
                // Every handled command needs a numeric VersionId. A conversion failure goes to
                // the catch below.
                int VersionId = Convert.ToInt32(e.CommandArgument);
                switch (e.CommandName.ToLower())
                {
                    case "remove":
                        // After a delete or rollback, the grid is rebound so it shows the changed
                        // version list.
                        DataProvider.Instance().ZalneLix_CB_ArticlesVersionsDelete(VersionId);
                        bindArticleVersions();
                        break;
                    case "rollback":
                        DataProvider.Instance().ZalneLix_CB_ArticlesVersions_Rollback(VersionId, _itemID);
                        bindArticleVersions();
                        break;
                    case "preview":
                        // Preview reloads this page with the chosen VersionId. An existing
                        // VersionId parameter is cut off together with everything after it. For
                        // example, "...?ArticleID=4&VersionId=9" becomes
                        // "...?ArticleID=4&VersionId=12".
                        string url = Request.Url.ToString();
                        if (Regex.IsMatch(url, "VersionId", RegexOptions.IgnoreCase))
                        {
                            int versionIndex = url.IndexOf("&VersionId=", StringComparison.OrdinalIgnoreCase);
                            if (versionIndex == -1)
                            {
                                versionIndex = url.IndexOf("?VersionId=", StringComparison.OrdinalIgnoreCase);
                            }
                            if (versionIndex != -1)
                            {
                                url = url.Substring(0, versionIndex);
                            }
                        }
                        if (url.Contains("?"))
                        {
                            url = url + "&VersionId=" + VersionId;
                        }
                        else
                        {
                            url = url + "?VersionId=" + VersionId;
                        }
                        // Ending the response stops this request, and the next load reads
                        // VersionId in page_Load.
                        Response.Redirect(url, true);
                        break;
                }
            }
            catch (Exception exc)
            {
                // Errors from the version commands are reported as module load exceptions.
                Exceptions.ProcessModuleLoadException(this, exc);
            }
        }

        #endregion
    }
}
