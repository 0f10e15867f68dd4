/*
 * Renders a portal module's paged article list from an XML template and handles its add-to-cart
 * postbacks. Page_Load redirects ArticleID links to the tab that holds the full view, copies the
 * chosen stylesheet into a per-module file, and reads the settings into Parameters on the first
 * load. Rendering runs through buildSearchRequest, which takes rows from buildDataSource, expands
 * them with buildXmlData and ProcessTemplate, and appends a pager whose links call back into
 * buildSearchRequest. The templates must be loaded by LoadTemplateFromDisk before any build. Every
 * "__MODULE_ID" placeholder in the CSS and the markup becomes "_" plus ModuleId, so several
 * instances on one page keep separate class names.
 */
#region

using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml;
using DataProvider = ZalneLix.ContentBuilder.DataProvider;
using DotNetNuke.Common;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Entities.Users;
using DotNetNuke.Framework.Providers;
using DotNetNuke.Security.Roles;
using DotNetNuke.Services.FileSystem;
using DotNetNuke.Services.Localization;
using DotNetNuke.UI.Skins;
using DotNetNuke.UI.Skins.Controls;
using ZalneLix.CB.Licensing;

using ZalneLix.CB.Store.Utilities;
using ZalneLix.ContentBuilder.LINQ;
using ZalneLix.CB.ComponentArt.Web.UI;

#endregion

