/*
 * Renders one content article inside a portal module. The article id comes from the query string
 * or, failing that, the session. ViewArticle checks the license and the user's permissions, loads
 * the article XML twice into two XSL tools (one for the article or store view, one for the
 * store-item title), and rewrites image paths to absolute portal URLs. It sets the page title, SEO
 * meta tags and Open Graph tags, then either splits the body into paged views at page-break
 * markers or appends it inline after the XSL output, replacing embedded external-source tags with
 * HTML tables. Ratings, comments, authors, product options, photos and a video player are shown
 * according to permissions and per-article flags, and a callback saves those flags. OnInit
 * resolves the id and updates the module title before Page_Load runs ViewArticle, which it does on
 * the first request only.
 */
namespace ZalneLix.ContentBuilder
{
    using System;
    using System.Collections;
    using System.Configuration;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Xml;

    using ZalneLix.ContentBuilder.BAL;
    using ZalneLix.ContentBuilder.SCSTools;
    using ZalneLix.ContentBuilder.Tools;
    using ZalneLix.ContentBuilder.UserControls;
    using ZalneLix.CB.Licensing;
    
    using ZalneLix.CB.ComponentArt.Web.UI;

    using DotNetNuke.Common;
    using DotNetNuke.Common.Utilities;
    using DotNetNuke.Entities.Modules;
    using DotNetNuke.Entities.Modules.Actions;
    using DotNetNuke.Security;
    using DotNetNuke.Services.Localization;

    public class CB_ArticleViewXml : PortalModuleBase, IActionable
    {
        /// <summary>
        /// Article being shown; stays -1 until OnInit or Page_Load reads it from the request or
        /// session.
        /// </summary>
        private int ItemId = -1;
        /// <summary>
        /// Id of the listing module passed in the query string; ViewArticle reads that module's
        /// settings, and UpdateModuleTitle uses it in the title lookup.
        /// </summary>
        private int CbModuleId = -1;
        /// <summary>
        /// Version to load; -1 unless a VersionId parameter is present, and passed as is to every
        /// content query.
        /// </summary>
        private int _itemVersionId = -1;
        /// <summary>
        /// Defaults that ViewArticle overwrites when the listing module settings contain the
        /// matching keys.
        /// </summary>
        protected bool showAuthorWithArticle = false;
        protected bool showShortBio = true;

        protected System.Web.UI.WebControls.Label lblView;
        protected System.Web.UI.WebControls.HyperLink cmdReturn;
        protected CB_ContentRate Rate;
        protected CB_CommentsEx _ctlComments;
        protected System.Web.UI.WebControls.Panel pnlAuthors;
        protected System.Web.UI.WebControls.Repeater Repeater1;
        protected System.Web.UI.WebControls.Panel pnlAll;
        protected ZalneLix.ContentBuilder.UserControls.CB_EmailPageLink ctrEmailPageLink;
        protected ZalneLix.CB.ComponentArt.Web.UI.Snap snpComments;
        protected ZalneLix.CB.ComponentArt.Web.UI.Snap snpRating;
        protected ZalneLix.CB.ComponentArt.Web.UI.Snap snpRelatedArticles;
        protected System.Web.UI.WebControls.PlaceHolder plhMultipageContent;
        protected ZalneLix.CB.ComponentArt.Web.UI.MultiPage mpContent;
        protected System.Web.UI.WebControls.Label _lblTitle;
        protected ZalneLix.ContentBuilder.UserControls.CB_ProductOptions _ctlCB_ProductOptions;
        protected System.Web.UI.WebControls.LinkButton _lnkEditArt;
        protected ZalneLix.ContentBuilder.UserControls.CB_RelatedArticles _ctlCB_RelatedArticles;
        protected CheckBox _chkCommentsEnabled;

        protected ZalneLix.CB.ComponentArt.Web.UI.CallBack callBackCommentsEnabled;
        protected CheckBox _chkIsCommentsExpanded;
        protected CheckBox _chkIsRelatedContentExpanded;
        protected System.Web.UI.WebControls.Literal litLicInfo;
        protected System.Web.UI.WebControls.Literal _litPlayer;
        protected PhotoAlbum _ctlPhotoAlbum;
        protected System.Web.UI.HtmlControls.HtmlTableRow _trPhotos;

