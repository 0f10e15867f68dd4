/*
 * Lists the comments for one article, pages through them and takes new comments. On load it gets
 * the article id from the request or the session. It sets IsAdmin from the moderator role and the
 * article's permissions, and it handles a hide postback. It writes a per-module copy of the chosen
 * stylesheet and reads an XML template that supplies the outer markup, the per-comment markup and
 * the page size. buildSearchRequest fetches one page through buildDataSource, fills the templates
 * through buildXmlData and ProcessTemplate, appends a pager whose links send "PAGE#n#" to the
 * callBackData callback, and writes the result into litList. New comments come through a button
 * postback or the CommentsCallback callback; each path filters the text, inserts it and rebinds.
 */
using System;
using System.Linq;
using System.Text;
using ZalneLix.CB.ComponentArt.Web.UI;
using System.IO;
using System.Data;
using System.Collections;
using System.Xml;
using System.Text.RegularExpressions;
using ZalneLix.ContentBuilder.Utilities;
using DotNetNuke.Services.FileSystem;
using DotNetNuke.Entities.Profile;
using DotNetNuke.Framework;
using DotNetNuke.Services.Localization;
using DotNetNuke.Security;
using DotNetNuke.Entities.Users;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Portals;

namespace ZalneLix.ContentBuilder
{
    using System;
    using System.Data;
    using System.Collections;
    using System.Web;
    using System.Web.Security;

    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;

    /// <summary>
    /// Page_Load fills articleId, IsAdmin, the templates and the photo property, and the rendering
    /// methods below read those fields.
    /// </summary>
    public class CB_CommentsEx : DotNetNuke.Entities.Modules.PortalModuleBase
    {
        /// <summary>
        /// Rows per query and the divisor for the page count. The template's pageSize element can
        /// override it.
        /// </summary>
        private int pageSize = 10;
        private bool pagingEnabled = true;
        /// <summary>
        /// Stays -1 when the portal has no photo profile property. ProcessTemplate then shows the
        /// placeholder image for every comment.
        /// </summary>
        private int profilePhotoId = -1;
        private string profilePhotoPropertyName = "";

        /// <summary>
        /// Stays -1 when neither the request nor the session holds an integer ArticleID.
        /// </summary>
        private int articleId = -1;

        /// <summary>
        /// Both templates stay null until loadMyTemplate reads a template file. While either is
        /// null, buildXmlData returns an empty string.
        /// </summary>
        private string mainTemplate;
        private string commentTemplate;

        #region Private Methods