namespace ZalneLix.ContentBuilder
	{
	/// <summary>
	///     Module that displays a paged list of articles using a template
	/// </summary>
	public partial class CB_ArticlesListXml : PortalModuleBase
		{
		/// <summary>
		/// Paging and filter values passed to the content query. loadSetting fills them on the
		/// first, non-postback load, and buildDataSource sets PageIndex on each build.
		/// </summary>
		public SearchParameters Parameters;
		/// <summary>
		/// CurrentPage, TotalPages and TotalRows come from the first result set in buildDataSource.
		/// All three are zero when that set has no row.
		/// </summary>
		public int CurrentPage;
		public int TotalPages;
		public int TotalRows;
		/// <summary>
		/// Taken from TOP_LIST_SEARCH_SHOW_PAGER, defaulting to true. When false, no pager markup
		/// is appended.
		/// </summary>
		public bool ShowPager;
		/// <summary>
		/// Outer markup with [DATA] slots, paired with articleTemplate, the markup for one article
		/// with [Field] tokens. Both come from LoadMyTemplate, and buildXmlData returns "" while
		/// either is null.
		/// </summary>
		protected string mainTemplate;
		protected string articleTemplate;
		#region Page Events

		/// <summary>
		///     Page load event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Page_Load(Object sender, EventArgs e)
			{

			//Hack if cusotm content is big and add item to thge cart do a rederict 
			if ((Request.Form["__EVENTTARGET"] == "CB_AddToCart" & Context.Items["productadde"] == null))
				{
				// The cart add runs before the rest of the load. The Context.Items marker stops it
				// from running a second time within the same request.
				addToCart_Click(Request.Form["__EVENTARGUMENT"]);
				Context.Items["productadde"] = "Y";
				}

			if (!IsPostBack)
				{
				Context.Items["productadde"] = null;
				}
			// Templates are reloaded on every request because the control's fields start empty on
			// each request.
			LoadTemplateFromDisk();

			//Adding the css taking into account unique identifier on modules

			string _selectedCssFile = "module.css";
			// Custom stylesheet name from CB_LV_CSS. A missing or empty value falls back to
			// module.css in the control folder.
			if (Settings["CB_LV_CSS"] != null && Settings["CB_LV_CSS"].ToString() != string.Empty)
				{
				_selectedCssFile = Settings["CB_LV_CSS"].ToString();
				}

			// Drops the extension to name the copy's folder. ChangeExtension("blue.css", "") gives
			// "blue.", and the Substring removes that trailing dot, leaving "blue".
			string _tempfilename = Path.ChangeExtension(_selectedCssFile, "");
			if (_tempfilename.LastIndexOf(".") != -1)
				{
				_tempfilename = _tempfilename.Substring(0, _tempfilename.Length - 1);
				}

			string _cssPath = "";
			if (_selectedCssFile == "module.css")
				{
				_cssPath = ControlPath + "module.css";
				}
			else
				{
				_cssPath = ControlPath + "templates/" + Settings["CB_LV_CSS"];
				}
			// Keeps the source stylesheet path, because _cssPath is reused below for the
			// per-module copy.
			string _tempcssPath = _cssPath;


			//check if temp folder exists
			if (!Directory.Exists(Server.MapPath(ControlPath + "templates/temp/")))
				{
				Directory.CreateDirectory(Server.MapPath(ControlPath + "templates/temp/"));
				}

			// The per-module copy lives at templates/temp/<name>/<ModuleId>.css. For example,
			// "blue.css" in module 412 gives templates/temp/blue/412.css.
			_cssPath = ControlPath + "templates/temp/" + _tempfilename + "/";
			if (!Directory.Exists(Server.MapPath(_cssPath)))
				{
				Directory.CreateDirectory(Server.MapPath(_cssPath));
				}

			_tempcssPath = Server.MapPath(_tempcssPath);

			_cssPath = _cssPath + ModuleId + ".css";

			//check if css files exists
			string moduleCssPathServerPath = Server.MapPath(_cssPath);
			// The copy is written only when it does not exist yet, so later edits to the source
			// stylesheet are not seen until the copy is removed. Read or write exceptions are
			// swallowed, and the link below is still added.
			if (!File.Exists(moduleCssPathServerPath))
				{
				try
					{
					string _code = File.ReadAllText(_tempcssPath);
					// With module 412, "__MODULE_ID" becomes "_412", which matches the class
					// suffixes emitted by buildSearchRequest and ProcessTemplate.
					_code = _code.Replace("__MODULE_ID", "_" + ModuleId);
					File.WriteAllText(moduleCssPathServerPath, _code);
					}
				catch (Exception ex)
					{
					}
				}


			Utils.AddCssLinkToPageHeader(Page, _cssPath);

			lblErrorWarning.Visible = false;

			// An ArticleID in the request is a link to one article, so the request is sent to the
			// tab that hosts the full view.
			if (Request["ArticleID"] != null)
				{

				int cbmoduleid = -1;
				if (Request.Params[Consts.C_CB_MODULE_ID] != null)
					{
					cbmoduleid = Int32.Parse(Request.Params[Consts.C_CB_MODULE_ID]);
					}

				// Falls back to this module when the request names no module id.
				cbmoduleid = (cbmoduleid == -1) ? ModuleId : cbmoduleid;

				int _articleId = -1;
				int tabid = -1;
				try
					{
					_articleId = Convert.ToInt32(Request["ArticleID"].ToString());
					}
				catch
					{
					}
				// Looks up the tab that hosts the full view for this article. _articleId stays -1
				// when ArticleID is not numeric.
				SqlDataReader _reader = (SqlDataReader)DataProvider.Instance().ZalneLix_CB_Admin_FullView_GetTabId(_articleId);
				DataTable _dt = Globals.ConvertDataReaderToDataTable(_reader);

				if (_dt.Rows.Count > 0)
					{
					if (_dt.Rows[0]["TabID"] != DBNull.Value)
						tabid = Convert.ToInt32(_dt.Rows[0]["TabID"]);

					}

				if (tabid != -1)
					{
					//if the current tab is the tabid do not redirect
					if (tabid == TabId)
						{
						return;
						}

					string _url = "";
					// The redirect keeps ArticleID and the module id so the full view can tell
					// which list module linked to it.
					_url += Globals.NavigateURL(tabid,
												"", new[] { "ArticleID=" + Request["ArticleID"], Consts.C_CB_MODULE_ID + "=" + cbmoduleid });
					Response.Redirect(_url);

					}
				else
					{

					// Reached when the lookup gives no row or a null TabID.
					lblErrorWarning.Text = "Please add ZalneLix.CB.FullView module to any tab";
					lblErrorWarning.Visible = true;

					}
				}

			if (!IsPostBack)
				{
				loadSetting();
				}
			}

		/// <summary>
		/// Starts from defaults: no keywords, body search off, this module, no search id, 20 rows,
		/// page 1, sort "Date". It then overrides page size, pager visibility and sort from the
		/// module settings; Int32.Parse and Boolean.Parse throw on malformed values.
		/// </summary>
		private void loadSetting()
			{

			Parameters = new SearchParameters("", false, ModuleId, DBNull.Value, 20, 1, "Date");

			if (Settings["TOP_LIST_SEARCH_MAX_RECORDS"] != null)
				{
				Parameters.PageSize = Int32.Parse(Settings["TOP_LIST_SEARCH_MAX_RECORDS"].ToString());
				}
			else
				{
				Parameters.PageSize = 20;
				}


			if (Settings["TOP_LIST_SEARCH_SHOW_PAGER"] != null)
				{

				ShowPager = Boolean.Parse(Settings["TOP_LIST_SEARCH_SHOW_PAGER"].ToString());
				}
			else
				{
				ShowPager = true;
				}

			if (Settings["TOP_LIST_SEARCH_TYPE"] != null)
				{

				Parameters.SortBy = Settings["TOP_LIST_SEARCH_TYPE"].ToString();
				}
			else
				{
				Parameters.SortBy = "Date";
				}

			}

		/// <summary>
		/// Public entry point that renders the first page and returns the number of rows on it. The
		/// templates are loaded first because buildXmlData needs them.
		/// </summary>
		public int ShowList()
			{
			LoadTemplateFromDisk();
			return buildSearchRequest("1");
			}

		protected override void OnInit(EventArgs e)
			{
			// Attaches Page_Load and the callback handler, then gives the callback control the
			// application key.
			InitializeComponent();
			base.OnInit(e);
			callBackData.AppKey = Consts.C_APP_KEY;
			}

		/// <summary>
		///     Required method for Designer support - do not modify
		///     the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
			{
			Load += Page_Load;
			callBackData.Callback += callBackData_Callback;
			}

		#endregion

		#region

		/// <summary>
		///     Event handler for the CallBack Control
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected internal void callBackData_Callback(object sender, CallBackEventArgs e)
			{
			// The parameter comes from a pager link such as "PAGE#3#". Only litList is rendered
			// into the callback output, so the client replaces just the list and pager.
			buildSearchRequest(e.Parameter);
			litList.RenderControl(e.Output);

			}

		/// <summary>
		/// Builds the list HTML for one page into litList and returns the row count of that page.
		/// When the license check fails, it shows the license message and returns 0.
		/// </summary>
		public int buildSearchRequest(string param)
			{
			//check license
			string LicenseErroMsg;
			if (!LicenseUtilsConfig.FilterCheckLicenseIsValid(Request, out LicenseErroMsg))
				{
				litList.Text = LicenseErroMsg;

				return 0;
				}
			int NumberResultsFound;
			int pageSize = Parameters.PageSize;
			int pageIndex = 1;
			int recordCount = 0;
			// Example: "PAGE#3#" becomes "3#" after Substring(5), the '#' sits at position 1, so
			// pageIndex is 3 and param is left as "". A value without "PAGE#", such as "1" from
			// ShowList, keeps page 1.
			if (param.IndexOf("PAGE#") > -1)
				{
				string tempparam = param.Substring(5);
				int pos = tempparam.IndexOf("#");
				param = tempparam.Substring(pos + 1);
				tempparam = tempparam.Substring(0, pos);

				pageIndex = int.Parse(tempparam);
				}

			// recordCount receives the total number of matching rows across all pages.
			DataTable _dsList = buildDataSource(pageSize, pageIndex, ref recordCount);

			string _data = buildXmlData(_dsList);

			string _pager = string.Empty;
			NumberResultsFound = _dsList.Rows.Count;
			int TotalPagesFound = 0;

			// A pager is built only when the current page has rows and ShowPager is on.
			if (_dsList.Rows.Count != 0 && ShowPager)
				{
				// Ceiling division: 45 records with a page size of 20 gives 2 pages with a
				// remainder of 5, so 3 pages.
				int pages = (recordCount / pageSize);
				if ((recordCount % pageSize) > 0)
					pages++;
				// This reset affects only the pager markup; the rows were already fetched with the
				// requested index.
				if (pageIndex > pages || pageIndex < 1)
					pageIndex = 1;
				int numrow = 0;

				// The window holds up to five pages around the current one. Page 3 of 10 shows 1
				// to 5, and page 9 of 10 shows 7 to 10.
				var pagestart = pageIndex - 2;
				if (pagestart < 1)
					pagestart = 1;
				var pageend = pageIndex + 2;
				if (pageend > pages)
					pageend = pages;

				for (int s = pagestart; s <= pageend; s++)
					{
					if (s == pageIndex)
						{
						_pager += "<td class=\"DMDVFooterActivePage__MODULE_ID\">&nbsp;" + s + "&nbsp;</td>";
						}
					else
						{
						_pager += "<td class=\"DMDVFooterLinkPage__MODULE_ID\">&nbsp;<a href=\"javascript:" + callBackData.ClientID + "_runCallBack('PAGE#" + s.ToString() + "#')\">" + s.ToString() + "</a>&nbsp;</td>";
						}
					if (numrow > 25)
						{
						numrow = 0;
						_pager = _pager + "<br/>";
						}
					numrow++;

					TotalPagesFound++;
					}
				// A Prev link appears only when the window does not start at page 1. For example,
				// page 4 gives window 2 to 6, and Prev points to page 3.
				if (pagestart != 1)
					{
					_pager = "<td class=\"DMDVFooterLinkPage__MODULE_ID\">&nbsp;<a href=\"javascript:" + callBackData.ClientID + "_runCallBack('PAGE#" + (pageIndex - 1).ToString() + "#')\">" + Localization.GetString("PagerPagePrev", LocalResourceFile) + "</a>&nbsp;</td>" + _pager;
					}

				// A Next link appears only when the window stops before the last page.
				if (pageend != pages)
					{
					_pager = _pager + "<td class=\"DMDVFooterLinkPage__MODULE_ID\">&nbsp;<a href=\"javascript:" + callBackData.ClientID + "_runCallBack('PAGE#" + (pageIndex + 1).ToString() + "#')\">" + Localization.GetString("PagerPageNext", LocalResourceFile) + "</a>&nbsp;</td>";
					}




				// Wraps the links in a table headed by the localized "Page X of Y" caption.
				_pager = "<br/><br/>" + "<table class=\"DMDVFooter__MODULE_ID\"><tr><td class=\"DMDVFooterTitle__MODULE_ID\"> " + Localization.GetString("PagerPageCaption", LocalResourceFile) + " " + pageIndex.ToString() + " " + Localization.GetString("PagerPageCaptionOf", LocalResourceFile) + " " + pages.ToString() + "</td>" + _pager + "</tr></table>";

				_data += _pager;


				}
			// Placeholders are replaced after the pager is appended, so the pager classes get the
			// module suffix too. buildXmlData can return null, for example when there are no rows.
			if (!string.IsNullOrEmpty(_data))
				{
				_data = _data.Replace("__MODULE_ID", "_" + ModuleId);
				}
			litList.Text = _data;

			return NumberResultsFound;
			}


		/// <summary>
		/// The stored procedure returns two result sets: a single row with CurrentPage, TotalPages
		/// and TotalRows, then the article rows for the requested page.
		/// </summary>
		private DataTable buildDataSource(int pageSize, int pageIndex, ref int recordcount)
			{
			Parameters.PageIndex = pageIndex;
			var _portalSettings = (PortalSettings)HttpContext.Current.Items["PortalSettings"];

			bool isAdmin = false;

			UserInfo _user = UserController.GetUserByName(PortalId, Context.User.Identity.Name);

			if (_user != null)
				{
				RoleController _roleCtrl = new RoleController();
				_user.Roles = _roleCtrl.GetRolesByUser(_user.UserID, PortalId);
				// A user counts as admin when in the portal's administrator role or when a
				// superuser.
				isAdmin = _user.IsInRole(_portalSettings.AdministratorRoleName.ToString()) || Utils.UserIsSuperUser(_portalSettings.PortalId, Context.User.Identity.Name);
				}

			object published = DBNull.Value;

			// Admins pass DBNull for the published argument, and everyone else passes true.
			if (!isAdmin)
				{
				published = true;
				}

			// Role ids of the current user. Superusers pass "SU" instead.
			string roleIDs = Utils.ReturnUserRoleIds(_portalSettings.PortalId, UserId);
			if (_user != null && _user.IsSuperUser)
				{
				roleIDs = "SU";
				}

			DataProvider da = DataProvider.Instance();
			// The current thread culture name is passed as the last argument.
			SqlDataReader result = da.ContentsSelectAllXML(Parameters.Keywords, Parameters.SearchBody,
															 Parameters.ModuleID, Parameters.SearchID,
															 Parameters.PageSize, Parameters.PageIndex, Parameters.SortBy
															 , published, PortalId, roleIDs, System.Threading.Thread.CurrentThread.CurrentCulture.Name);


			if (result.Read())
				{
				CurrentPage = (int)result["CurrentPage"];
				TotalPages = (int)result["TotalPages"];
				TotalRows = (int)result["TotalRows"];
				}
			else
				{
				CurrentPage = 0;
				TotalPages = 0;
				TotalRows = 0;
				}
			recordcount = TotalRows;
			// Moves to the article rows. The reader is closed once they are copied into the table.
			result.NextResult();
			DataTable _dt = Globals.ConvertDataReaderToDataTable(result);

			result.Close();
			result.Dispose();
			return _dt;
			}



		/// <summary>
		/// Fills the main template's [DATA] slots in order with expanded articles. Example: with
		/// two slots and five rows, the main template is appended three times and filled by rows
		/// 0-1, 2-3 and 4, and the final Replace removes the third copy's unused slot. No rows, or
		/// a main template without [DATA], returns null.
		/// </summary>
		private String buildXmlData(DataTable dv)
			{
			if (mainTemplate == null || articleTemplate == null)
				{
				return "";
				}
			string _text = null;
			string templateText = null;
			// Tokens are parsed once from the article template and reused for every row.
			ArrayList fields = getFieldsFromTemplate(articleTemplate);
			mainTemplate = prepareTemplate(mainTemplate);
			String _dataTemplate = null;
			int NrDataInMainTemplate = getNrDataInMainTemplate(mainTemplate);
			int recordsCount = dv.Rows.Count;
			int i = 0;
			while (i < recordsCount && NrDataInMainTemplate > 0)
				{
				_dataTemplate += mainTemplate;
				for (int itemcount = 0; itemcount < NrDataInMainTemplate; itemcount++)
					{
					if (i >= recordsCount)
						{
						break;
						}
					templateText = prepareTemplate(articleTemplate);
					_text = ProcessTemplate(templateText, fields, dv.Rows[i]);
					// Earlier slots are already replaced, so the first remaining [DATA] is always
					// the next one in order.
					_dataTemplate = ReplaceFirst(_dataTemplate, "[DATA]", _text);
					i++;
					}
				}
			if (_dataTemplate == null)
				{
				return null;
				}
			_dataTemplate = _dataTemplate.Replace("[DATA]", string.Empty);
			//load text from User into template
			_dataTemplate = _dataTemplate.Replace("-enter$-", "<br/>");
			// The whole output is HTML-decoded, so entity-encoded markup in the templates or the
			// data becomes live HTML.
			return Server.HtmlDecode(_dataTemplate);
			}

		private void LoadTemplateFromDisk()
			{
			// When the CB_TEMPLATE key is missing, default.tpl is used. When it is present but
			// empty, nothing is loaded and both templates stay null.
			if (Settings["CB_TEMPLATE"] != null)
				{
				if (!string.IsNullOrEmpty(Settings["CB_TEMPLATE"].ToString()))
					{
					LoadMyTemplate(Settings["CB_TEMPLATE"].ToString());
					}
				}
			else
				{
				LoadMyTemplate("default.tpl");
				}
			}

		///<summary>
		///Only receives the name of file template, in this case without extension.
		///The class will be responsible for loading the template to build the scripts filters.
		///</summary>
		protected void LoadMyTemplate(string pTemplateName)
			{
			// The name is used as given, including any extension, under the control's templates
			// folder.
			if (pTemplateName == null)
				{
				return;
				}
			var templateFile = new XmlDocument();
			// With no resolver, external DTDs and entities in the template file are not fetched.
			templateFile.XmlResolver = null;
			try
				{
				templateFile.Load(Server.MapPath(ResolveUrl("templates\\" + pTemplateName)));
				}
			catch
				{
				// On a load failure, a localized error is shown and the templates keep their
				// previous values.
				string strMessage = Localization.GetString("ErrorOnLoadTemplate", LocalResourceFile);
				Skin.AddModuleMessage(this, strMessage, ModuleMessage.ModuleMessageType.RedError);
				return;
				}

			// Expects a root "template" element with "maintemplate" and "articleTemplate"
			// children, read with "" as the fallback.
			XmlNode xmlSkin = templateFile.SelectSingleNode("template");
			mainTemplate = XmlUtils.GetNodeValue(xmlSkin, "maintemplate", "");
			articleTemplate = XmlUtils.GetNodeValue(xmlSkin, "articleTemplate", "");
			}


		/// <summary>
		/// Builds an img tag for a flag column. An empty value selects the built-in icon, and
		/// otherwise the value is a file name under images. IsVideo always uses video.gif, Image
		/// and IconUrl use the value itself as src, and any other column gives "". A null value
		/// makes ToString throw, which is caught and treated as empty.
		/// </summary>
		private string ReturnImagePath(string pColumnName, object pValue)
			{
			string _returnVaue = string.Empty;
			string _data = string.Empty;
			try
				{
				_data = pValue.ToString();
				}
			catch
				{
				_data = string.Empty;
				}
			if (string.IsNullOrEmpty(_data))
				{
				switch (pColumnName)
					{
					case "IsFeatured":
						_returnVaue = "<img src=\"" + ControlPath + "/images/featured.gif\" alt=\"Featured\"></img>";
						break;

					case "IsNew":
						_returnVaue = "<img src=\"" + ControlPath + "images/new.gif\" alt=\"New article\"></img>";
						break;

					case "Published":
						_returnVaue = "<img src=\"" + ControlPath + "images/publish.gif\" alt=\"Published\"></img>";
						break;

					case "RequiredAuth":
						_returnVaue = "<img src=\"" + ControlPath + "images/subscriber.gif\" alt=\"Subscriber content\"></img>";
						break;

					case "Approved":
						_returnVaue = "<img src=\"" + ControlPath + "images/approve.gif\" alt=\"Approved\"></img>";
						break;
					case "IsVideo":
						_returnVaue = "<img src=\"" + ControlPath + "images/video.gif\" alt=\"Video\"></img>";
						break;
					case "Image":
						_returnVaue = "<img src=\"" + pValue + "\" alt=\"Thumbnail\"></img>";
						break;
					case "IconUrl":
						_returnVaue = "<img src=\"" + pValue + "\" alt=\"\"></img>";
						break;
					}
				}
			else
				{
				switch (pColumnName)
					{
					case "IsFeatured":
						_returnVaue = "<img src=\"" + ControlPath + "images/" + _data + "\" alt=\"Featured\"></img>";
						break;

					case "IsNew":
						_returnVaue = "<img src=\"" + ControlPath + "images/" + _data + "\" alt=\"New article\"></img>";
						break;

					case "Published":
						_returnVaue = "<img src=\"" + ControlPath + "images/" + _data + "\" alt=\"Published\"></img>";
						break;

					case "RequiredAuth":
						_returnVaue = "<img src=\"" + ControlPath + "images/" + _data + "\" alt=\"Subscriber content\"></img>";
						break;

					case "Approved":
						_returnVaue = "<img src=\"" + ControlPath + "images/" + _data + "\" alt=\"Approved\"></img>";
						break;
					case "IsVideo":
						_returnVaue = "<img src=\"" + ControlPath + "images/video.gif\" alt=\"Video\"></img>";
						break;
					case "Image":
						_returnVaue = "<img src=\"" + pValue + "\" alt=\"Thumbnail\"></img>";
						break;
					case "IconUrl":
						_returnVaue = "<img src=\"" + pValue + "\" alt=\"\"></img>";
						break;
					}
				}
			return _returnVaue;
			}


		/// <summary>
		/// Replaces each token found by getFieldsFromTemplate with markup built from the row.
		/// Tokens it does not recognize are removed. Title, ReadMore and Image link to this tab
		/// with ArticleID, unless a single-view tab other than -1 exists for the article.
		/// </summary>
		protected string ProcessTemplate(string templateText, ArrayList fields, DataRow pRow)
			{
			string columnName;
			string _text = templateText;
			for (int i = 0; i < fields.Count; i++)
				{
				columnName = null;
				// "[Title]" gives the column "Title". A two-word token such as "[Read More]" gives
				// "Read More", which falls to the default case and is removed.
				columnName = fields[i].ToString().Replace("[", "").Replace("]", "");
				switch (columnName)
					{
					case "Title":

						string _itemURL = string.Empty;

						_itemURL += Globals.NavigateURL(TabId,
													"", new[] { "ArticleID=" + pRow["ArticleID"], Consts.C_CB_MODULE_ID + "=" + ModuleId });

						int tabsingleview = Utils.GetSingleViewTab_ByPortalIdAndArticleId(PortalId, (int)pRow["ArticleID"]);

						if (tabsingleview != -1)
							{
							_itemURL = Globals.NavigateURL(tabsingleview);
							}

						// string.Replace fills every occurrence of the token at once, so a
						// repeated token finds nothing left to replace on later passes.
						_text = _text.Replace(fields[i].ToString(),
											"<a class=\"CBLVTitle__MODULE_ID\" href=\"" + _itemURL + "\">" + Server.HtmlDecode(pRow[columnName].ToString())
												+ "</a>");

						break;

					case "Description":
						_text = _text.Replace(fields[i].ToString(), "<label class=\"CBLVdescription__MODULE_ID\">" + Server.HtmlDecode(pRow[columnName].ToString())
							+ "</label>");
						break;

					case "CreatedDate":
						_text = _text.Replace(fields[i].ToString(), "<label class=\"CBLVCreatedDate__MODULE_ID\">" + pRow[columnName].ToString()
							+ "</label>");
						break;

					case "Categories":
					case "Visited":
					case "Rate":
					case "LastUpdated":
					case "AuthorDescription":
					case "EditorNote":
						_text = _text.Replace(fields[i].ToString(), pRow[columnName].ToString());
						break;

					case "ProductSKU":
						_text = _text.Replace(fields[i].ToString(), (!string.IsNullOrEmpty(pRow[columnName].ToString()))
							? pRow[columnName].ToString()
							: "");
						break;

					// Prices are formatted with "$" and two decimals, so 12.5 becomes "$12.50". A
					// DBNull value converts to an empty string and gives "".
					case "Price":
					case "SalePrice":
						_text = _text.Replace(fields[i].ToString(), (!string.IsNullOrEmpty(pRow[columnName].ToString()))
							? "$" + String.Format("{0:0.00}", pRow[columnName])
							: "");
						break;

					// The stored icon path goes through getVirtualPath and is linked to this tab
					// with ArticleID; no single-view tab is checked here.
					case "IconUrl":
						string _url = string.Empty;
						if (!string.IsNullOrEmpty(pRow[columnName].ToString()))
							{
							_url = string.Empty;
							_url += Globals.NavigateURL(TabId,
								"", new[] { "ArticleID=" + pRow["ArticleID"].ToString(), Consts.C_CB_MODULE_ID + "=" + ModuleId.ToString() });
							_text = _text.Replace(fields[i].ToString(),
											"<a class=\"CBLVItem__MODULE_ID\" href=\"" + _url + "\"><img style=\"border: none;\" src=\"" + getVirtualPath(pRow[columnName].ToString()) + "\" alt=\"\"></img></a>");

							}
						else
							{
							_text = _text.Replace(fields[i].ToString(), "");
							}
						break;

					case "IsFeatured":
						// Each flag column follows one rule: true inserts the image chosen by its
						// setting through ReturnImagePath, and false removes the token.
						_text = Convert.ToBoolean(pRow[columnName]) ? _text.Replace(fields[i].ToString(), ReturnImagePath(columnName, Settings["TOP_LIST_FEATUREIMAGE"])) : _text.Replace(fields[i].ToString(), "");
						break;

					case "IsNew":
						_text = Convert.ToBoolean(pRow[columnName]) ? _text.Replace(fields[i].ToString(), ReturnImagePath(columnName, Settings["TOP_LIST_NEWIMAGE"])) : _text.Replace(fields[i].ToString(), "");
						break;

					case "Published":
						_text = Convert.ToBoolean(pRow[columnName]) ? _text.Replace(fields[i].ToString(), ReturnImagePath(columnName, Settings["TOP_LIST_PUBLISHIMAGE"])) : _text.Replace(fields[i].ToString(), "");
						break;

					case "RequiredAuth":
						_text = Convert.ToBoolean(pRow[columnName]) ? _text.Replace(fields[i].ToString(), ReturnImagePath(columnName, Settings["TOP_LIST_REQUIREDAUTHIMAGE"])) : _text.Replace(fields[i].ToString(), "");
						break;

					case "Approved":
						_text = Convert.ToBoolean(pRow[columnName]) ? _text.Replace(fields[i].ToString(), ReturnImagePath(columnName, Settings["TOP_LIST_APPROVEIMAGE"])) : _text.Replace(fields[i].ToString(), "");
						break;

					case "ReadMore":
						string _viewItemURL = string.Empty;

						_viewItemURL += Globals.NavigateURL(TabId,
													"", new[] { "ArticleID=" + pRow["ArticleID"], Consts.C_CB_MODULE_ID + "=" + ModuleId });

						int _tabFrom = Utils.GetSingleViewTab_ByPortalIdAndArticleId(PortalId, (int)pRow["ArticleID"]);

						if (_tabFrom != -1)
							{
							_viewItemURL = Globals.NavigateURL(_tabFrom);
							}

						// Defaults to first-grey.gif. An empty TOP_LIST_READMOREIMAGE setting
						// drops the image and leaves only the localized text.
						string imgFile = "first-grey.gif";
						if (Settings["TOP_LIST_READMOREIMAGE"] != null)
							{
							imgFile = Settings["TOP_LIST_READMOREIMAGE"].ToString();
							}

						_text = _text.Replace(fields[i].ToString(),
												"<a class=\"CBLVItem__MODULE_ID\" href=\"" + _viewItemURL + "\">" + ((string.IsNullOrEmpty(imgFile)) ? "" : "<img style=\"border: none;\" src=\"" + ControlPath + "images/" + imgFile + "\" alt=\"\"></img>") + Localization.GetString("ReadMore", LocalResourceFile) + "</a>");

						break;

					case "IsVideo":
						// The setting passed here has no effect, because ReturnImagePath always
						// returns video.gif for IsVideo.
						_text = Convert.ToBoolean(pRow[columnName]) ? _text.Replace(fields[i].ToString(), ReturnImagePath(columnName, Settings["TOP_LIST_PUBLISHIMAGE"])) : _text.Replace(fields[i].ToString(), "");
						break;

					case "Image":
						if ((pRow[columnName] != null) && (!string.IsNullOrEmpty(pRow[columnName].ToString())))
							{
							string _url2 = "";
							_url2 += Globals.NavigateURL(TabId,
								"", new[] { "ArticleID=" + pRow["ArticleID"], Consts.C_CB_MODULE_ID + "=" + ModuleId });


							int _tabFrom2 = Utils.GetSingleViewTab_ByPortalIdAndArticleId(PortalId, (int)pRow["ArticleID"]);

							if (_tabFrom2 != -1)
								{
								_url2 = Globals.NavigateURL(_tabFrom2);
								}


							// A value such as "FileID=123", matched in any case, is resolved
							// through FileManager to the portal home directory plus folder and
							// file name. If the file is not found, the token is removed.
							if (pRow[columnName].ToString().ToLower().StartsWith("fileid="))
								{

								string[] values = (pRow[columnName].ToString().ToLower().Split('='));
								IFileInfo _fileInfo = FileManager.Instance.GetFile(Convert.ToInt32(values[1]));

								if (_fileInfo != null)
									{
									_text = _text.Replace(fields[i].ToString(),
												"<a class=\"CBLVItem__MODULE_ID\" href=\"" + _url2 + "\">"
													+ ReturnImagePath(columnName, PortalSettings.HomeDirectory + _fileInfo.Folder + _fileInfo.FileName)
													+ "</a>");
									}
								else
									{
									_text = _text.Replace(fields[i].ToString(), "");
									}

								}
							else
								{
								// Any other value is treated as a path and turned into an absolute
								// URL by getVirtualPath.
								_text = _text.Replace(fields[i].ToString(),
												"<a class=\"CBLVItem__MODULE_ID\" href=\"" + _url2 + "\"><img style=\"border: none;\" src=\"" + getVirtualPath(pRow[columnName].ToString()) + "\" alt=\"\" /></a>");
								}
							}
						else
							{
							_text = _text.Replace(fields[i].ToString(), "");
							}
						break;

					case "AddToCart":
						bool isstoreitem;
						// A DBNull IsStoreItem counts as not a store item, so the token is
						// removed.
						if (pRow["IsStoreItem"] != DBNull.Value)
							{
							isstoreitem = Convert.ToBoolean(pRow["IsStoreItem"]);
							}
						else
							{
							isstoreitem = false;
							}

						if (!isstoreitem)
							{
							_text = _text.Replace(fields[i].ToString(), "");
							break;
							}
						// The link posts back with target CB_AddToCart and the ArticleID as
						// argument, which the first block of Page_Load handles.
						var _addToCartHref = "javascript:" + "__doPostBack('CB_AddToCart','" + pRow["ArticleID"] + "')";
						_text = _text.Replace(fields[i].ToString(),
											"<a class=\"CBLVItem__MODULE_ID\" href=\"" + _addToCartHref + "\">Add To Cart</a>");
						break;

					default:
						_text = _text.Replace(fields[i].ToString(), "");
						break;
					}
				}
			// Sets the module suffix for this article's markup. buildSearchRequest repeats the
			// replacement over the whole output.
			_text = _text.Replace("__MODULE_ID", "_" + ModuleId.ToString());
			return _text;
			}

		protected string prepareTemplate(string template)
			{
			// Returns the template unchanged. Callers pass every template through it before use.
			return template;
			}

		protected ArrayList getFieldsFromTemplate(string templateText)
			{
			var fields = new ArrayList();
			if (!string.IsNullOrEmpty(templateText))
				{
				// Matches a bracketed word, optionally followed by spaces and a second word, such
				// as "[Title]" or "[Read More]". Duplicates are kept in order of appearance.
				Regex regex = new Regex(@"\[\w+\s*\w*\]");
				Match match = regex.Match(templateText);
				while (match.Success)
					{
					fields.Add(match.Value);
					match = match.NextMatch();
					}
				}
			return fields;
			}

		private int getNrDataInMainTemplate(string mainTemplate)
			{
			int count = 0;
			if (!string.IsNullOrEmpty(mainTemplate))
				{
				// Counts [DATA] slots. A null or empty template gives 0.
				Regex regex = new Regex(@"\[DATA\]");
				Match match = regex.Match(mainTemplate);
				while (match.Success)
					{
					count++;
					match = match.NextMatch();
					}
				}
			return count;
			}

		private string ReplaceFirst(string text, string oldValue, string newValue)
			{
			var stringBuilder = new StringBuilder();
			stringBuilder.Append(text);
			int position = text.IndexOf(oldValue);
			// The replacement is limited to the range that ends at the first match. Example:
			// "a[DATA]b[DATA]" has the first match at 1, so the range 0 to 7 covers only that
			// slot.
			return stringBuilder.Replace(oldValue, newValue, 0, position + oldValue.Length).ToString();
			}



		/// <summary>
		/// The command is the ArticleID from the postback argument. Session keeps the user,
		/// customer and order ids across requests, and it adds one unit at the product's sale price
		/// with no discount or group.
		/// </summary>
		private void addToCart_Click(string command)
			{

			int customerId = -1;

			int orderId = -1;

			decimal _price = 0;

			//When User login and old cart still in session if the cart is from another user create new cart
			if (UserController.GetCurrentUserInfo().UserID != Convert.ToInt32(Session[StoreConsts._c_StoreUserId]))
				{
				if (Session[StoreConsts._c_StoreCustomerId] != null)
					Session.Remove(StoreConsts._c_StoreCustomerId);
				if (Session[StoreConsts._c_StoreOrderId] != null)
					Session.Remove(StoreConsts._c_StoreOrderId);
				//Use the session for the UserID in order to track not login user
				Session[StoreConsts._c_StoreUserId] = UserController.GetCurrentUserInfo().UserID;
				}


			//Create the NEW customer
			if (Session[StoreConsts._c_StoreCustomerId] == null)
				{
				// A customer id is created only when Session holds none, and it is then reused on
				// later adds.
				customerId = StoreUtils.ReturnNextCustomerId();
				Session[StoreConsts._c_StoreCustomerId] = customerId;
				}
			else if (Session[StoreConsts._c_StoreCustomerId] != null)
				{
				customerId = Convert.ToInt32(Session[StoreConsts._c_StoreCustomerId]);
				}

			using (CBClassesDataContext q = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
				{
				_price = 0;
				if (!string.IsNullOrEmpty(command))
					{
					// The price comes from the product whose PostId equals the ArticleID. If there
					// is no such product, it returns after the customer id is stored but before
					// any order is created.
					ZalneLix_CB_Product _pro = q.ZalneLix_CB_Products.Where(s => s.PostId == Convert.ToInt32(command)).SingleOrDefault();
					if (_pro == null)
						{
						return;
						}
					_price = _pro.SalePrice;

					}
				}

			//Create the NEW customer cart order
			if (Session[StoreConsts._c_StoreOrderId] == null)
				{
				// An order is created only when Session holds none, so later adds go to the same
				// order.
				orderId = StoreUtils.AddNewOrder(customerId, Request.UserHostAddress, UserInfo.Username, false);
				Session[StoreConsts._c_StoreOrderId] = orderId;
				}
			else if (Session[StoreConsts._c_StoreOrderId] != null)
				{
				orderId = Convert.ToInt32(Session[StoreConsts._c_StoreOrderId]);
				}







			if (!string.IsNullOrEmpty(command))
				{







				StoreUtils.AddProductToCart
					(
                        Convert.ToInt32(command), //ArticleId
						(decimal)1, //quant
						_price, //Price
						customerId,  //CustomerID
						orderId, //OrderID
						Null.NullInteger, //DiscountID
						Null.NullInteger //GroupID
					);

				}
			}

		private string getVirtualPath(string physicalPath)
			{
			if (string.IsNullOrEmpty(physicalPath))
				{
				return "";
				}
			string rootpath = Server.MapPath("~/");

			physicalPath =
				physicalPath.Replace(rootpath, "");
			physicalPath =
				physicalPath.Replace("\\", "/");
			return "http://" + PortalSettings.PortalAlias.HTTPAlias + "/" + physicalPath;
			}

		#endregion

		#region Nested type: SearchParameters

		/// <summary>
		/// Mutable struct held in the Parameters field. Assignments such as Parameters.PageSize
		/// change the field in place, and its fields are passed, in order, as the first seven
		/// arguments of ContentsSelectAllXML.
		/// </summary>
		public struct SearchParameters
			{
			public string Keywords;

			public bool SearchBody;

			public int ModuleID;

			public object SearchID;

			public int PageSize;

			public int PageIndex;

			public string SortBy;

			/// <summary>
			/// </summary>
			/// <param name="keywords"></param>
			/// <param name="searchBody"></param>
			/// <param name="moduleID"></param>
			/// <param name="searchID"></param>
			/// <param name="pageSize"></param>
			/// <param name="pageIndex"></param>
			/// <param name="sortBy"></param>
			public SearchParameters(string keywords, bool searchBody, int moduleID, object searchID,
									int pageSize, int pageIndex, string sortBy)
				{
				Keywords = keywords;
				SearchBody = searchBody;
				ModuleID = moduleID;
				SearchID = searchID;
				PageSize = pageSize;
				PageIndex = pageIndex;
				SortBy = sortBy;
				}
			}

		#endregion
		}
	}