        /// <summary>
        /// The hosting page cast to the platform's default page type so the browser title can be
        /// set; the cast throws if the module is hosted elsewhere.
        /// </summary>
        public DotNetNuke.Framework.CDefault BasePage
        {
            get { return (DotNetNuke.Framework.CDefault)this.Page; }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Clears a session value on every load, postbacks included.
            Session["UrlReferrerCss"] = null;
            // Child controls receive this module's configuration before anything is rendered, so
            // they resolve settings and resources against it.
            _ctlCB_ProductOptions.ModuleConfiguration = this.ModuleConfiguration;
            _ctlCB_RelatedArticles.ModuleConfiguration = this.ModuleConfiguration;
            _ctlComments.ModuleConfiguration = this.ModuleConfiguration;
            _ctlPhotoAlbum.ModuleConfiguration = this.ModuleConfiguration;
            _lnkEditArt.Visible = EditLinkVisible();
            // A non-numeric VersionId makes Int32.Parse throw; there is no fallback.
            if (Request.Params["VersionId"] != null)
            {
                _itemVersionId = Int32.Parse(Request.Params["VersionId"]);
            }
            // An ArticleID in the query wins and is stored in the session, so later requests
            // without the parameter reopen the same article.
            if (Request["ArticleID"] == null && Session["ArticleID"] != null)
            {
                ItemId = Int32.Parse(Session["ArticleID"].ToString());
            }
            else if(Request["ArticleID"] != null)
            {
                ItemId = Int32.Parse(Request["ArticleID"]);
                Session["ArticleID"] = ItemId;
            }
            else if(Request["ArticleID"] == null && Session["ArticleID"] == null)
            {
                this.pnlAll.Visible = false;
                this.cmdReturn.Visible = false;
                this.Rate.Visible = false;
                this._ctlComments.Visible = false;
                Repeater1.Visible = false;
                this.InstantiateMultiPage(string.Empty,false);
                return;
            }

            // Called with an empty body, InstantiateMultiPage only creates a fresh, unattached
            // MultiPage and returns false; the real paging happens later inside ViewArticle.
            if(Request.Params[Consts.C_CB_MODULE_ID]!=null)
            {
                CbModuleId = Int32.Parse(Request.Params[Consts.C_CB_MODULE_ID]);
                InstantiateMultiPage(string.Empty,false);
            }

            _ctlCB_ProductOptions.PostId = ItemId;
            // ViewArticle runs on the first load only; postbacks keep the rendered state from view
            // state.
            if(!IsPostBack)
            {
                // Both panels are expanded while ViewArticle runs. ViewArticle then sets the
                // comments panel from the article flag, and the rating panel is always collapsed
                // afterwards.
                snpRating.IsCollapsed = false;
                snpComments.IsCollapsed = false;
                ViewArticle();
                snpRating.IsCollapsed = true;
                #region Return

                try
                {
                    // The Return link is shown only when the browser sent a referrer; reading the
                    // referrer can throw on a malformed header, so each access is guarded and
                    // falls back to hidden or empty.
                    cmdReturn.Visible = Page.Request.UrlReferrer != null;
                }
                catch
                {
                    cmdReturn.Visible = false;
                }

                try
                {
                    if(Page.Request.UrlReferrer != null)
                    {
                        try
                        {
                            cmdReturn.NavigateUrl = Page.Request.UrlReferrer.ToString();
                            ViewState["UrlRefferer"] = Page.Request.UrlReferrer;
                        }
                        catch
                        {
                           ViewState["UrlRefferer"] = "";
                        }

                        // Set whenever a referrer exists.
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

                #endregion
            }
            _chkCommentsEnabled.Text = Localization.GetString("_chkCommentsEnabled",this.LocalResourceFile);
            _chkIsCommentsExpanded.Text = Localization.GetString("_chkIsCommentsExpanded",this.LocalResourceFile);
            _chkIsRelatedContentExpanded.Text = Localization.GetString("_chkIsRelatedContentExpanded",this.LocalResourceFile);
            cmdReturn.Text = Localization.GetString("cmdReturn",this.LocalResourceFile);


            // Shows the e-mail link only if the global setting parses as a boolean; a missing or
            // unparseable setting leaves the markup's default visibility.
            ZalneLix_CB_GlobalSettingsController ctrGs = new ZalneLix_CB_GlobalSettingsController();
            ZalneLix_CB_GlobalSettingsInfo gs = ctrGs.GetItem(Consts.C_GS_EMAIL_A_FRIEND_ENABLED);
            if(gs != null)
            {
                try
                {
                    ctrEmailPageLink.Visible = Convert.ToBoolean(gs.SettingValue);
                }
                catch { }
            }
        }



        /// <summary>
        /// Builds the whole article view. The order matters: license, permissions, listing
        /// settings, content XML, head tags, XSL and body, then ratings, comments, authors, and
        /// finally store options and video.
        /// </summary>
        public void ViewArticle()
        {
            string message;

            // On an invalid license only the message is shown and nothing else is loaded.
            if (!LicenseUtilsConfig.FilterCheckLicenseIsValid(Request, out message))
            {
                pnlAll.Visible   = false;
                litLicInfo.Text = message;
                return;
            }

            ZalneLix_CB_PermissionsController permissionsController = new ZalneLix_CB_PermissionsController();
            ZalneLix_CB_PermissionsForUserInfo permissions = permissionsController.GetGrantedForUser(PortalId, UserId, ItemId);
            ModuleController objmodules = new ModuleController();
            ModuleInfo modInto = null;
            // Looks for the listing module whose id matches CbModuleId among the portal's listing
            // modules; if none matches, modSettingsHT stays null and the defaults below are used.
            ArrayList aListOfListingModule = objmodules.GetModulesByDefinition(PortalId, "ZalneLix.CB.ListView");
            foreach (ModuleInfo mi in aListOfListingModule)
            {
                if(mi.ModuleID == CbModuleId)
                {
                    modInto = mi;
                    break;
                }

            }

       

            Hashtable modSettingsHT = null;
            if(modInto!=null)
            {
                modSettingsHT = objmodules.GetModuleSettings(modInto.ModuleID);
            }


            DataProvider dp = DataProvider.Instance();
            
            
            // The article XML is requested with this module's ModuleId, not CbModuleId.
            SqlDataReader datareader = dp.ArticlesSelectOneXML(ItemId,ModuleId,_itemVersionId,System.Threading.Thread.CurrentThread.CurrentCulture.Name);

            string strBody=string.Empty;
            // The body is fetched separately, filtered by whether the user may view subscriber
            // content.
            strBody = dp.ContentsSelectBody(ItemId,permissions.AllowViewSubscriber,_itemVersionId,System.Threading.Thread.CurrentThread.CurrentCulture.Name);
            if (!string.IsNullOrEmpty(strBody))
            {
            strBody = System.Text.RegularExpressions.Regex.Replace(strBody, "src=&quot;/portals", "src=&quot;http://" + PortalSettings.PortalAlias.HTTPAlias + "/portals", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            }
            
            //RSS TOOL
            SCSToolXML colSCSTool = new SCSToolXML();
            
                //COMMERCE
                SCSToolXML _scsComerce = new SCSToolXML();
                // Loading XML consumes the reader, so the same query runs a second time to feed
                // the commerce tool its own copy of the data.
                colSCSTool.LoadXML(datareader);
                datareader = dp.ArticlesSelectOneXML(ItemId,ModuleId,_itemVersionId,System.Threading.Thread.CurrentThread.CurrentCulture.Name);
              
                
                _scsComerce.LoadXML(datareader);
                string _title="";
                string _SEOTitle = string.Empty;
                string _SEODescription = string.Empty;
                string _SEOKeywords = string.Empty;
                string _isStoreItem ="";
                string _iconURL = "";
                string _imageURL = "";
                string _commentsEnabled = "";
                string _isCommentsExpanded = "";
                string _isRelatedContentExpanded = "";
            
            // Reads only the first child of the first ROOT element; every path ends in a break.
            // The attributes are captured before the node is changed.
            XmlNodeList nodes = colSCSTool.Document.GetElementsByTagName("ROOT");

            foreach (XmlNode node in nodes)
            {
                foreach (XmlNode subNode in node.ChildNodes)
                {
                    XmlNodeReader xmlNR = new XmlNodeReader(subNode);
                    xmlNR.Read();
                  _title=  xmlNR.GetAttribute("Title");
                    _SEOTitle = xmlNR.GetAttribute("SEOTitle");
                    _SEODescription = xmlNR.GetAttribute("SEODescription");
                    _SEOKeywords = xmlNR.GetAttribute("SEOKeywords");
                    _isStoreItem = xmlNR.GetAttribute("IsStoreItem");
                    _iconURL = xmlNR.GetAttribute("IconUrl");
                    _imageURL = xmlNR.GetAttribute("ImageUrl");
                    _commentsEnabled = xmlNR.GetAttribute("CommentsEnabled");
                    _isCommentsExpanded = xmlNR.GetAttribute("IsCommentsExpanded");
                    _isRelatedContentExpanded = xmlNR.GetAttribute("IsRelatedContentExpanded");
                    // Icon and image attributes are rewritten in place to absolute URLs so the XSL
                    // output links to them directly.
                    if (!string.IsNullOrEmpty(_iconURL))
                    {
                        subNode.Attributes["IconUrl"].Value = this.GetVirtualPath(_iconURL);
                        
                    }
                    // With no image, the loop stops before the ImageUrl attribute is touched.
                    if (string.IsNullOrEmpty(_imageURL))
                    {
                        break;
                    }
                    subNode.Attributes["ImageUrl"].Value = this.GetVirtualPath(_imageURL);

                    // Store items clear the image in the article XML. The commerce XML keeps it,
                    // because the store title template renders the image instead.
                    if (_isStoreItem == "1")
                    {
                        subNode.Attributes["ImageUrl"].Value = "";
                    }
                    break;
                }
                break;
            }
            // Same first-node rewrite on the commerce copy. _imageURL is reassigned here and is
            // what og:image uses below.
            nodes = _scsComerce.Document.GetElementsByTagName("ROOT");
            foreach (XmlNode node in nodes)
            {
                foreach (XmlNode subNode in node.ChildNodes)
                {
                    XmlNodeReader xmlNR = new XmlNodeReader(subNode);
                    xmlNR.Read();
                    _imageURL = xmlNR.GetAttribute("ImageUrl");
                    if (string.IsNullOrEmpty(_imageURL))
                    {
                        break;
                    }
                    subNode.Attributes["ImageUrl"].Value = this.GetVirtualPath(_imageURL);
                    break;
                }
                break;
            }
            // Tags are stripped because the browser title is plain text.
            BasePage.Title = Utils.StripTagsRegex(_title);

            if (_SEOTitle != string.Empty)
            {
                var metaTag = new HtmlMeta();
                metaTag.Name = "title";
                metaTag.Content = Utils.StripTagsRegex(_SEOTitle);
                Page.Header.Controls.Add(metaTag);
            }

            if (_SEODescription != string.Empty)
            {
                var metaTag = new HtmlMeta();
                metaTag.Name = "description";
                metaTag.Content = _SEODescription;
                Page.Header.Controls.Add(metaTag);
            }

            if (_SEOKeywords != string.Empty)
            {
                var metaTag = new HtmlMeta();
                metaTag.Name = "keywords";
                metaTag.Content = _SEOKeywords;
                Page.Header.Controls.Add(metaTag);

            }


            // Adds the og and fb namespace declarations to the html element once; existing values
            // are left unchanged.
            DotNetNuke.Framework.CDefault skin = Page as DotNetNuke.Framework.CDefault;
            if (skin != null)
            {
                string hmtlTags = skin.HtmlAttributes["xmlns:og"];
                if (string.IsNullOrEmpty(hmtlTags))
                {

                    skin.HtmlAttributes.Add("xmlns:og", "http://opengraphprotocol.org/schema/");
                }
                hmtlTags = skin.HtmlAttributes["xmlns:fb"];
                if (string.IsNullOrEmpty(hmtlTags))
                {

                    skin.HtmlAttributes.Add("xmlns:fb", "http://www.facebook.com/2008/fbml");
                }
            }

            // The og:title comes from a separate title query, not from the XML Title attribute
            // read above.
            this.addMetaTag("og:title", Utils.StripTagsRegex(returnArticleTitle()));
            this.addMetaTag("og:type", "article");
            this.addMetaTag("og:image", string.IsNullOrEmpty(_imageURL) ? "" : this.GetVirtualPath(_imageURL));

            // Canonical article URL for og:url, built from the current tab, the article id and
            // this module's id.
            string _articleURL = DotNetNuke.Common.Globals.NavigateURL(TabId, "", new string[] { "ArticleID=" + ItemId, Consts.C_CB_MODULE_ID + "=" + base.ModuleId.ToString() });
            
            this.addMetaTag("og:url", _articleURL );


            // Store items use the store XSL for the main view; other articles use the article XSL.
            colSCSTool.LoadXSL(MapPath(TemplateSourceDirectory) + "\\" + ((_isStoreItem == "1") ? "XmlXsl\\CB_StoreItemView.xsl" : "XmlXsl\\CB_ArticleView.xsl"));

            _scsComerce.LoadXSL(MapPath(TemplateSourceDirectory) + "\\XmlXsl\\CB_StoreItemTitle.xsl");
            // showAll comes from the listing module's one-page setting and, when true, turns off
            // paging.
            bool showAll = false;
            if (modSettingsHT!=null)
            {
                if(modSettingsHT["SETTING_TOP_LIST_CONTENT_SHOW_AS_ONE_PAGE"]!= null)
                {
                    showAll = Boolean.Parse(modSettingsHT["SETTING_TOP_LIST_CONTENT_SHOW_AS_ONE_PAGE"].ToString());
                }
            }

            // False means no paging took place (empty body, show-all, or no break markers). In
            // that case the markers become line breaks and the body is appended after the XSL
            // output.
            if (!InstantiateMultiPage(strBody,showAll))
            {
                strBody = strBody.Replace("[Page Break]", "<br />");
                
                strBody = strBody.Replace("[PageBreak]", "<br />");
                //RSS+COMMERCE
                lblView.Text = colSCSTool.Transformation()  + Decode(Utils.FormatText(strBody));
                // Turns &amp; back into & in the combined text before the external-source scan and
                // the full decode below.
                lblView.Text=lblView.Text.Replace("&amp;","&");

                //try to parse for EasyDataSource tags
                string pContent_before_es_replace = string.Empty;
                // If replacing external-source tags throws, for example on a tag with no closing
                // /> or a failed query, the text from before the attempt is restored.
                try
                {
                    pContent_before_es_replace = lblView.Text;
                    lblView.Text = ParseAndGenerateExternalSources(lblView.Text);
                }
                catch 
                {
                    lblView.Text = pContent_before_es_replace;//the html might not be good anymore
                }
            }
            else
            {
                //RSS-TOOL+COMMERCE
                lblView.Text = colSCSTool.Transformation();
                
            }

            // Final decode of the combined text so encoded markup from the XSL and the body
            // renders as HTML.
            lblView.Text = Server.HtmlDecode(lblView.Text);
            
            if (_isStoreItem == "1")
            {
                this._lblTitle.Text = _scsComerce.Transformation();
            }
            // A session value, when present, replaces the title label text.
            if(Session["TESTMethod"]!=null)
            {
                _lblTitle.Text = Convert.ToString(Session["TESTMethod"]);
            }

            this._lblTitle.Text = Server.HtmlDecode(this._lblTitle.Text);


            var pf = new ZalneLix_CB_FilesController();
            ArrayList arrPhots = pf.GetAll_ByArticle(ItemId);
            // The photo row appears only when the article has at least one file.
            _trPhotos.Visible = arrPhots.Count > 0;
            
            bool showRatings = permissions.ShowRatings;
            Rate.Visible = showRatings;
            snpRating.Visible = showRatings;
            Rate.AllowRating = permissions.AllowRating;
            // The rating control loads its data only when ratings are visible, which saves the
            // query otherwise.
            if (showRatings)
            {

                Rate.ArticleID = ItemId;
                Rate.LoadRating();
            }
            bool showComments = permissions.ShowComments;
            // Comments need both the permission and the article flag "1"; any other flag value
            // hides them.
            this._ctlComments.Visible = showComments && _commentsEnabled == "1";
            this.snpComments.Visible = showComments && _commentsEnabled == "1";

            _chkCommentsEnabled.Checked = _commentsEnabled == "1";
            _chkIsCommentsExpanded.Checked = _isCommentsExpanded == "1";
            _chkIsRelatedContentExpanded.Checked = _isRelatedContentExpanded == "1";
            // The panels collapse only on the explicit "0"; a missing or other value leaves them
            // as they were.
            snpComments.IsCollapsed = _isCommentsExpanded == "0";
            snpRelatedArticles.IsCollapsed = _isRelatedContentExpanded == "0";

            // The flag checkboxes are editor tools and appear only in edit mode. The
            // expanded-comments box also needs the comments-enabled box to be visible.
            _chkCommentsEnabled.Visible = IsEditable & showComments;
            _chkIsCommentsExpanded.Visible = IsEditable & showComments & _chkCommentsEnabled.Visible;
            _chkIsRelatedContentExpanded.Visible = IsEditable;


            if(modSettingsHT!=null)
            {
                if(modSettingsHT["TOP_LIST_SHOW_AUTHOR_WITH_ARTICLE"] != null)
                {
                    showAuthorWithArticle = Boolean.Parse(modSettingsHT["TOP_LIST_SHOW_AUTHOR_WITH_ARTICLE"].ToString());
                }

                if(modSettingsHT["TOP_LIST_SHOW_SHORT_BIO"] != null)
                {
                    showShortBio= Boolean.Parse(modSettingsHT["TOP_LIST_SHOW_SHORT_BIO"].ToString());
                }
                
            }


            // Author ids are copied out of the dataset and bound to the repeater; each item
            // receives one integer id.
            SqlDataReader dr_Autors = (SqlDataReader)dp.ZalneLix_CB_ArticlesAuthorsByZalneLix_CB_Articles(ItemId);

            DataSet ds_Authors = DotNetNuke.Common.Globals.ConvertDataReaderToDataSet(dr_Autors);

            // Returning here when the article has no authors also skips the store-item options and
            // the video below.
            if (ds_Authors.Tables[0].Rows.Count == 0)
            {
                return;
            } 
            ArrayList arrAutorsId = new ArrayList();

            for (int i=0; i < ds_Authors.Tables[0].Rows.Count; i++)
            {
                int AuthorID = (Int32)ds_Authors.Tables[0].Rows[i]["AuthorID"];
            
                arrAutorsId.Add(AuthorID);
            }

            Repeater1.DataSource = arrAutorsId;

            Repeater1.DataBind();
            
            pnlAuthors.Visible = true;



            // Product options appear only for store items; the post id is set again for this path.
            if(_isStoreItem=="1")
            {
                _ctlCB_ProductOptions.PostId =ItemId;
                _ctlCB_ProductOptions.Visible = true;
            }

            //Play VIDEO

            
                ZalneLix_CB_VideosController donVideos = new ZalneLix_CB_VideosController();
                
                // Only the first video linked to the article is played.
                ArrayList arrVideos= donVideos.GetByZalneLix_CB_Listings(ItemId);
                if(arrVideos.Count!=0)
                {
                    ZalneLix_CB_VideosInfo vidInfo = (ZalneLix_CB_VideosInfo)arrVideos[0];

                    this.runLocalVideo(vidInfo);
                }
            
        }


        /// <summary>
        /// Builds embed markup from an external URL. URLs containing "vimeo" get an iframe player
        /// at 480x325; anything else goes through the YouTube conversion and is embedded as a Flash
        /// object at 420x325.
        /// </summary>
        private void runVideoFromUrl(ZalneLix_CB_VideosInfo vidInfo)
        {
            string embededCode = vidInfo.VideoUrl;
            if (vidInfo.VideoUrl.ToLower().Contains("vimeo"))
            {
                embededCode = GetVimeoID(embededCode);
                embededCode = string.Format(@"<iframe src=""{0}"" width=""480"" height=""325"" frameborder=""0"" webkitAllowFullScreen mozallowfullscreen allowFullScreen></iframe>", embededCode);
            }
            else
            {
                embededCode = GetYouTubeID(embededCode);
                // Adds a scheme when the converted value has none, e.g. a bare host and path left
                // unchanged by GetYouTubeID.
                if (!embededCode.Contains("http"))
                {
                    embededCode = "http://" + embededCode;
                }
            embededCode = string.Format(@"<object width=""{0}"" height=""{1}""><param name=""movie"" value='{2}'></param><param name=""allowFullScreen"" value=""true""></param><param name=""allowscriptaccess"" value=""always""></param><embed src='{2}' type=""application/x-shockwave-flash"" allowscriptaccess=""always"" allowfullscreen=""true"" width=""{0}"" height=""{1}""></embed></object>",420,325, embededCode);
            }
            _litPlayer.Text = embededCode;
            return;

        }

        private string GetYouTubeID(string youTubeUrl)
        {
            Match m = Regex.Match(youTubeUrl, @"^[^v]+v=(.{11}).*", RegexOptions.IgnoreCase);
            if (m.Success)
            {
                return "http://www.youtube.com/v/" + m.Groups[1].Value + "&hl=en&fs=1";
            }
            return youTubeUrl;
        }

        private string GetVimeoID(string vimeoUrl)
        {
            Match m = Regex.Match(vimeoUrl, @"vimeo\.com/(?:.*#|.*/videos/)?([0-9]+)", RegexOptions.IgnoreCase);
            if (m.Success)
            {
                return "http://player.vimeo.com/video/" + m.Groups[1].Value + "?title=0&amp;byline=0&amp;portrait=0";

            }
            return vimeoUrl;
        }

        /// <summary>
        /// Replaces every ESDEFINITION tag in the text with the table that ParseXMLES builds from
        /// it, scanning left to right until no tag remains.
        /// </summary>
        private string ParseAndGenerateExternalSources(string articleBody)
        {
            string pResult = articleBody;
            string _START_TAG = "ESDEFINITION";
            int startSourcePos = -1;
            startSourcePos = pResult.IndexOf(_START_TAG, 0);

            while (startSourcePos != -1)
            {
                int tempStartSourcePos = startSourcePos;
                // The tag runs from the character before ESDEFINITION (its '<') through the next
                // "/>". For "x<ESDEFINITION ID='7'/>y", the name starts at 2 and "/>" at 21, so
                // Substring(1, 22) takes characters 1 to 22. A tag at index 0 or without "/>"
                // makes Substring throw, and the callers catch that.
                startSourcePos = pResult.IndexOf("/>", startSourcePos);
                string _actSource = pResult.Substring(tempStartSourcePos - 1, startSourcePos - tempStartSourcePos + 3);
                string _replaceWithData = this.ParseXMLES(_actSource);

                //remove the tag
                pResult = pResult.Remove(tempStartSourcePos - 1, startSourcePos - tempStartSourcePos + 3);
                //insert the content
                pResult = pResult.Insert(tempStartSourcePos - 1, _replaceWithData);

                //starts a new find process
                startSourcePos = pResult.IndexOf(_START_TAG, startSourcePos);

            }



            return pResult;
        }


        /// <summary>
        /// Turns one self-closing tag into an HTML table. It reads the ID attribute, loads the
        /// external source and its connection, runs the source's SQL text, and writes one row per
        /// record and one cell per field.
        /// </summary>
        private string ParseXMLES(string pXML)
        {
            string xmlESSource = "<?xml version='1.0'?>" + pXML;
            XmlDocument xDoc = new XmlDocument();
            // No resolver is set, so the parser does not fetch external DTDs or entities.
            xDoc.XmlResolver = null;
            xDoc.InnerXml = xmlESSource;
            XmlElement xEl = xDoc.DocumentElement;
            string _ID = string.Empty;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            _ID = xEl.GetAttribute("ID");
            // An empty ID, an unknown source or a missing connection all still return an empty
            // table, never an empty string.
            if (_ID != string.Empty)
            {
                var source = new ZalneLix_CB_ExternalSourcesController();
                ZalneLix_CB_ExternalSourcesInfo sourceInfo = source.GetItem(Convert.ToInt32(_ID));
                if (sourceInfo != null)
                {
                    var connection = new ZalneLix_CB_ConnectionsController();
                    ZalneLix_CB_ConnectionsInfo cnfo = connection.GetItem(sourceInfo.ConnectionID);
                    SqlDataReader dr = null;
                    if (cnfo != null)
                    {
                        var conn = new SqlConnection(cnfo.ConnectionString);
                        try
                        {
                            conn.Open();
                            SqlCommand cmd = conn.CreateCommand();
                            cmd.CommandText = sourceInfo.SourceDefinition;
                            cmd.CommandType = CommandType.Text;
                            dr = cmd.ExecuteReader();
                            while (dr.Read())
                            {
                                sb.Append("<tr>");
                                for (int fieldCount = 0; fieldCount < dr.FieldCount; fieldCount++)
                                {
                                    sb.Append("<td class=\"NormalTextBox\" >");
                                    // Each value is HTML-decoded before it is written into the
                                    // cell.
                                    sb.Append(Server.HtmlDecode(dr[fieldCount].ToString()));
                                    sb.Append("</td>");
                                }
                                sb.Append("</tr>");
                            }

                        }
                        finally
                        {
                            if (dr != null)
                            {
                                dr.Close();
                            }
                            if (conn.State == ConnectionState.Open)
                            {
                                conn.Close();
                            }

                            conn.Dispose();
                            conn = null;
                        }
                    }
                }
            }
            return "<table border=\"0\" >" + sb.ToString() + "</table>";
        }



        /// <summary>
        /// Runs before Load. It finds the rating and comment controls nested in their panels, wires
        /// the events, and resolves the article id so the module title can be updated before
        /// rendering.
        /// </summary>
        protected override void OnInit(System.EventArgs e)
        {
           
            // These controls sit inside the panels, so they are found by id; if either is missing,
            // the cast yields null and later property sets fail.
            Rate = (CB_ContentRate)snpRating.FindControl("Rate");
            _ctlComments = (CB_CommentsEx)snpComments.FindControl("_ctlComments");
            InitializeComponent();
            base.OnInit(e);
            if (Request["ArticleID"] == null && Session["ArticleID"] != null)
            {
                ItemId = Int32.Parse(Session["ArticleID"].ToString());
            }
            else if (Request["ArticleID"] != null)
            {
                ItemId = Int32.Parse(Request["ArticleID"]);
                Session["ArticleID"] = ItemId;
            }
            if (Request.Params[Consts.C_CB_MODULE_ID] != null)
            {
                CbModuleId = Int32.Parse(Request.Params[Consts.C_CB_MODULE_ID]);
                ModuleController objModuleController  = new ModuleController();
                Hashtable settings = objModuleController.GetModuleSettings(CbModuleId);
                
            }
            // Runs on every request, postbacks included, and writes the title to the database each
            // time a title is found.
            UpdateModuleTitle();
        }

        /// <summary>
        /// Wires Load, the edit link and the flags callback; the callback needs the application key
        /// set before it is used.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this._lnkEditArt.Click += _lnkEditArt_Click;
            this.callBackCommentsEnabled.AppKey = Consts.C_APP_KEY;
            this.callBackCommentsEnabled.Callback += new CallBack.CallbackEventHandler(callBackCommentsEnabled_Callback);
        }

        /// <summary>
        /// The parameter is a "|"-separated list: comments enabled, comments expanded, related
        /// content expanded. For example, "true|false|true" stores true, false, true. Empty
        /// segments are skipped without advancing the position, so "true||false" sets the second
        /// flag to false. Unparseable values become false, because TryParse sets its out value to
        /// false on failure. An empty parameter saves nothing.
        /// </summary>
        void callBackCommentsEnabled_Callback(object sender, CallBackEventArgs e)
        {
            if(!string.IsNullOrEmpty(e.Parameter))
            {
                bool isChecked = true;
                bool defaultExpanded = true;
                bool isRelatedExpanded = false;
                
                int i = 1;
                string[] temp = e.Parameter.Split('|');
                foreach(var value in temp)
                {
                    if(!string.IsNullOrEmpty(value))
                    {
                        switch (i)
                        {
                            case 1:
                                Boolean.TryParse(value, out isChecked);
                                break;
                            case 2:
                                Boolean.TryParse(value, out defaultExpanded);
                                break;
                            case 3:
                                Boolean.TryParse(value, out isRelatedExpanded);
                                break;

                        }
                        i++;
                    }
                }
                DataProvider dp = DataProvider.Instance();

                dp.ZalneLix_CB_Articles_SetCommentsEnabled(ItemId, isChecked, defaultExpanded, isRelatedExpanded);
            }
        }

        /// <summary>
        /// Sends the editor to the content edit control. By default it goes to this tab with this
        /// module's id. If a separate article-browser module exists, the target is that module's
        /// tab and id, with the article id added. Friendly-URL mode passes key and value as
        /// separate arguments.
        /// </summary>
        private void _lnkEditArt_Click(object sender, EventArgs e)
        {
            ModuleController ctrMod = new ModuleController();

            ModuleInfo objMod = ctrMod.GetModuleByDefinition(PortalId, "ZalneLix.CB.ArticleBrowser");
            int CB_MODULE_ID = -1;
            var redirectTo = DotNetNuke.Entities.Host.Host.UseFriendlyUrls ? Globals.NavigateURL(Consts.CB_ART_CONTENT_EDIT, "mid", ModuleId.ToString()) : Globals.NavigateURL(Consts.CB_ART_CONTENT_EDIT,"mid=" + ModuleId.ToString());
            
            if (objMod != null)
            {
                if (objMod.ModuleID != ModuleId)
                {
                    CB_MODULE_ID = objMod.ModuleID;
                    redirectTo = DotNetNuke.Entities.Host.Host.UseFriendlyUrls ? Globals.NavigateURL(objMod.TabID, Consts.CB_ART_CONTENT_EDIT, "mid", (CB_MODULE_ID!=-1) ? CB_MODULE_ID.ToString() : ModuleId.ToString(),"ArticleID",ItemId.ToString()) : Globals.NavigateURL(objMod.TabID, Consts.CB_ART_CONTENT_EDIT,"mid=" + ((CB_MODULE_ID!=-1) ? CB_MODULE_ID.ToString() : ModuleId.ToString()),"ArticleID="+ItemId.ToString());
                }
            }

            // The true argument ends the current response after the redirect.
            Response.Redirect(redirectTo, true);
        }

        private string Decode(string strHtml)
        {
            return Server.HtmlDecode(strHtml);

        }

        /// <summary>
        /// Splits the body at "[Page Break]" or "[PageBreak]" into PageView controls, each followed
        /// by a pager row, and adds the MultiPage to the placeholder. It returns true only when
        /// views were built. An empty body, showAllContent, or a body without markers returns
        /// false, and the new MultiPage is then not attached to the page.
        /// </summary>
        private bool InstantiateMultiPage(string pBody,bool showAllContent)
        {
            
            //if pBody.Length=0 -> no multipage
            if (pBody == string.Empty || showAllContent)
            {
                this.mpContent = new MultiPage();
                mpContent.ID = "mpContent";
                mpContent.CssClass = "MultiPage";
                mpContent.AppKey = Consts.C_APP_KEY;
                return false;
            }



            string[] delims = new[] { "[Page Break]", "[PageBreak]" };
            string[] multiPage = pBody.Split(delims, StringSplitOptions.None);
            mpContent = new MultiPage();
            mpContent.ID = "mpContent";
            mpContent.CssClass = "MultiPage";
            mpContent.AppKey = Consts.C_APP_KEY;
            if (multiPage.Length == 1)
            { return false; }
            int i = 1;
            foreach (var t in multiPage)
            {
                // Empty segments (e.g. two adjacent markers) get no view, and i does not advance
                // for them.
                if (t != string.Empty)
                {
                    var pv = new PageView();
                    pv.CssClass = "PageContent";
                    mpContent.PageViews.Add(pv);
                    Label l = new Label();
                    l.CssClass = "Normal";

                    // Each page gets the same format, decode and external-source handling as the
                    // inline path in ViewArticle.
                    l.Text = Decode(Utils.FormatText(t));

                    //try to parse for EasyDataSource tags
                    string pContent_before_es_replace = string.Empty;
                    try
                    {
                        pContent_before_es_replace = l.Text;
                        l.Text = ParseAndGenerateExternalSources(l.Text);
                    }
                    catch
                    {
                        l.Text = pContent_before_es_replace;//the html might not be good anymore
                    }

                    pv.Controls.Add(l);
                    LiteralControl lblPager = new LiteralControl();
                    string stPager = string.Empty;

                    string strPager = string.Empty;


                        //Control variables
                        int PageSize;

                        int dpage;
                        PageSize =  1;

                        // With PageSize 1, dpage equals the number of split segments, empty ones
                        // included.
                        dpage = (multiPage.Length / PageSize);

                        if ((multiPage.Length % PageSize) > 0)
                        {
                            dpage = dpage + 1;
                        }

                        if ((i > dpage) || i < 1)
                        {
                            i = 1;
                        }

                        int pPos = 0; int pLineCount = 0;

                        // The pager shows a window of up to five numbers around the current page
                        // i, clipped to 1..dpage. With 5 pages and i=1 the window is 1..3 and Next
                        // links to 2. With i=4 the window is 2..5 and Prev links to 3.
                        int lessPage2 = i - 2;
                        if (lessPage2 < 1)
                        {
                            lessPage2 = 1;
                        }
                        int lessPage1 = i + 2;

                        if (lessPage1 > dpage)
                        {
                            lessPage1 = dpage;
                        }


                        for (int xd = lessPage2; xd <= lessPage1; xd++)
                        {

                            if (xd == i)
                            {

                                //Current Page

                                strPager = strPager + "<td class=\"DMDVFooterActivePage\">&nbsp;" + xd + "&nbsp;</td>";

                            }
                            else
                            {

                                // Non-current numbers call a client-side GoTo function with the
                                // page number.
                                strPager = strPager + "<td class=\"DMDVFooterLinkPage\">&nbsp;<a href=\"javascript:GoTo(" + xd.ToString() + ")\";>" + xd + "</a>&nbsp;</td>";

                            }

                            // Inserts a line break after more than 25 numbers.
                            if (pPos > 25)
                            {
                                pPos = 0;
                                strPager = strPager + "<br/>";
                            }

                            pPos = pPos + 1;

                            pLineCount = pLineCount + 1;
                        }



                        //add "Next /Prev" buttoms
                        if (lessPage2 != 1)
                        {

                            strPager = "<td class=\"DMDVFooterLinkPage\">&nbsp;<a href=\"javascript:GoTo(" + (i-1).ToString() + ")\";>Prev</a>&nbsp;</td>" + strPager;
                        }
                        if (lessPage1 != dpage)
                        {

                            strPager = strPager + "<td class=\"DMDVFooterLinkPage\">&nbsp;<a href=\"javascript:GoTo(" + (i + 1).ToString() + ")\";>Next</a>&nbsp;</td>";
                        }

                        // Wraps the links in a footer table with a localized "page X of Y"
                        // caption.
                        strPager = "<br/><br/><table class=\"DMDVFooter\"><tr><td class=\"DMDVFooterTitle\"> "
                            + Localization.GetString("PagerPageCaption", this.LocalResourceFile)
                            + " " + i + " "
                            + Localization.GetString("PagerPageCaptionOf", this.LocalResourceFile)
                            + " " + dpage + "</td>" + strPager + "</tr></table>";


                        stPager = stPager + strPager;

                    

                    lblPager.Text = stPager;
                    pv.Controls.Add(lblPager);
                    i++;
                }
            }
            plhMultipageContent.Controls.Add(mpContent);
            return true;
        }

        private string GetVirtualPath(string physicalPath)
        {
            if (string.IsNullOrEmpty(physicalPath)) { return ""; }
            string rootpath = Server.MapPath("~/");

            physicalPath = physicalPath.Replace(rootpath, "");
            physicalPath = physicalPath.Replace("\\", "/");
            return "http://" + PortalSettings.PortalAlias.HTTPAlias + "/" + physicalPath;
        }

        /// <summary>
        /// The edit link needs an article-browser module in the portal and edit rights on this
        /// module.
        /// </summary>
        private bool EditLinkVisible()
        {
            ModuleController ctrMod = new ModuleController();

            ModuleInfo objMod = ctrMod.GetModuleByDefinition(PortalId, "ZalneLix.CB.ArticleBrowser");
            return objMod != null && IsEditable;
        }

        /// <summary>
        /// Copies the article title, looked up with CbModuleId, into the stored module: the module
        /// title gets it without tags, and the control title gets it unchanged. It also updates the
        /// current context so this request's container shows the new title.
        /// </summary>
        void UpdateModuleTitle()
        {
            DataProvider dp = DataProvider.Instance();
            SqlDataReader dr = dp.ContentsSelectGetArticleTitle(ItemId, CbModuleId);
            DataTable dt = DotNetNuke.Common.Globals.ConvertDataReaderToDataTable(dr);
            if (dt.Rows.Count > 0)
            {
                ModuleInfo mInfo;
                ModuleController mc = new ModuleController();
                mInfo = mc.GetModule(ModuleId, TabId);
                mInfo.ModuleTitle = Utils.StripTagsRegex(dt.Rows[0]["Title"].ToString());
                mInfo.ModuleControl.ControlTitle = dt.Rows[0]["Title"].ToString();
                mc.UpdateModule(mInfo);
                ModuleContext.Configuration.ModuleTitle = Utils.StripTagsRegex(dt.Rows[0]["Title"].ToString());
            }
        }

        #region Optional Interfaces

        /// <summary>
        /// Adds two menu items that open this module's settings and CSS settings controls; both
        /// require Edit access.
        /// </summary>
        public DotNetNuke.Entities.Modules.Actions.ModuleActionCollection ModuleActions
        {
            get
            {
                var Actions = new DotNetNuke.Entities.Modules.Actions.ModuleActionCollection();
                Actions.Add(GetNextActionID(), Localization.GetString(Consts._c_CB_FVSettings,this.LocalResourceFile), DotNetNuke.Entities.Modules.Actions.ModuleActionType.EditContent, "", "", EditUrl(Consts._c_CB_FVSettings), false, SecurityAccessLevel.Edit, true, false);
                Actions.Add(GetNextActionID(), Localization.GetString(Consts._c_CB_FVCssSettings,this.LocalResourceFile), DotNetNuke.Entities.Modules.Actions.ModuleActionType.EditContent, "", "", EditUrl(Consts._c_CB_FVCssSettings) , false, SecurityAccessLevel.Edit, true, false);

                return Actions;
            }
        }


        #endregion






        #region addMetaTagFacebook
        /// <summary>
        /// Adds an Open Graph meta tag using a property attribute. A tag is skipped if any meta tag
        /// already in the head has the same Content, whatever its name or property. For example, an
        /// empty og:image is dropped when another meta tag with empty content is already present.
        /// </summary>
        private void addMetaTag(string pTagName, string pTagContent)
        {
            HtmlMeta tagMeta = new HtmlMeta()
                                   {Content = pTagContent};
            tagMeta.Attributes.Add("property", pTagName);

            //evitar duplicados
            bool existeMetaTag = false;

            for (int i = 0; i < Page.Header.Controls.Count; i++)
            {
                if (Page.Header.Controls[i] is HtmlMeta && ((HtmlMeta)Page.Header.Controls[i]).Content == pTagContent)
                    existeMetaTag = true;
            }

            if (!existeMetaTag)
                Page.Header.Controls.Add(tagMeta);
        }
         #endregion

        /// <summary>
        /// Looks up the title with this module's ModuleId, unlike UpdateModuleTitle, which uses
        /// CbModuleId; it returns "" when no row is found.
        /// </summary>
        private string returnArticleTitle()
        {
            string pResult = "";
            DataProvider dp = DataProvider.Instance();
            SqlDataReader dr = dp.ContentsSelectGetArticleTitle(this.ItemId, ModuleId);

            DataTable dt = DotNetNuke.Common.Globals.ConvertDataReaderToDataTable(dr);

            if (dt.Rows.Count > 0)
            {
                pResult = dt.Rows[0]["Title"].ToString();
            }

            return pResult;
        }

        /// <summary>
        /// Plays a converted local file from the portal's CBVideo folder, named by video id plus
        /// the default output extension, or hands off to runVideoFromUrl when the video has a URL.
        /// For example, id 12 maps to .../CBVideo/12 plus that extension.
        /// </summary>
        private void runLocalVideo(ZalneLix_CB_VideosInfo vidInfo)
        {
            string VideosPath = PortalSettings.HomeDirectory + "CBVideo/";
            string sRelativePath_mp4 = VideosPath;
            string vUrlPath_mp4 = Globals.ResolveUrl(sRelativePath_mp4);
            string serverPath_mp = Server.MapPath(vUrlPath_mp4);
            string vOut = serverPath_mp + vidInfo.VideoId.ToString() + VideoConsts._c_Default_Output_Video_Format;
            string tempPath = vUrlPath_mp4 + vidInfo.VideoId.ToString() + VideoConsts._c_Default_Output_Video_Format;


            // With no URL and no default-format file, the .flv file is tried next. If that is also
            // missing, a fixed-size box with the localized no-video text is shown instead of a
            // player. When the .flv exists, tempPath now points to it.
            if (!System.IO.File.Exists(vOut) & string.IsNullOrEmpty(vidInfo.VideoUrl))
            {
                tempPath = tempPath.Replace(VideoConsts._c_Default_Output_Video_Format, ".flv");
                vOut = vOut.Replace(VideoConsts._c_Default_Output_Video_Format, ".flv");
                if (!System.IO.File.Exists(vOut))
                {
                    this._litPlayer.Text = 
                                      string.Format("<div style=\"display:block;width:430px;height:280px;border: solid 1px #000;text-align: center;\" ><strong>{0}</strong></div>", Localization.GetString("noVideoAvailable.Text", this.LocalResourceFile));
                    return;
                }
                

            }
            // A URL takes precedence over any local file.
            if (!string.IsNullOrEmpty(vidInfo.VideoUrl))
            {
                this.runVideoFromUrl(vidInfo);
                return;
            }



            string _litPlayerstring = "";

            // The anchor with id "player" is the element the script turns into the player. The
            // clip uses the pseudo-streaming plugin from the module's Tools folder, starting at 0.
            _litPlayerstring += "<a href=\"" + tempPath + "\" style=\"display:block;width:480px;height:320px;\" id=\"player\"></a>";
            string play1 = _litPlayerstring;
            _litPlayerstring = play1 + "<script>" +
                "flowplayer(\"player\", \"" + ControlPath + "Tools/flowplayer-3.2.7.swf\", { " +
                "clip: { url: '" + tempPath + "', provider: 'h264streaming',  start: 0 },  " +
                "plugins: {  h264streaming: " +
                "{ url: '" + ControlPath + "Tools/flowplayer.pseudostreaming-3.2.7.swf'  } " +
                "   }  " +
                " });</script>";

            this._litPlayer.Text = _litPlayerstring;
            return;
        }
    }
}
