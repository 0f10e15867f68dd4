/*
 * Renders one content-builder article inside a DotNetNuke module, picking the article id from the
 * module setting or, failing that, from the "ArticleID" session value, which the setting also
 * overwrites. OnInit reads the setting early and may copy the article title into the module title.
 * Page_Load settles the id and, on the first request only, calls ViewArticle. ViewArticle checks
 * the license, loads the article XML into two transformers, rewrites image paths to absolute URLs,
 * applies XSL templates, and hands the body to InstantiateMultiPage, which splits it into paged
 * views when it holds page-break markers. It then adds SEO and Open Graph meta tags, while the
 * edit link redirects to the article edit control.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DotNetNuke;
using DotNetNuke.Common;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Modules.Actions;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Services.Localization;
using DotNetNuke.UI.UserControls;

using ZalneLix.ContentBuilder;
using ZalneLix.ContentBuilder.SCSTools;
using System.Data.SqlClient;
using ZalneLix.ContentBuilder.BAL;
using ZalneLix.CB.Licensing;
using System.Text.RegularExpressions;

namespace ZalneLix.ContentBuilder
{
    public class CB_SingleViewXml : PortalModuleBase, IActionable
    {
        protected Label lblView;
        protected Panel pnlAuthors;
        protected PlaceHolder plhMultipageContent;
        /// <summary>
        /// Replaced by a new instance on every InstantiateMultiPage call, and added to
        /// plhMultipageContent only when the body splits into more than one page.
        /// </summary>
        protected ZalneLix.CB.ComponentArt.Web.UI.MultiPage mpContent;
        protected ZalneLix.ContentBuilder.UserControls.CB_ProductOptions _ctlCB_ProductOptions;
        protected Label _lblTitle;
        protected LinkButton _lnkEditArt;
        protected Panel pnlAll;
        protected Literal litLicInfo;
        protected ZalneLix.ContentBuilder.UserControls.PhotoAlbum _ctlPhotoAlbum;
        protected HtmlControl _trPhotos;
        protected HtmlControl _pnlRelated;
        protected ZalneLix.ContentBuilder.UserControls.CB_RelatedArticles _ctlCB_RelatedArticles;

        /// <summary>
        /// Stays -1 until a module setting or the session supplies an id; Page_Load returns before
        /// rendering when neither exists.
        /// </summary>
        int ItemID = -1;

        #region events

        /// <summary>
        /// Handles Page Load event
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            // Child controls receive this module's configuration so they read the same module
            // settings as this control.
            _ctlCB_ProductOptions.ModuleConfiguration = this.ModuleConfiguration;
            _ctlPhotoAlbum.ModuleConfiguration = this.ModuleConfiguration;
            _ctlCB_RelatedArticles.ModuleConfiguration = this.ModuleConfiguration;

            // The edit link is visible only when EditLinkVisible finds an article-browser module
            // and the user can edit this module.
            _lnkEditArt.Visible = EditLinkVisible();
            if (Settings["SETTING_SINGLE_VIEW"] != null)
            {
                ItemID = int.Parse((string)Settings["SETTING_SINGLE_VIEW"]);
            }
            // Without a fixed article setting, the id set in session elsewhere is used; int.Parse
            // throws if the stored value is not numeric.
            if (Settings["SETTING_SINGLE_VIEW"] == null && Session["ArticleID"] != null)
            {
                ItemID = int.Parse(Session["ArticleID"].ToString());
            }
            else if (Settings["SETTING_SINGLE_VIEW"] != null)
            {
                // A fixed setting always wins and is written to session, so it replaces any
                // article id stored there.
                ItemID = int.Parse((string)Settings["SETTING_SINGLE_VIEW"]);
                Session["ArticleID"] = ItemID;
                // With an empty body this only creates an unattached MultiPage and returns false.
                InstantiateMultiPage(string.Empty,false);
            }
            else if (Settings["SETTING_SINGLE_VIEW"] == null && Session["ArticleID"] == null)
            {
                // With no article id at all, the view label is hidden and the method returns
                // before ViewArticle runs.
                lblView.Visible = false;
                InstantiateMultiPage(string.Empty,false);
                return;
            }
            _ctlCB_ProductOptions.PostId = ItemID;
            // ViewArticle runs on the first request only; postbacks do not reload or re-render the
            // article.
            if (!IsPostBack)
            {
                ViewArticle();
                try
                {
                    if (Page.Request.UrlReferrer != null)
                    {
                        try {
                            // The referring URL is kept in view state, and a referrer also sets
                            // the session flag "SEARCH_AUTO" to true.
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

        /// <summary>
        /// Builds the article view: title and header output from XSL transforms, the body either as
        /// paged views or inline, store-item options, photo visibility and head meta tags. Any
        /// exception is logged and shown as a module message.
        /// </summary>
        public void ViewArticle()
        {
            string strMessage = null;
            try
            {
                // When the license check fails, the whole panel is hidden, the returned message is
                // shown and nothing else is rendered.
                if (!LicenseUtilsConfig.FilterCheckLicenseIsValid(Request, out strMessage))
                {
                    pnlAll.Visible = false;
                    litLicInfo.Text = strMessage ;
                    return;
                }
                // Holds "False" until the XML sets it, so store-item branches run only when the
                // IsStoreItem attribute is exactly "1".
                string isStoreItem = false.ToString();
                string strIconUrl;
                string strImageUrl = "";
                string seoTitle="", seoDesc="", seoKey="";

                ZalneLix_CB_PermissionsController _CB_PermissionsController = new ZalneLix_CB_PermissionsController();
                // The user's permissions decide, through AllowViewSubscriber, which body content
                // the body query returns.
                ZalneLix_CB_PermissionsForUserInfo _CB_PermissionsForUserInfo = _CB_PermissionsController.GetGrantedForUser(PortalId, UserId, ItemID);

                DataProvider objDP = DataProvider.Instance();

                 SqlDataReader dr = objDP.ArticlesSelectOneXML(ItemID, ModuleId,  Null.NullInteger, System.Threading.Thread.CurrentThread.CurrentCulture.Name);
                 string pHTML = objDP.ContentsSelectBody(ItemID, _CB_PermissionsForUserInfo.AllowViewSubscriber, Null.NullInteger, System.Threading.Thread.CurrentThread.CurrentCulture.Name);
                 if (!string.IsNullOrEmpty(pHTML))
                     pHTML = Regex.Replace(pHTML, "src=&quot;/portals", "src=&quot;http://" + PortalSettings.PortalAlias.HTTPAlias + "/portals", RegexOptions.IgnoreCase);
                 else
                     pHTML = string.Empty;
                SCSToolXML scsToolTitle = new SCSToolXML();
                SCSToolXML scsToolBody = new SCSToolXML();
                scsToolTitle.LoadXML(dr);
                // The same query runs again so the body transform gets its own XML document. The
                // first reader has already been consumed by LoadXML.
                dr = objDP.ArticlesSelectOneXML(ItemID, ModuleId, Null.NullInteger, System.Threading.Thread.CurrentThread.CurrentCulture.Name);
                scsToolBody.LoadXML(dr);
                System.Xml.XmlNodeList nodeList;
                System.Xml.XmlNode parentNode;
                // Every loop here breaks after its first pass, so only the first child of the
                // first ROOT element is read and changed.
                nodeList = scsToolTitle.Document.GetElementsByTagName("ROOT");
                foreach (System.Xml.XmlNode parentNode_loopVariable in nodeList)
                {
                    parentNode = parentNode_loopVariable;
                    foreach (System.Xml.XmlNode AttrNode in parentNode.ChildNodes)
                    {
                        System.Xml.XmlNodeReader reader = new System.Xml.XmlNodeReader(AttrNode);
                        reader.Read();
                        string _parentNodeID;
                        _parentNodeID = reader.GetAttribute("Title");
                        seoTitle = reader.GetAttribute("SEOTitle");
                        seoDesc = reader.GetAttribute("SEODescription");
                        seoKey = reader.GetAttribute("SEOKeywords");
                        isStoreItem = reader.GetAttribute("IsStoreItem");
                        strIconUrl = reader.GetAttribute("IconUrl");
                        strImageUrl = reader.GetAttribute("ImageUrl");
                        if (!string.IsNullOrEmpty(strIconUrl))
                        {
                            // Rewrites the stored icon path in the XML to an absolute URL before
                            // the XSL transform.
                            AttrNode.Attributes["IconUrl"].Value = GetVirtualPath(strIconUrl);
                        }
                        // With no image, the loop stops before the store-item check, so
                        // strImageUrl stays empty and og:image is later empty.
                        if (string.IsNullOrEmpty(strImageUrl))
                        {
                            break;
                        }
                        AttrNode.Attributes["ImageUrl"].Value = GetVirtualPath(strImageUrl);
                        if (isStoreItem == "1")
                        {
                            // Store items lose their image in the title document only. The image
                            // still reaches the store-item title template through the body
                            // document.
                            AttrNode.Attributes["ImageUrl"].Value = "";
                        }

                        break;
                    }
                    break;
                }
                nodeList = scsToolBody.Document.GetElementsByTagName("ROOT");
                foreach (System.Xml.XmlNode parentNode_loopVariable in nodeList)
                {
                    parentNode = parentNode_loopVariable;
                    foreach (System.Xml.XmlNode AttrNode in parentNode.ChildNodes)
                    {
                        System.Xml.XmlNodeReader reader = new System.Xml.XmlNodeReader(AttrNode);
                        reader.Read();
                        strImageUrl = reader.GetAttribute("ImageUrl");
                        if (string.IsNullOrEmpty(strImageUrl))
                        {
                            break;
                        }
                        AttrNode.Attributes["ImageUrl"].Value = GetVirtualPath(strImageUrl);

                        break;
                    }
                    break;
                }

                // The title document goes through the article-view template and the body document
                // through the store-item title template, both in the control's XmlXsl folder.
                scsToolTitle.LoadXSL(MapPath(this.TemplateSourceDirectory) + "\\XmlXsl\\CB_ArticleView.xsl");
                scsToolBody.LoadXSL(MapPath(this.TemplateSourceDirectory) + "\\XmlXsl\\CB_StoreItemTitle.xsl");

                bool showAllContent = false;
                if (Settings["SETTING_SINGLE_VIEW_CONTENT_SHOW_AS_ONE_PAGE"] != null)
                {
                    showAllContent = bool.Parse(Settings["SETTING_SINGLE_VIEW_CONTENT_SHOW_AS_ONE_PAGE"].ToString());
                }
                // True only when the body was split into several page views placed in the
                // placeholder; then the label carries only the title output.
                if (this.InstantiateMultiPage(pHTML, showAllContent))
                {
                    lblView.Text = scsToolTitle.Transformation();
                }
                else
                {
                    // In the single-page case both marker spellings become line breaks, and the
                    // formatted, HTML-decoded body follows the title output.
                    pHTML = pHTML.Replace("[Page Break]", "<br />").Replace("[PageBreak]", "<br />");
                    lblView.Text = scsToolTitle.Transformation() + Decode(Utils.FormatText(pHTML));
                }
                if (isStoreItem == "1")
                {
                    // _lblTitle is filled only for store items, but it is HTML-decoded in every
                    // case.
                    _lblTitle.Text = scsToolBody.Transformation();
                }
                _lblTitle.Text = Server.HtmlDecode(_lblTitle.Text);
                if (isStoreItem == "1")
                {
                    _ctlCB_ProductOptions.PostId = ItemID;
                    _ctlCB_ProductOptions.Visible = true;
                }

                ZalneLix_CB_FilesController fileController = new ZalneLix_CB_FilesController();
                ArrayList images = fileController.GetAll_ByArticle(ItemID);
                // The photo row shows only when the article has at least one file record.
                _trPhotos.Visible = (images.Count>0);
                _ctlPhotoAlbum.PostId = ItemID;

                //metatags
                if (seoTitle != string.Empty)
                {
                    // The title meta has tags stripped; description and keywords are added as read
                    // from the XML.
                    HtmlMeta htmlMeta = new HtmlMeta();
                    htmlMeta.Name = "title";
                    htmlMeta.Content = Utils.StripTagsRegex(seoTitle);
                    Page.Header.Controls.Add(htmlMeta);
                }
                if (seoDesc != string.Empty)
                {
                    HtmlMeta htmlMeta = new HtmlMeta();
                    htmlMeta.Name = "description";
                    htmlMeta.Content = seoDesc;
                    Page.Header.Controls.Add(htmlMeta);
                }
                if (seoKey != string.Empty)
                {
                    HtmlMeta htmlMeta = new HtmlMeta();
                    htmlMeta.Name = "keywords";
                    htmlMeta.Content = seoKey;
                    Page.Header.Controls.Add(htmlMeta);
                }

                //og:tags
                DotNetNuke.Framework.CDefault docType = Page as DotNetNuke.Framework.CDefault;
                // Only a DotNetNuke default page exposes HtmlAttributes; there the og and fb
                // namespace prefixes are declared on the html element if not already present.
                if (docType != null)
                {
                    string xmlns = docType.HtmlAttributes["xmlns:og"];
                    if (string.IsNullOrEmpty(xmlns))
                    {
                        docType.HtmlAttributes.Add("xmlns:og", "http://opengraphprotocol.org/schema/");
                    }
                    xmlns = docType.HtmlAttributes["xmlns:fb"];
                    if (string.IsNullOrEmpty(xmlns))
                    {
                        docType.HtmlAttributes.Add("xmlns:fb", "http://www.facebook.com/2008/fbml");
                    }
                }

                // add OpenGraph meta tags for social sharing
                addMetaTag("og:title", Utils.StripTagsRegex(returnArticleTitle()));    //article title
                // og:title comes from a separate title query, not from the XML, with tags
                // stripped.
                addMetaTag("og:type", "article");    //of type: article
                addMetaTag("og:image", (string.IsNullOrEmpty(strImageUrl) ? "" : GetVirtualPath(strImageUrl)));  //strImageUrl file 
                // og:url points back to this tab with ArticleID and module id parameters, so the
                // shared link reopens the same article.
                string[] strParamsList = { "ArticleID=" + ItemID, Consts.C_CB_MODULE_ID + "=" + ModuleId };
                string strURL = Globals.NavigateURL(TabId, "", strParamsList);
                addMetaTag("og:url", strURL);  //url to content
            }
            catch (Exception ex)
            {
                // Failures are logged and shown as a red module message instead of breaking the
                // page.
                DotNetNuke.Services.Exceptions.Exceptions.LogException(ex);
                DotNetNuke.UI.Skins.Skin.AddModuleMessage(this, ex.Message, DotNetNuke.UI.Skins.Controls.ModuleMessage.ModuleMessageType.RedError);
            }
        }

        /// <summary>
        /// Runs before Page_Load and reads only the module setting, so with no setting ItemID is
        /// still -1 when UpdateModuleTitle runs.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);

            if (Settings["SETTING_SINGLE_VIEW"] != null)
            {
                ItemID = int.Parse((string)Settings["SETTING_SINGLE_VIEW"]);
            }

            //UpdateModuleTitle
            if (Settings["SETTING_SINGLE_VIEW_SHOW_TITLE"] != null && bool.Parse(Settings["SETTING_SINGLE_VIEW_SHOW_TITLE"].ToString()))
            {
                UpdateModuleTitle();
            }
        }

        /// <summary>
        /// Wires the load and edit-link handlers; OnInit calls it before base.OnInit.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this._lnkEditArt.Click += new System.EventHandler(this._lnkEditArt_Click);
        }

        #region Event Handlers
        /// <summary>
        /// Handles PageRedirect event
        /// </summary>
        ///		
        private void _lnkEditArt_Click(System.Object sender, System.EventArgs e)
        {
            string strURL;
            string strURL1;
            // Looks up an article-browser module on the portal. When one exists and is not this
            // module, editing happens on that module's tab.
            ModuleController objModules = new ModuleController();
            ModuleInfo objModuleInfo = objModules.GetModuleByDefinition(PortalId, "ZalneLix.CB.ArticleBrowser");
            if (!DotNetNuke.Entities.Host.Host.UseFriendlyUrls)
            {
                // Default target: the edit control of this module, with the mid parameter written
                // in the form the friendly-URL setting expects.
                strURL = DotNetNuke.Common.Globals.NavigateURL(Consts.CB_ART_CONTENT_EDIT, "mid=" + ModuleId);
            }
            else
            {
                strURL = DotNetNuke.Common.Globals.NavigateURL(Consts.CB_ART_CONTENT_EDIT, "mid", ModuleId.ToString());
            }
            strURL1 = strURL;
            if ((objModuleInfo != null) && (objModuleInfo.ModuleID != this.ModuleId))
            {
                int iInstance = objModuleInfo.ModuleID;
                if (!DotNetNuke.Entities.Host.Host.UseFriendlyUrls)
                {
                    // Passes the browser module's id (this module's id if it were -1) and the
                    // current ArticleID so the editor opens this article.
                    strURL1 = DotNetNuke.Common.Globals.NavigateURL(objModuleInfo.TabID, Consts.CB_ART_CONTENT_EDIT, "mid=" + ((iInstance != -1) ? iInstance.ToString() : ModuleId.ToString()), "ArticleID=" + ItemID);
                }
                else
                {
                    strURL1 = DotNetNuke.Common.Globals.NavigateURL(objModuleInfo.TabID, Consts.CB_ART_CONTENT_EDIT, "mid", (iInstance != -1) ? iInstance.ToString() : ModuleId.ToString(), "ArticleID", ItemID.ToString());
                }
            }
            // Passing true ends the current response after the redirect.
            Response.Redirect(strURL1, true);
        }

        #endregion


        /// <summary>
        /// Writes the tag-stripped article title into the stored module title and control title,
        /// then into the current context so this request shows it too. With no title row, nothing
        /// changes.
        /// </summary>
        private void UpdateModuleTitle()
        {
            DataProvider objDP = DataProvider.Instance();

            SqlDataReader dr = objDP.ContentsSelectGetArticleTitle(ItemID, ModuleId);
            DataTable dt = Globals.ConvertDataReaderToDataTable(dr);
            if (dt.Rows.Count > 0)
            {
                ModuleController objModules = new ModuleController();
                ModuleInfo modInfo = objModules.GetModule(this.ModuleId, this.TabId);
                modInfo.ModuleTitle = Utils.StripTagsRegex(dt.Rows[0]["Title"].ToString());
                modInfo.ModuleControl.ControlTitle = Utils.StripTagsRegex(dt.Rows[0]["Title"].ToString());
                objModules.UpdateModule(modInfo);
                ModuleContext.Configuration.ModuleTitle = Utils.StripTagsRegex(dt.Rows[0]["Title"].ToString());
            }

        }

        /// <summary>
        /// Splits the body on "[Page Break]" or "[PageBreak]" into page views, each with a footer
        /// pager. It returns false without attaching anything when the body is empty,
        /// showAllContent is set, or no marker occurs. "A[Page Break]B[PageBreak]C" gives three
        /// views.
        /// </summary>
        private bool InstantiateMultiPage(string pBody,bool showAllContent)
        {
            if (pBody == string.Empty || showAllContent)
            {
                mpContent = new ZalneLix.CB.ComponentArt.Web.UI.MultiPage();
                mpContent.ID = "mpContent";
                mpContent.CssClass = "MultiPage";
                mpContent.AppKey = Consts.C_APP_KEY;
                return false;
            }
            string[] strSplitters = { "[Page Break]","[PageBreak]" };
            // StringSplitOptions.None keeps empty pieces, so a body starting with a marker still
            // yields an empty first element.
            string[] aPages = pBody.Split(strSplitters, StringSplitOptions.None);
            mpContent = new ZalneLix.CB.ComponentArt.Web.UI.MultiPage();
            mpContent.ID = "mpContent";
            mpContent.CssClass = "MultiPage";
            mpContent.AppKey = Consts.C_APP_KEY;
            // One piece means there was no marker, and the caller renders the body inline.
            if (aPages.Length==1)
            {
                return false;
            }
            int pageID = 1;

            foreach (string oPage in aPages)
            {
                // Empty pieces get no view and do not advance pageID, but they still count in
                // aPages.Length and thus in the page total.
                if (oPage != string.Empty)
                {
                    ZalneLix.CB.ComponentArt.Web.UI.PageView pv = new ZalneLix.CB.ComponentArt.Web.UI.PageView();
                    pv.CssClass = "PageContent";
                    mpContent.PageViews.Add(pv);
                    Label l = new Label();
                    l.CssClass = "Normal";
                    l.Text = Decode(Utils.FormatText(oPage));
                    pv.Controls.Add(l);
                    Literal lPager = new Literal();

                    string strPager = string.Empty;
                    int iNumberOfRows = 1;

                    string strPageOutput = string.Empty;
                    // With one row per page, the page total equals the number of split pieces.
                    int iNumberOfPages = aPages.Length / iNumberOfRows;
                    if ((aPages.Length % iNumberOfRows) > 0)
                    {
                        iNumberOfPages++;
                    }
                    if ((pageID > iNumberOfPages) || (pageID < 1))
                    {
                        pageID = 1;
                    }
                    int i = 0;
                    int iPages = 0;
                    // The pager shows a window of up to two pages on each side of the current one.
                    // With 7 pages and page 4 it lists 2 to 6 plus Prev to 3 and Next to 5. With
                    // page 1 it lists 1 to 3 and Next only.
                    int iStart = pageID - 2;
                    if (iStart < 1) { iStart = 1; }
                    int iEnd = pageID + 2;
                    if (iEnd > iNumberOfPages) { iEnd = iNumberOfPages; }
                    for (int x = iStart; x <= iEnd; x++)
                    {
                        if (x == pageID)
                        {
                            strPageOutput = strPageOutput + "<td class=\"DMDVFooterActivePage\">&nbsp;" + x + "&nbsp;</td>";
                        }
                        else
                        {
                            // Other pages link to a client-side GoTo function with the target page
                            // number.
                            strPageOutput = strPageOutput + "<td class=\"DMDVFooterLinkPage\">&nbsp;<a href=\"javascript:GoTo(" + x + ")\";>" + x + "</a>&nbsp;</td>";
                        }
                        if (i > 25)
                        {
                            i = 0;
                            strPageOutput = strPageOutput + "<br/>";
                        }
                        i++;
                        iPages++;
                    }
                    if (iStart != 1)
                    {
                        strPageOutput = "<td class=\"DMDVFooterLinkPage\">&nbsp;<a href=\"javascript:GoTo(" + (pageID - 1) + ")\";>Prev</a>&nbsp;</td>" + strPageOutput;
                    }
                    if (iEnd != iNumberOfPages)
                    {
                        strPageOutput = strPageOutput + "<td class=\"DMDVFooterLinkPage\">&nbsp;<a href=\"javascript:GoTo(" + (pageID + 1) + ")\";>Next</a>&nbsp;</td>";
                    }
                    // Wraps the links in a footer table headed "Page n of total".
                    strPageOutput = "<br/><br/><table class=\"DMDVFooter\"><tr><td class=\"DMDVFooterTitle\"> Page " + pageID + " of " + iNumberOfPages + "</td>" + strPageOutput + "</tr></table>";
                    strPager += strPageOutput;


                    lPager.Text = strPager;
                    pv.Controls.Add(lPager);
                    pageID++;
                }
            }
            // The MultiPage is attached to the placeholder only here, in the multi-page case.
            plhMultipageContent.Controls.Add(mpContent);
            return true;
        }

        /// <summary>
        /// Decodes HTML
        /// </summary>
        /// <param name="strHtml">string - Html</param>
        private string Decode(string strHtml)
        {
            return Server.HtmlDecode(strHtml);
        }
        private string GetVirtualPath(string physicalPath)
        {

            if (string.IsNullOrEmpty(physicalPath))
            {
                return "";
            }
            string rootpath = Server.MapPath("~/");

            physicalPath = physicalPath.Replace(rootpath, "");
            physicalPath = physicalPath.Replace("\\", "/");
            return ("http://" + PortalSettings.PortalAlias.HTTPAlias + "/" + physicalPath);
        }

        /// <summary>
        /// Requires both an article-browser module on the portal and edit rights on this module.
        /// </summary>
        bool EditLinkVisible()
        {
            ModuleController objModules = new ModuleController();
            ModuleInfo objModuleInfo = objModules.GetModuleByDefinition(PortalId, "ZalneLix.CB.ArticleBrowser");
            return ((objModuleInfo != null) && IsEditable);
        }

        /// <summary>
        /// Adds an Open Graph tag using the property attribute. It is skipped when any HtmlMeta
        /// already in the header has the same Content, whatever its name. For example, og:title is
        /// dropped when it equals the stripped SEO title added earlier.
        /// </summary>
        private void addMetaTag(string pTagName, string pTagContent)
        {
            HtmlMeta htmlMeta = new HtmlMeta();
            htmlMeta.Content = pTagContent;
            htmlMeta.Attributes.Add("property", pTagName);

            // checks if meta tag already exists - avoiding duplication
            bool contentMetaTagExists = false;

            for (int i = 0; i < Page.Header.Controls.Count; i++)
            {
                if (Page.Header.Controls[i] is HtmlMeta)
                {
                    if ((Page.Header.Controls[i] as HtmlMeta).Content == pTagContent)
                        contentMetaTagExists = true;
                }
            }

            // if no duplication add meta tag to page
            if (!contentMetaTagExists)
            {
                Page.Header.Controls.Add(htmlMeta);
            }
        }

        /// <summary>
        /// Returns the Title of the first row, or "" when the query returns no rows.
        /// </summary>
        private string returnArticleTitle()
        {
            string strTitle = "";
            DataProvider objDP = DataProvider.Instance();
            SqlDataReader dr = objDP.ContentsSelectGetArticleTitle(ItemID, ModuleId);
            DataTable dtTitle = Globals.ConvertDataReaderToDataTable(dr);

            if ((dtTitle.Rows.Count > 0))
            {
                strTitle = dtTitle.Rows[0]["Title"].ToString();
            }
            return strTitle;
        }

        #region IActionable Members
        /// <summary>
        /// Supplies one edit-level menu action that opens the module's ArticlesSingleViewOptions
        /// control.
        /// </summary>
        public ModuleActionCollection ModuleActions
        {
            get
            {
                ModuleActionCollection Actions = new ModuleActionCollection();

                Actions.Add(GetNextActionID(), Localization.GetString("ModuleOptions", this.LocalResourceFile), "", "", "", this.EditUrl("ArticlesSingleViewOptions"), false, DotNetNuke.Security.SecurityAccessLevel.Edit, true, false);

                return Actions;
            }
        }
        #endregion

    
    }
}