        private void Page_Load(object sender, System.EventArgs e)
        {
            DataProvider da = DataProvider.Instance();
            IsAdmin = PortalSecurity.IsInRole(da.GetRoleByName(PortalId, "Comments Moderator").ToString());

            bool callbackPostBack = false;

            //share module - articleid
            try
            {                
                // A request value wins and is copied into the session, so later requests that lack
                // the parameter still target the same article. A non-integer value makes int.Parse
                // throw, and the catch sets -1.
                if (Request["ArticleID"] == null & Session["ArticleID"] != null)
                {
                    articleId = int.Parse(Session["ArticleID"].ToString()); ;
                }
                else if (Request["ArticleID"] != null)
                {
                    articleId = int.Parse(Request["ArticleID"]);
                    Session["ArticleID"] = articleId;
                }
            }
            catch
            {
                articleId = -1;
            }            

            // Get permissions info for the logged on user to be used in the grid rendering
            ZalneLix.ContentBuilder.BAL.ZalneLix_CB_PermissionsController ctrl = new ZalneLix.ContentBuilder.BAL.ZalneLix_CB_PermissionsController();
            BAL.ZalneLix_CB_PermissionsForUserInfo returnInfo = ctrl.GetGrantedForUser(PortalId, UserId, articleId);

            IsAdmin = IsAdmin | returnInfo.AllowEditingComments;

            // The target "CB_HideComment" comes from the moderator link that ProcessTemplate
            // builds, and the argument is the CommentID. The hide runs only for IsAdmin. Setting
            // callbackPostBack forces a rebind even though this is a postback.
            if (Request.Form["__EVENTTARGET"] == "CB_HideComment" && IsAdmin)
            {
                DataProvider.Instance().CommentsHide(int.Parse(Request.Form["__EVENTARGUMENT"]));
                callbackPostBack = true;
            }

            //get the profile picture properties
            getProfilePhoto();

            loadTemplateFromDisk();
                
            #region CSS injection

            //get the css name from settings
            string cssName = "module.css";
            if (Settings["CB_FV_CSS"] != null && Settings["CB_FV_CSS"].ToString() != string.Empty)
            {
                cssName = Settings["CB_FV_CSS"].ToString();
            }

            //create the folder if it doesnt exists
            string folderName = Path.ChangeExtension(cssName, "");

            // Path.ChangeExtension with "" leaves a trailing period, for example "dark.css"
            // becomes "dark.", and this strips that last character to give "dark".
            if (folderName.LastIndexOf(".") != -1)
                folderName = folderName.Substring(0, folderName.Length - 1);

            //load the template file from the template directory
            string templateFileToLoad = "";
            // The default stylesheet comes from the control folder. Any other name is read from
            // CommentsTemplates.
            if (cssName == "module.css")
            {
                templateFileToLoad = ControlPath + "module.css";
            }
            else
            {
                templateFileToLoad = ControlPath + "CommentsTemplates/" + Settings["CB_FV_CSS"];
            }
            string sourceFileName = templateFileToLoad;
            
            // The copy goes to CommentsTemplates/temp/<folderName>/<ModuleId>.css, for example
            // temp/dark/412.css for module 412, so each module instance gets its own file.
            if (!Directory.Exists(Server.MapPath(ControlPath + "CommentsTemplates/temp/")))
                Directory.CreateDirectory(Server.MapPath(ControlPath + "CommentsTemplates/temp/"));

            templateFileToLoad = ControlPath + "CommentsTemplates/temp/" + folderName + "/";            
            if (!Directory.Exists(Server.MapPath(templateFileToLoad)))
                Directory.CreateDirectory(Server.MapPath(templateFileToLoad));

            sourceFileName = Server.MapPath(sourceFileName);
            templateFileToLoad += ModuleId + ".css";
            string destFileName = Server.MapPath(templateFileToLoad);

            //save the replaced things in template
            if (!File.Exists(destFileName))
            {
                try
                {
                    string templateContent = File.ReadAllText(sourceFileName);
                    templateContent = templateContent.Replace("__MODULE_ID", "_" + ModuleId);
                    File.WriteAllText(destFileName, templateContent);                    
                }
                catch (Exception)
                {
                }
            }

            Utils.AddCssLinkToPageHeader(Page, templateFileToLoad);
            #endregion

            // Data is bound on the first load or after a hide postback. Other postbacks don't
            // query the comments here.
            if (!IsPostBack | callbackPostBack)
            {
                DoDataBind();
            }
            AddComment.Attributes.Add("onClick", "javascript:SaveComment();");            
        }

        /// <summary>
        /// Looks up the portal's photo property. profilePhotoPropertyName stays "" when the id is
        /// -1 or no definition is found.
        /// </summary>
        private void getProfilePhoto()
        {
            //also determine the profile picture
            profilePhotoId = CBSettings.GetPhotoProfileIdByPortal(PortalId);
            if (profilePhotoId != -1)
            {
                ProfilePropertyDefinition prop = ProfileController.GetPropertyDefinition(profilePhotoId, PortalId);
                if (prop != null)
                {
                    profilePhotoPropertyName = prop.PropertyName;
                }
            }

            

        }

        /// <summary>
        /// If a template is selected then load that template else just let the default template be.
        /// </summary>
        private void loadTemplateFromDisk()
        {
            // Runs only when CB_TEMPLATE is non-empty. Without it the templates stay null and only
            // the comment count line is rendered.
            if (Settings["CB_TEMPLATE"] != null && !string.IsNullOrEmpty(Settings["CB_TEMPLATE"].ToString()))
            {
                loadMyTemplate(Settings["CB_TEMPLATE"].ToString());
            }
        }

