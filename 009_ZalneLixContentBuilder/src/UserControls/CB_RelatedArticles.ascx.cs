/*
 * Shows the articles related to the current article in one of two layouts: two grid views
 * (internal related articles and external related content), or HTML built from an XML template
 * chosen in module settings. Page_Load resolves the article id from the request or the session,
 * then either binds the grids or loads the template and fills two literals. In template mode,
 * buildListOnTemplate maps both sources onto one five-column table. buildXmlData then repeats the
 * main template and fills its [DATA] slots row by row, and ProcessTemplate turns each row into an
 * item by replacing bracketed field tokens. mainTemplate and commentTemplate are shared fields:
 * loadMyTemplate sets them and buildXmlData reads them.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using System.Text.RegularExpressions;
using System.Collections;
using System.Xml;
using DotNetNuke.Common;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Host;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Entities.Users;
using DotNetNuke.Security;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Services.FileSystem;
using DotNetNuke.Services.Localization;
using DotNetNuke.UI.Skins.Controls;
using System.Text;
using DotNetNuke.Entities.Modules;
using DotNetNuke.UI.Skins;

namespace ZalneLix.ContentBuilder.UserControls
{
	public class CB_RelatedArticles : PortalModuleBase
	{
		#region Variables

        /// <summary>
        /// Both templates stay null unless loadMyTemplate reads them, and in that case buildXmlData
        /// returns an empty string.
        /// </summary>
        string mainTemplate;
        string commentTemplate;
        /// <summary>
        /// -1 means no article id could be resolved; it is still passed to the data queries.
        /// </summary>
        int articleId = -1;
        #endregion	

		#region Controls

        protected Panel _pnlRelatedArticles;
        protected GridView _gdvArticles;
        protected GridView _gdvExternalContent;
        protected Panel _pnlTelatedTemplates;
        protected Literal _litRelatedArticles;
        protected Literal _litRelatedContent;
        #endregion

		#region Event handlers

		private void Page_Load(object sender, System.EventArgs e)
		{
            try
            {
                // An ArticleID request value takes precedence and is saved to the session; without
                // one, the session value from an earlier request is reused. Example: ?ArticleID=42
                // gives 42 and stores it, a later request without the parameter gets 42 from the
                // session, and ?ArticleID=abc makes int.Parse throw, so the id falls back to -1.
                if ((Request["ArticleID"] == null && Session["ArticleID"] != null) )
                {
                    articleId = int.Parse(Session["ArticleID"].ToString());
                }
                else
                    if (Request["ArticleID"] != null)
                    {
                        articleId = int.Parse(Request["ArticleID"]);
                        Session["ArticleID"] = articleId;
                    }
            }
            catch
            {
                articleId = -1;
            }
            if (!IsPostBack)
            {
                bool useGridView = true;
                // Grid layout is the default; it is replaced only when the setting exists and
                // differs from the GridView enum name.
                if (Settings["CB_RELATED_SHOW_TYPE"] != null)
                    useGridView = (Settings["CB_RELATED_SHOW_TYPE"].ToString() == CB_RELATED_LAYOUT_TYPES.GridView.ToString());
                if (useGridView)
                    DoDataBind();
                else
                {
                    loadTemplateFromDisk();
                    buildListOnTemplate(this._litRelatedArticles, true);
                    buildListOnTemplate(this._litRelatedContent, false);
                }
                // Only the panel for the chosen layout is shown.
                _pnlRelatedArticles.Visible = useGridView;
                _pnlTelatedTemplates.Visible = !useGridView;
            }
            localizeControls();
		}
        private void localizeControls()
        {
        }


        /// <summary>
        /// Internal related articles come from the data provider as a reader, which is converted to
        /// a DataTable. External ones come from the controller as a list, and the controller is
        /// disposed once the grid is bound.
        /// </summary>
        private void DoDataBind()
        {
            IDataReader _ir = DataProvider.Instance().ZalneLix_CB_RelatedArticles_GetByMain(articleId);
            DataTable _dt = Globals.ConvertDataReaderToDataTable(_ir);
            _gdvArticles.DataSource = _dt;
            _gdvArticles.DataBind();
            using (ZalneLix.ContentBuilder.BAL.ExternalRelatedArticlesController _exC = new ZalneLix.ContentBuilder.BAL.ExternalRelatedArticlesController())
            {
                _gdvExternalContent.DataSource = _exC.GetAll_ByMainArticle(articleId);
                _gdvExternalContent.DataBind();
            }

            _pnlRelatedArticles.Visible = true;

        }

		#endregion
      
		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: Acest apel este necesar de către Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Metodă necesară suport Designer - nu se modifică
		/// cu editorul de cod.
		/// </summary>
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
            this._gdvArticles.PageIndexChanging += new GridViewPageEventHandler(_gdvArticles_PageIndexChanging);
		}
        
        /// <summary>
        /// GridView paging needs a fresh bind after the page index changes, because a DataSource
        /// assigned in code is not kept between requests.
        /// </summary>
        void _gdvArticles_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            _gdvArticles.PageIndex = e.NewPageIndex;
            DoDataBind();
        }
		#endregion

        protected string ReturnReadMoreLocalization()
        {
            return Localization.GetString("ReadMore", LocalResourceFile);
        }

        /// <summary>
        /// True for any non-empty image value, whether or not it resolves to an existing file.
        /// </summary>
        protected bool SetImageVisible(string pImage)
        {
            bool isVisible = false;
            if (!string.IsNullOrEmpty(pImage))
            {
                isVisible = true;
            }
            return isVisible;
        }
        protected string ReturnImagePath(string pImage)
        {
            string FormatedUrl = "";
            if (!string.IsNullOrEmpty(pImage))
            {
                // A value starting with fileid= in any letter case refers to a file by id. For
                // example, "FileID=17" lowers to "fileid=17", splits to "17", and becomes the
                // portal home directory plus the folder and file name of file 17, or an empty
                // string when no such file exists. A non-numeric id makes Convert.ToInt32 throw.
                // Other values are returned unchanged.
                if (pImage.ToLower().StartsWith("fileid="))
                {
                    string[] tokens = pImage.ToLower().Split('=');
                    DotNetNuke.Services.FileSystem.IFileInfo fi = DotNetNuke.Services.FileSystem.FileManager.Instance.GetFile(Convert.ToInt32(tokens[1]));
                    if (fi != null)
                        FormatedUrl = PortalSettings.HomeDirectory + fi.Folder + fi.FileName;
                }
                else
                    FormatedUrl = pImage;
            }
            return FormatedUrl;
        }
        protected string ReturnArticleViewUrl(string command)
        {
            DotNetNuke.Entities.Modules.ModuleController _mc = new ModuleController();
            // Links point to the page of a module with the ZalneLix.CB.FullView definition in this
            // portal; when no such module exists, the URL stays empty.
            DotNetNuke.Entities.Modules.ModuleInfo _instance = _mc.GetModuleByDefinition(PortalId, "ZalneLix.CB.FullView");
            string _url = "";
            if (_instance != null)
            {
                // With friendly URLs, each key and value are passed as separate parameters;
                // otherwise each pair is given as one key=value string.
                if (Host.UseFriendlyUrls)
                    _url += Globals.NavigateURL(_instance.TabID, "", "ArticleID",
                                command,
                                Consts.C_CB_MODULE_ID,
                                ModuleId.ToString());
                else
                    _url += Globals.NavigateURL(_instance.TabID, "", "ArticleID=" + command,
                                Consts.C_CB_MODULE_ID + "=" + ModuleId);
            }
            return _url;
        }

        private void loadTemplateFromDisk()
        {
               
                // Without a non-empty template setting nothing is loaded, so both template fields
                // stay null.
                if (Settings["CB_RELATED_TEMPLATE"] != null && !string.IsNullOrEmpty(Settings["CB_RELATED_TEMPLATE"].ToString()))
                        loadMyTemplate(Settings["CB_RELATED_TEMPLATE"].ToString());
           
        }

        protected void loadMyTemplate(string pTemplateName)
        {
            if (pTemplateName == null)
                return;
            XmlDocument _doc = new XmlDocument();
            // With no resolver, the XmlDocument does not fetch external DTDs or entities that the
            // template file references.
            _doc.XmlResolver = null;

            try
            {
                // The template name is joined to the templates folder, resolved to an application
                // URL and mapped to a physical path.
                _doc.Load(Server.MapPath((ResolveUrl(Consts._c_RelatedContentTemplates_Path + "\\" + pTemplateName))));
            }
            catch
            {
                // Any load failure shows a red module message and leaves both template fields
                // unchanged.
                string _msgText = Localization.GetString("ErrorOnLoadTemplate", LocalResourceFile);
                Skin.AddModuleMessage(this, _msgText, DotNetNuke.UI.Skins.Controls.ModuleMessage.ModuleMessageType.RedError);
                return;
            }

            XmlNode _nd = _doc.SelectSingleNode("template");

            // Missing child nodes fall back to empty strings, so buildXmlData still runs but
            // produces empty output.
            mainTemplate = XmlUtils.GetNodeValue(_nd, "maintemplate", "");
            commentTemplate = XmlUtils.GetNodeValue(_nd, "commentTemplate", "");
        }

        protected ArrayList getFieldsFromTemplate(string templateText)
        {
            ArrayList _holder = new ArrayList();
            if (!string.IsNullOrEmpty(templateText))
            {
                // Matches bracketed tokens made of one word, optionally followed by a space and a
                // second word, such as [RelatedTitle] or [Read More]. Matches are kept in template
                // order, duplicates included.
                Regex _r = new Regex(@"\[\w+\s*\w*\]");
                for (Match _m = _r.Match(templateText); _m.Success; _m = _m.NextMatch())
                {
                    _holder.Add(_m.Value);
                }
            }
            return _holder;
        }

        /// <summary>
        /// Wraps the given path in a thumbnail img tag when the column is Image; any other column
        /// name yields an empty string.
        /// </summary>
        private string ReturnImagePath(string pColumnName, object pValue)
        {

            string ret = string.Empty;
            string value = string.Empty;
            try
            {
                value = pValue.ToString();
            }
            catch
            {
                value = string.Empty;
            }
            if (string.IsNullOrEmpty(value))
            {

                switch (pColumnName)
                {
                    case "Image":
                        ret = "<img src=\"" + pValue + "\" alt=\"Thumbnail\"></img>";
                        break;
                }
            }
            else
            {
                switch (pColumnName)
                {
                    case "Image":
                        ret = "<img src=\"" + pValue + "\" alt=\"Thumbnail\"></img>";

                        break;
                }
            }
            return ret;
        }

        protected string ProcessTemplate(string templateText, ArrayList fields, DataRow pRow)
        {
            string field = null;
            string ret = templateText;

            for (int i = 0; i < fields.Count; i++)
            {
                // Stripping the brackets gives the column or keyword name, e.g. [RelatedTitle]
                // becomes RelatedTitle. Replace swaps every occurrence of the token at once, so a
                // duplicate token later in the list finds nothing left to replace.
                field = fields[i].ToString().Replace("[", "").Replace("]", "");

                switch (field)
                {
                    case "RelatedTitle":
                        ret = ret.Replace(fields[i].ToString(), "<div class=\"art-title\" >" + pRow[field] + "</div>");
                        break;

                    case "RelatedDescription":
                        ret = ret.Replace(fields[i].ToString(), "<div class=\"small-desc\">" + pRow[field].ToString() + "</div>");
                        break;
                    // Image values of the form fileid=N are resolved through the file manager to a
                    // thumbnail tag, or to nothing when the file is missing. Other non-empty
                    // values are treated as physical paths and converted by getVirtualPath, and
                    // empty or null values just remove the token.
                    case "Image":
                        if (pRow[field] != null && !string.IsNullOrEmpty(pRow[field].ToString()))
                        {

                            if (pRow[field].ToString().ToLower().StartsWith("fileid="))
                            {
                                string[] tokens = pRow[field].ToString().ToLower().Split('=');
                                DotNetNuke.Services.FileSystem.IFileInfo fi = DotNetNuke.Services.FileSystem.FileManager.Instance.GetFile(Convert.ToInt32(tokens[1]));
                                ret = ret.Replace(fields[i].ToString(), fi != null ? ReturnImagePath(field, PortalSettings.HomeDirectory + fi.Folder + fi.FileName) : "");
                            }
                            else
                                ret = ret.Replace(fields[i].ToString(), "<img border=\"0\" src=\"" + getVirtualPath(pRow[field].ToString()) + "\" alt=\"\" />");
                        }
                        else
                            ret = ret.Replace(fields[i].ToString(), "");
                        break;

                    case "ReadMore":
                        string _url = string.Empty;
                        // Rows with a real ArticleID link to that article on the current tab.
                        // External rows carry -1 and link to their own Url instead.
                        if (Convert.ToInt32(pRow["ArticleID"]) != -1)
                        {
                            if (Host.UseFriendlyUrls)


                                _url += Globals.NavigateURL(TabId, "", "ArticleID",
                                pRow["ArticleID"].ToString(),
                                Consts.C_CB_MODULE_ID,
                                ModuleId.ToString());
                            else
                                _url += Globals.NavigateURL(TabId, "", "ArticleID=" + pRow["ArticleID"].ToString(),
                                Consts.C_CB_MODULE_ID + "=" + ModuleId);

                            ret = ret.Replace(fields[i].ToString(), "<a class=\"read-more\" href=\"" + _url + "\"><img border=\"0\" src=\"" + ControlPath + "images/" + Localization.GetString("Readmoreimage", LocalResourceFile) + "\"></img>" +
                                               Localization.GetString("ReadMore", LocalResourceFile) + "</a>");
                        }
                        else
                            ret = ret.Replace(fields[i].ToString(), "<a class=\"read-more\" href=\"" + pRow["Url"] + "\">" + Localization.GetString("ReadMore", LocalResourceFile) + "</a>");
                        break;
                    // Unknown tokens, including two-word ones such as [Read More], are removed
                    // from the output.
                    default:
                        ret = ret.Replace(fields[i].ToString(), "");
                        break;
                }
            }
            // Each item's __MODULE_ID markers become an underscore plus the module id, e.g. _385
            // for module 385.
            ret = ret.Replace("__MODULE_ID", "_" + ModuleId.ToString());
            return ret;
        }

        private string getVirtualPath(string physicalPath)
        {
            if (string.IsNullOrEmpty(physicalPath))
                return "";
            string rootpath = Server.MapPath("~/");
            physicalPath = physicalPath.Replace(rootpath, "");
            physicalPath = physicalPath.Replace("\\", "/");
            return "http://" + PortalSettings.PortalAlias.HTTPAlias + "/" + physicalPath;
        }

        /// <summary>
        /// Helper function to return the number of occurrences of a pattern in a template
        /// </summary>     
        /// <param name="mainTemplate">input text</param>
        /// <returns>number of occurrences of the [DATA] pattern</returns>
        private int getNrDataInMainTemplate(string mainTemplate)
        {
            // When the count is zero, buildXmlData emits a single copy of the main template with
            // no rows in it.
            int holder = 0;
            if (!string.IsNullOrEmpty(mainTemplate))
            {
                Regex _r = new Regex(@"\[DATA\]");
                for (Match _m = _r.Match(mainTemplate); _m.Success; _m = _m.NextMatch())
                {
                    holder++;
                }
            }
            return holder;
        }

        /// <summary>
        /// string Replace method helper that replaces just one string, the first ocurence
        /// </summary>     
        /// <param name="text">input text</param>
        /// <param name="oldValue">search text</param>
        /// <param name="newValue">replacement text</param>
        /// <returns>new string with the specified replaces</returns>
        private string ReplaceFirst(string text, string oldValue, string newValue)
        {
            StringBuilder BldR = new StringBuilder()
            .Append(text);
            // The replace range ends at the first occurrence, so only that one can match. For
            // "[DATA]x[DATA]" the range is 0 to 6 and the second marker stays. buildXmlData calls
            // this only while a marker remains in the text.
            int startAt = text.IndexOf(oldValue);
            //Replace() returns a String, so to chain the methods, simply add a "." at the end:
            return BldR.Replace(oldValue, newValue, 0, startAt + oldValue.Length).ToString();
        }
        #region always called
        private string buildXmlData(DataTable dv)
        {
            // Null templates mean none was loaded, so the literal gets empty text.
            if (mainTemplate == null || commentTemplate == null)
            {
                return "";
            }

            
            string res;
            

            // Get a list of the fiels in template. The template itself will be modified
            // by replacing the respective field with the data retrieved... 
            ArrayList fields = getFieldsFromTemplate(commentTemplate);
            
            String responseHolder = null;

            int nrDataInMainTemplate = getNrDataInMainTemplate(mainTemplate);
            int maxDataRows = dv.Rows.Count;           
            //generate Xml data to be stored
            for (int i = 0; i < maxDataRows;)
            {
                // on each page we will show a standard nr of data please see mainTemplate and nrDataInMainTemplate
                responseHolder += mainTemplate;
                // Each outer pass appends one copy of the main template, and the inner loop fills
                // up to its marker count with consecutive rows. Example: 5 rows and 2 markers give
                // 3 copies, the last holding one row and one leftover [DATA]. With zero markers i
                // would never advance, so the loop breaks after the first copy.
                if (nrDataInMainTemplate == 0)
                    break;
                for (int j = 0; j < nrDataInMainTemplate; j++)
                {
                    // The last copy may receive fewer rows than it has markers; the leftover
                    // markers are cleared after the loop.
                    if (i >= maxDataRows)
                    {
                        break;
                    }

                    res = ProcessTemplate(commentTemplate, fields, dv.Rows[i]);
                    responseHolder = ReplaceFirst(responseHolder, "[DATA]", res);
                    i++;

                }
            }
                // No rows means the loop never ran and responseHolder is still null;
                // buildListOnTemplate then assigns that null to the literal.
                if (responseHolder == null)
                    return null;

                responseHolder = responseHolder.Replace("[DATA]", string.Empty);
                // Each -enter$- marker becomes a <br/> tag. HtmlDecode then turns entity-encoded
                // markup from the template and the data into real HTML.
                responseHolder = responseHolder.Replace("-enter$-", "<br/>");
                return Server.HtmlDecode(responseHolder);
            
        }

        /// <summary>
        /// Builds one table with the same five columns for both sources, so ProcessTemplate can use
        /// the same field names for either. getArticles chooses between the internal related
        /// articles and the external content.
        /// </summary>
        public void buildListOnTemplate(System.Web.UI.WebControls.Literal lit, bool getArticles )
        {

            DataTable _dt = new DataTable();

            _dt.Columns.Add("RelatedTitle");
            _dt.Columns.Add("RelatedDescription");
            _dt.Columns.Add("Image");
            _dt.Columns.Add("Url");
            _dt.Columns.Add("ArticleID", typeof(int));

            if (getArticles)
            {
                IDataReader _ir = DataProvider.Instance().ZalneLix_CB_RelatedArticles_GetByMain(articleId);

                DataTable _tmp = Globals.ConvertDataReaderToDataTable(_ir);
                foreach (DataRow _dr in _tmp.Rows)
                {
                    DataRow _tRow = _dt.NewRow();
                    _tRow["RelatedTitle"] = _dr["Title"];
                    _tRow["RelatedDescription"] = _dr["Description"];
                    _tRow["Image"] = _dr["Image"];
                    _tRow["ArticleID"] = _dr["ArticleID"];
                    // Internal rows keep their ArticleID and an empty Url, so ReadMore links to
                    // the article page.
                    _tRow["Url"] = "";

                    _dt.Rows.Add(_tRow);
                }
                _dt.AcceptChanges();
            }
            else
            {
                using (ZalneLix.ContentBuilder.BAL.ExternalRelatedArticlesController _exC = new ZalneLix.ContentBuilder.BAL.ExternalRelatedArticlesController())
                {
                    ArrayList _exArticlesList = _exC.GetAll_ByMainArticle(articleId);
                    foreach (ZalneLix.ContentBuilder.BAL.ExternalRelatedArticlesInfo _exArt in _exArticlesList)
                    {
                        DataRow _tRow = _dt.NewRow();
                        _tRow["RelatedTitle"] = _exArt.Title;
                        _tRow["RelatedDescription"] = _exArt.Description;
                        _tRow["Image"] = _exArt.Image;
                        // -1 marks an external row, which makes ReadMore link to the row's Url.
                        _tRow["ArticleID"] = -1;
                        _tRow["Url"] = _exArt.Url;
                        _dt.Rows.Add(_tRow);
                    }
                    _dt.AcceptChanges();

                }
            }
                string _txt = buildXmlData(_dt);
                if (!string.IsNullOrEmpty(_txt))
                    _txt = _txt.Replace("__MODULE_ID", "_" + ModuleId);
                lit.Text = _txt;
        }
        #endregion
    }
}