        protected void loadMyTemplate(string pTemplateName)
        {
            if (pTemplateName == null)
                return;

            //Get the Template from an XML file stored in the CommentsTemplates folder
            XmlDocument doc = new XmlDocument();
            // With no resolver, loading resolves no external DTDs or entities.
            doc.XmlResolver = null;
            try
            {
                // If the file is missing or malformed, a red module message is shown and the
                // templates keep their previous values.
                doc.Load(Server.MapPath(ResolveUrl(Consts._c_CommentsTemplates_Path + "\\" + pTemplateName)));
            }
            catch
            {
                string errorMessage = Localization.GetString("ErrorOnLoadTemplate", LocalResourceFile);
                DotNetNuke.UI.Skins.Skin.AddModuleMessage(this, errorMessage, DotNetNuke.UI.Skins.Controls.ModuleMessage.ModuleMessageType.RedError);
                return;
            }

            // The template file's root is "template" with the children maintemplate,
            // commentTemplate, pageSize and pagingEnabled, and the names are case-sensitive. The
            // markup is HTML-decoded, so it can be stored escaped inside the XML.
            XmlNode templateNode = doc.SelectSingleNode("template");

            mainTemplate = Server.HtmlDecode(XmlUtils.GetNodeValue(templateNode, "maintemplate", ""));
            commentTemplate = Server.HtmlDecode(XmlUtils.GetNodeValue(templateNode, "commentTemplate", ""));

            // If pageSize fails to parse, the default 10 stays and pagingEnabled is not read. If
            // only pagingEnabled fails, the new pageSize is kept.
            try
            {
                pageSize = Convert.ToInt32(XmlUtils.GetNodeValue(templateNode, "pageSize", ""));
                pagingEnabled = Convert.ToBoolean(XmlUtils.GetNodeValue(templateNode, "pagingEnabled", ""));
            }
            catch
            {
            }
        }


        private void DoDataBind()
        {
            // During callBackData's callback its own handler builds the requested page. Otherwise
            // the list is built from "0", which has no PAGE# prefix and so yields page 1.
            if (!callBackData.IsCallback)
            {
                buildSearchRequest("0");
            }
        }
        /// <summary>
        /// Hides the comment whose id is the command argument, then rebinds the list.
        /// </summary>
        protected void CommandHide(object sender, System.Web.UI.WebControls.CommandEventArgs e)
        {
            if (e.CommandName == "hide")
            {
                DataProvider da = DataProvider.Instance();
                da.CommentsHide(int.Parse(e.CommandArgument.ToString()));
                DoDataBind();
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// InitializeComponent attaches Load and both callback handlers. Both callback controls get
        /// the same AppKey from Consts.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);

            CommentsCallback.AppKey = Consts.C_APP_KEY;
            callBackData.AppKey = Consts.C_APP_KEY;
        }

        #endregion

        #region Web Form Designer generated code
        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Load += new System.EventHandler(Page_Load);
            CommentsCallback.Callback += new ZalneLix.CB.ComponentArt.Web.UI.CallBack.CallbackEventHandler(this.CommentsCallback_Callback);
            this.callBackData.Callback += new ZalneLix.CB.ComponentArt.Web.UI.CallBack.CallbackEventHandler(this.callBackData_Callback);
        }
        #endregion

        protected TextBox CommentTitle;
        protected TextBox CommentAuthorName;
        protected TextBox CommentBody;
        protected LinkButton AddComment;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected RequiredFieldValidator RequiredFieldValidator3;
        protected ZalneLix.CB.ComponentArt.Web.UI.CallBack CommentsCallback;

        protected PlaceHolder PlaceHolder1;
        protected PlaceHolder plcList;

        protected internal Literal litList;
        protected internal ZalneLix.CB.ComponentArt.Web.UI.CallBack callBackData;

        protected Literal litStyle;

        /// <summary>
        /// True for comment moderators or for users whose article permissions allow editing
        /// comments. It is passed to CommentsSelect and gates the hide postback.
        /// </summary>
        protected bool IsAdmin;

        /// <summary>
        /// The parameter is a pager value such as "PAGE#3#". Only litList is rendered into the
        /// callback output, so the client replaces just the list.
        /// </summary>
        private void callBackData_Callback(object sender, ZalneLix.CB.ComponentArt.Web.UI.CallBackEventArgs e)
        {
            buildSearchRequest(e.Parameter);
            this.litList.RenderControl(e.Output);
        }

        /// <summary>
        /// Anonymous users, and names that don't resolve to a user, are stored with user id 0. All
        /// three text fields are filtered for scripting and markup before the insert, and the body
        /// also gets the MultiLine flag.
        /// </summary>
        private void AddComment_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                DataProvider da = DataProvider.Instance();
                DotNetNuke.Security.PortalSecurity objSecurity = new DotNetNuke.Security.PortalSecurity();
                int userId = 0;
                if (Context.User.Identity.Name == "")
                {
                    userId = 0;
                }
                else
                {
                    UserInfo user = UserController.GetUserByName(PortalId, this.Context.User.Identity.Name);
                    if (user != null)
                        userId = user.UserID;
                    
                }
                // Stored as the host address followed by the host name in parentheses.
                string ipAddress = Request.UserHostAddress + "(" + Request.UserHostName + ")";
                DotNetNuke.Security.PortalSecurity.FilterFlag filterFlags = DotNetNuke.Security.PortalSecurity.FilterFlag.NoScripting | DotNetNuke.Security.PortalSecurity.FilterFlag.NoMarkup;

                da.CommentsInsert(articleId, userId, objSecurity.InputFilter(CommentAuthorName.Text, filterFlags),
                    objSecurity.InputFilter(CommentTitle.Text, filterFlags),
                    objSecurity.InputFilter(CommentBody.Text, filterFlags | DotNetNuke.Security.PortalSecurity.FilterFlag.MultiLine), ipAddress);

                CommentAuthorName.Text = "";
                CommentTitle.Text = "";
                CommentBody.Text = "";

                DoDataBind();
            }
        }

        /// <summary>
        /// Returns the text between the first &lt;tag&gt; and the first &lt;/tag&gt;. For tag
        /// "CommentTitle" (12 characters) in "&lt;CommentTitle&gt;Hi&lt;/CommentTitle&gt;", the
        /// start is 0+12+2=14 and the length is 16-0-12-2=2, giving "Hi". The text is returned as
        /// it is, without XML decoding.
        /// </summary>
        private string ParseString(string tag, string in_str)
        {
            string result = string.Empty;
            int tag_len = tag.Length;
            result = in_str.Substring(in_str.IndexOf("<" + tag + ">") + tag_len + 2, in_str.IndexOf("</" + tag + ">") - in_str.IndexOf("<" + tag + ">") - tag_len - 2);
            return result;
        }

        /// <summary>
        /// The callback parameter carries the three tagged values. A comment is inserted only when
        /// all three are non-empty, and PlaceHolder1 is rendered back either way.
        /// </summary>
        private void CommentsCallback_Callback(object sender, ZalneLix.CB.ComponentArt.Web.UI.CallBackEventArgs e)
        {
            CommentTitle.Text = ParseString("CommentTitle", e.Parameter);
            CommentAuthorName.Text = ParseString("CommentAuthorName", e.Parameter);
            CommentBody.Text = ParseString("CommentBody", e.Parameter);
            if (CommentTitle.Text != string.Empty && CommentAuthorName.Text != string.Empty && CommentBody.Text != string.Empty)
            {
                DataProvider da = DataProvider.Instance();

                DotNetNuke.Security.PortalSecurity objSecurity =
                    new DotNetNuke.Security.PortalSecurity();
                int userId = 0;
                if (Context.User.Identity.Name == "")
                {
                    userId = 0;
                }
                else
                {
                    UserController uc = new UserController();
                    UserInfo user = UserController.GetUserByName(PortalId, this.Context.User.Identity.Name);
                    if (user != null)
                        userId = user.UserID;
                }

                string ipAddress = Request.UserHostAddress + "(" + Request.UserHostName + ")";
                DotNetNuke.Security.PortalSecurity.FilterFlag filterFlags = DotNetNuke.Security.PortalSecurity.FilterFlag.NoScripting | DotNetNuke.Security.PortalSecurity.FilterFlag.NoMarkup;

                da.CommentsInsert(articleId, userId, objSecurity.InputFilter(CommentAuthorName.Text, filterFlags),
                    objSecurity.InputFilter(CommentTitle.Text, filterFlags),
                    objSecurity.InputFilter(CommentBody.Text, filterFlags | DotNetNuke.Security.PortalSecurity.FilterFlag.MultiLine), ipAddress);

                CommentAuthorName.Text = "";
                CommentTitle.Text = "";
                CommentBody.Text = "";
                DoDataBind();
            }
            PlaceHolder1.RenderControl(e.Output);
        }
        #region Generic

        /// <summary>
        /// Holds the page index of the most recent query, set by buildDataSource.
        /// </summary>
        int PageIndex = 0;

        /// <summary>
        /// Builds the list and pager for one page into litList and returns the number of rows on
        /// that page.
        /// </summary>
        public int buildSearchRequest(string param)
        {
            int itemCount = 0;
            int pageIndex = 1;


            int recordsCount = 0;


            //get the pageIndex
            if (param.IndexOf("PAGE#") > -1)
            {
                string s = param.Substring(5);
                int i = s.IndexOf("#");
                param = s.Substring(i + 1);

                s = s.Substring(0, i);

                pageIndex = int.Parse(s);
            }

            DataTable dv = buildDataSource(pageSize, pageIndex, out recordsCount);

            string litText = buildXmlData(dv);

            string strPager = string.Empty;

            itemCount = dv.Rows.Count;

            int pagerCount = 0;
            // The pager is built only when the requested page returned rows.
            if (dv.Rows.Count != 0)
            {
                // Rounds up: 23 records at 10 per page gives 2 with remainder 3, so 3 pages.
                int totalPages = recordsCount / pageSize;
                if (recordsCount % pageSize > 0)
                    totalPages++;

                if (pageIndex > totalPages || pageIndex < 1)
                {
                    pageIndex = 1;
                }

                int i_ordinator = 0;

                // The window covers up to two pages on each side of the current page, clipped to
                // the valid range. Page 5 of 9 shows 3 to 7, and page 1 of 9 shows 1 to 3.
                int pagesLowerBound = pageIndex - 2;
                if (pagesLowerBound < 1)
                    pagesLowerBound = 1;

                int pagesUpperBound = pageIndex + 2;
                if (pagesUpperBound > totalPages)
                    pagesUpperBound = totalPages;


                for (int theCurrentPageInThePagerIndex = pagesLowerBound; theCurrentPageInThePagerIndex <= pagesUpperBound; theCurrentPageInThePagerIndex++)
                {

                    // The current page is a plain cell. Every other page is a link that runs
                    // callBackData's client callback with "PAGE#n#".
                    if (theCurrentPageInThePagerIndex == pageIndex)
                    {
                        strPager += "<td class=\"DMDVFooterActivePage__MODULE_ID\">&nbsp;" + theCurrentPageInThePagerIndex + "&nbsp;</td>";
                    }
                    else
                    {
                        strPager += "<td class=\"DMDVFooterLinkPage__MODULE_ID\">&nbsp;<a href=\"javascript:" + callBackData.ClientID + "_runCallBack('PAGE#" + theCurrentPageInThePagerIndex.ToString() + "#')\";>" + theCurrentPageInThePagerIndex.ToString() + "</a>&nbsp;</td>";
                    }

                    // A break follows cell number pageSize+2. With at most five cells in the
                    // window, that only happens when pageSize is 3 or less.
                    if (i_ordinator > pageSize)
                    {
                        i_ordinator = 0;
                        strPager += "<br/>";
                    }

                    i_ordinator++;
                    pagerCount++;
                }

                // Prev appears when the window doesn't start at page 1, and Next when it doesn't
                // reach the last page. On page 5 of 9 both appear, pointing to pages 4 and 6.
                if (pagesLowerBound != 1)
                    strPager = "<td class=\"DMDVFooterLinkPage__MODULE_ID\">&nbsp;<a href=\"javascript:" + callBackData.ClientID + "_runCallBack('PAGE#" + (pageIndex - 1) + "#')\";>" + Localization.GetString("PagerPagePrev", LocalResourceFile) + "</a>&nbsp;</td>" + strPager;

                if (pagesUpperBound != totalPages)
                    strPager = strPager + "<td class=\"DMDVFooterLinkPage__MODULE_ID\">&nbsp;<a href=\"javascript:" + callBackData.ClientID + "_runCallBack('PAGE#" + (pageIndex + 1) + "#')\";>" + Localization.GetString("PagerPageNext", LocalResourceFile) + "</a>&nbsp;</td>";





                // Wraps the cells in a footer table whose first cell reads "Page x of y" from the
                // localized strings.
                strPager = "<br/><br/><table class=\"DMDVFooter__MODULE_ID\"><tr><td class=\"DMDVFooterTitle__MODULE_ID\"> " + Localization.GetString("PagerPageCaption", LocalResourceFile) + " " + pageIndex.ToString() + " " + Localization.GetString("PagerPageCaptionOf", LocalResourceFile) + " " + totalPages.ToString() + "</td>" + strPager + "</tr></table>";
                litText += strPager;
            }

            if (!string.IsNullOrEmpty(litText))
            {
                // Replaces the __MODULE_ID token in both the pager classes and the template
                // markup. A null litText from buildXmlData is skipped here.
                litText = litText.Replace("__MODULE_ID", "_" + ModuleId);
            }

            // The CommentsNumber resource is a format string that receives the total record count.
            // It is shown even when there are no rows.
            litList.Text = string.Format(Localization.GetString("CommentsNumber", LocalResourceFile), recordsCount) + "<br />" + litText;

            return itemCount;
        }
        /// <summary>
        /// Retrieve the data to be show in the Full view Module.
        /// </summary>
        /// <returns>A Datataable with the result from Database.</returns>
        private DataTable buildDataSource(int pageSize, int pageIndex, out int recordcount)
        {
            PageIndex = pageIndex;
            int totalRecords = 0;
            // IsAdmin is passed to the provider along with the page index and size. totalRecords
            // returns the total count across all pages.
            DataTable dv = DataProvider.Instance().CommentsSelect(articleId, IsAdmin, pageIndex, pageSize, out totalRecords);
            recordcount = totalRecords;
            return dv;
        }
        /// <summary>
        /// Build the Xml data since its the type defined in the Doco.
        /// </summary>
        /// <param name="dv">The DataTable that will be used to get the data to feed the Object.</param>
        private string buildXmlData(DataTable dv)
        {
            // Returns "" when no template is loaded. It returns null when there are no rows or the
            // main template has no [DATA] slot.
            if (this.mainTemplate == null || this.commentTemplate == null)
                return "";
            string res;

            ArrayList fields = getFieldsFromTemplate(this.commentTemplate);


            string finalRes = null;
            int nrDataInPage = getNrDataInMainTemplate(this.mainTemplate);

            int totalRows = dv.Rows.Count;

            int i = 0;

            while (i < totalRows && nrDataInPage > 0)
            {
                finalRes += mainTemplate;

                for (int j = 0; j < nrDataInPage; j++)
                {
                    if (i >= totalRows)
                        break;
                    res = ProcessTemplate(this.commentTemplate, fields, dv.Rows[i]);
                    // Earlier slots are already filled, so the first remaining [DATA] is the next
                    // free slot in the newest copy.
                    finalRes = ReplaceFirst(finalRes, "[DATA]", res);
                    i++;
                }

            }

            if (finalRes == null)
                return null;

            finalRes = finalRes.Replace("[DATA]", string.Empty);

            // "-enter$-" in the filled markup becomes a line break.
            finalRes = finalRes.Replace("-enter$-", "<br/>");


            return finalRes;
        }
        /// <summary>
        /// Returns a list of fields names that are between [ ] tags finding from the specified ItemTemplate
        /// </summary>
        /// <param name="templateText">The string template with those tags.</param>
        /// <returns>Returns a list of fields names</returns>
        protected ArrayList getFieldsFromTemplate(string templateText)
        {
            ArrayList alFields = new ArrayList();

            if (!String.IsNullOrEmpty(templateText))
            {
                // Matches "[word]" or two words with optional spacing, such as "[CommentTitle]".
                // Matches are kept in template order, duplicates included.
                Regex re = new Regex(@"\[\w+\s*\w*\]");

                for (Match m = re.Match(templateText); m.Success; m = m.NextMatch())
                {
                    alFields.Add(m.Value);
                }
            }

            return alFields;
        }



        /// <summary>
        /// Returns an img tag using the value as its src when the column is "Image", and "" for any
        /// other column.
        /// </summary>
        private string ReturnImagePath(string pColumnName, object pValue)
        {
            //We have to check both conditions since it can be DBNUll or String.Empty
            string ImagePath = string.Empty;
            string currentValue = string.Empty;
            try
            {
                currentValue = pValue.ToString();
            }
            catch
            {
                currentValue = string.Empty;
            }
            if (string.IsNullOrEmpty(currentValue))
            {
                switch (pColumnName)
                {
                    case "Image":
                        ImagePath = "<img src=\"" + pValue + "\" alt=\"Thumbnail\"></img>";
                        break;
                }
            }
            else
            {
                switch (pColumnName)
                {
                    case "Image":
                        ImagePath = "<img src=\"" + pValue + "\" alt=\"Thumbnail\"></img>";
                        break;

                }
            }

            return ImagePath;
        }

        /// <summary>
        /// This is the function that trasform the html into a readable view.
        /// </summary>
        /// <param name="templateText">The Template for a unique item within the list</param>
        /// <param name="fields">The fields that are inside of tags [ ]</param>
        /// <param name="pRow">The Data Row that will feed</param>
        /// <returns>The trasform html</returns>
        protected string ProcessTemplate(string templateText, ArrayList fields, DataRow pRow)
        {
            string res = null;
            string stringTemplate = templateText;


            // Permissions are fetched again for every row rendered.
            ZalneLix.ContentBuilder.BAL.ZalneLix_CB_PermissionsController ctrl = new ZalneLix.ContentBuilder.BAL.ZalneLix_CB_PermissionsController();
            BAL.ZalneLix_CB_PermissionsForUserInfo returnInfo = ctrl.GetGrantedForUser(PortalId, UserId, articleId);

            for (int i = 0; i < fields.Count; i++)
            {

                res = fields[i].ToString().Replace("[", "").Replace("]", "");


                //show edit comments
                if (i == fields.Count - 1 && returnInfo.AllowEditingComments)
                {
                    string _moderatorDiv = Localization.GetString("ModeratorDiv", LocalResourceFile);

                    string _moderatorCaption = Convert.ToBoolean(pRow["CommentVisible"]) ? Localization.GetString("HideCommentCaption", LocalResourceFile) : Localization.GetString("UnHideCommentCaption", LocalResourceFile);
                    string _txtPostHiddenByModerator = Convert.ToBoolean(pRow["CommentVisible"]) ? "" : Localization.GetString("PostHiddenByModerator", LocalResourceFile);

                    _moderatorDiv = string.Format(_moderatorDiv, pRow["userName"].ToString(), pRow["CommentIP"].ToString(), _txtPostHiddenByModerator, "<a href=\"javascript:__doPostBack('CB_HideComment','" + pRow["CommentID"] + "');\">" + _moderatorCaption + "</a>");
                    stringTemplate += _moderatorDiv;
                }

                // String.Replace swaps every occurrence of the token. Names without a case,
                // including two-word fields, are removed.
                switch (res)
                {
                    case "CommentTitle":
                        string titleField = string.Empty;

                        stringTemplate = stringTemplate.Replace(fields[i].ToString(), "<div class=\"CBLVTitle__MODULE_ID\" >" + pRow[res] + "</div>");

                        break;
                    case "CommentBody":                        
                            stringTemplate = stringTemplate.Replace(fields[i].ToString(), "<div class=\"CBLVdescription__MODULE_ID\">" + pRow[res].ToString() + "</div>");                        
                        break;
                    case "CommentDate":
                       // The date is rendered as elapsed time through Utils.ToTimeSinceString.
                       stringTemplate = stringTemplate.Replace(fields[i].ToString(), "<div class=\"CBLVCreatedDate__MODULE_ID\">" + Utils.ToTimeSinceString(Convert.ToDateTime(pRow[res]), LocalResourceFile) + "</div>");                        
                        break;
                    case "CommentAuthorName":
                        
                            stringTemplate = stringTemplate.Replace(fields[i].ToString(), "<div class=\"CBLVAuthorName__MODULE_ID\">" + pRow[res] + "</div>");
                        
                        break;
                    case "CommentIP":                                                      
                            // The IP is shown only to users allowed to edit comments, and is blank
                            // for everyone else.
                            stringTemplate = stringTemplate.Replace(fields[i].ToString(), returnInfo.AllowEditingComments ? pRow[res].ToString() : "");                                                
                        break;
                    case "Categories":                        
                            stringTemplate = stringTemplate.Replace(fields[i].ToString(), pRow[res].ToString());                    
                        break;
                    case "firstName":
                    case "lastName":
                    case "userName":
                        stringTemplate = stringTemplate.Replace(fields[i].ToString(), pRow[res].ToString());
                        break;
                    case "Image":
                        if (profilePhotoId == -1 || string.IsNullOrEmpty(profilePhotoPropertyName))
                        {
                            stringTemplate = stringTemplate.Replace(fields[i].ToString(), "<img src=\"" + getVirtualPath(Server.MapPath(ResolveUrl(ControlPath + "images\\noPhoto.gif"))) + "\" alt=\"\" />");
                        }
                        else
                        {
                            //find the user of this post
                            int userId = -1;
                            // A missing or non-numeric CommentAuthor leaves userId at -1, which
                            // falls through to the placeholder image.
                            if (pRow["CommentAuthor"] != null)
                            {
                                try
                                {
                                    userId = Convert.ToInt32(pRow["CommentAuthor"]);
                                }
                                catch
                                {
                                }
                            }
                            if (userId != -1)
                            {
                                UserInfo user = UserController.GetUserById(PortalId, userId);
                                if (user != null)
                                {

                                    //get the value which is a file path
                                    int fileId = -1;
                                    // The property value is read as a file id, either a bare
                                    // number or "fileid=N". For "fileid=57" the split gives "57".
                                    // Any other value, or an unknown user, gives the placeholder
                                    // image.
                                    string fileName = user.Profile.GetPropertyValue(profilePhotoPropertyName);

                                    if (fileName != null && (fileName.StartsWith("fileid=") || int.TryParse(fileName, out fileId)))
                                    {
                                        IFileInfo file = null;

                                        //get the file id
                                        if (int.TryParse(fileName, out fileId))
                                        {
                                            //get the attachment file name from the file id
                                            file = FileManager.Instance.GetFile(fileId);
                                        }
                                        else
                                        {
                                            string[] fileSplit = fileName.ToLower().Split(new char[] { '=' });
                                            file = FileManager.Instance.GetFile(Convert.ToInt32(fileSplit[1]));
                                        }



                                        // A found file's URL is the portal home directory plus its
                                        // folder and file name.
                                        stringTemplate = stringTemplate.Replace(fields[i].ToString(), file != null ? ReturnImagePath("Image", PortalSettings.HomeDirectory + file.Folder + file.FileName) : "<img src=\"" + getVirtualPath(Server.MapPath(ResolveUrl(ControlPath + "images\\noPhoto.gif"))) + "\" alt=\"\" />");
                                    }
                                    else
                                    {
                                        stringTemplate = stringTemplate.Replace(fields[i].ToString(), "<img src=\"" + getVirtualPath(Server.MapPath(ResolveUrl(ControlPath + "images\\noPhoto.gif"))) + "\" alt=\"\" />");
                                    }
                                }
                                else
                                {
                                    stringTemplate = stringTemplate.Replace(fields[i].ToString(), "<img src=\"" + getVirtualPath(Server.MapPath(ResolveUrl(ControlPath + "images\\noPhoto.gif"))) + "\" alt=\"\" />");
                                }
                            }
                            else
                            {
                                stringTemplate = stringTemplate.Replace(fields[i].ToString(), "<img src=\"" + getVirtualPath(Server.MapPath(ResolveUrl(ControlPath + "images\\noPhoto.gif"))) + "\" alt=\"\" />");
                            }
                        }


                        break;

                    default:
                        stringTemplate = stringTemplate.Replace(fields[i].ToString(), "");
                        break;
                }

            }

            stringTemplate = stringTemplate.Replace("__MODULE_ID", "_" + ModuleId.ToString());

            return stringTemplate;
        }

        /// <summary>
        /// This is a wrapper to get the physical path without including the HTTP stuff.
        /// </summary>
        /// <param name="physicalPath">The regular phsycial path from Server.MapPath()</param>
        /// <returns></returns>
        private string getVirtualPath(string physicalPath)
        {
            if (string.IsNullOrEmpty(physicalPath))
                return "";

            string webRootPath = Server.MapPath("~/");
            physicalPath = physicalPath.Replace(webRootPath, "");
            physicalPath = physicalPath.Replace(@"\", "/");

            return "http://" + PortalSettings.PortalAlias.HTTPAlias + @"/" + physicalPath;
        }
        /// <summary>
        /// Return the number of time the word[Data] was found
        /// This facilitates trasnforming the html into a readable view.
        /// </summary>
        /// <param name="mainTemplate">The template that will be searched.</param>
        /// <returns>The number of instance the word [Data] has been found.</returns>
        private int getNrDataInMainTemplate(string mainTemplate)
        {
            // Counts "[DATA]" occurrences, case-sensitive. An empty template gives 0.
            int countData = 0;
            if (!String.IsNullOrEmpty(mainTemplate))
            {
                Regex re = new Regex(@"\[DATA\]");

                for (Match m = re.Match(mainTemplate); m.Success; m = m.NextMatch())
                {
                    countData++;
                }
            }

            return countData;
        }
        /// <summary>
        /// The StringBuilder replace is limited to the range that ends just after the first match,
        /// so only that occurrence changes. When oldValue is absent, firstChar is -1 and the range
        /// is one character shorter than oldValue, so nothing is replaced.
        /// </summary>
        private string ReplaceFirst(string text, string oldValue, string newValue)
        {
            StringBuilder s = new StringBuilder().Append(text);

            int firstChar = text.IndexOf(oldValue);

            return s.Replace(oldValue, newValue, 0, firstChar + oldValue.Length).ToString();
        }
        #endregion
    }
}
