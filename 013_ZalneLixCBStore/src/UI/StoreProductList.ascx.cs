/*
 * Lists store products for one category in a paged DataList grid and supplies the link, image,
 * text and currency helpers the item markup can call. OnInit wires page_Load, which reads the
 * category from the query string and, on the first request only, sets the column count and calls
 * bindData. Later pages are bound when Paging_Click sets the zero-based PageIndex and calls
 * bindData again. bindData loads every product of the chosen category, copies just the current
 * page's rows into a new table and gives the paging control the total count. The module also
 * offers two admin menu actions and a button that passes stored product order rows to the
 * licensing helper.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DotNetNuke.Common;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Modules.Actions;
using DotNetNuke.Entities.Users;
using DotNetNuke.Security;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Services.Localization;
using DotNetNuke.Services.Search;
using DotNetNuke.UI.Skins.Controls;
using DotNetNuke.UI.Skins;
using System.Xml.Serialization;
using ZalneLix.ContentBuilder;
using ZalneLix.CB.Store.UI.UserControls;
using ZalneLix.ContentBuilder.Utilities;
using ZalneLix.CB.Store.Utilities;


namespace ZalneLix.CB.Store.UI
{
    public class StoreProductList : PortalModuleBase, IActionable, IPortable, ISearchable
    {
        #region Declaration
        /// <summary>
        /// Zero-based page number read by bindData; Paging_Click converts the pager's one-based
        /// page into it, and it is 0 on a fresh instance.
        /// </summary>
        public int PageIndex;
        /// <summary>
        /// Category requested through the query string, or -1 when none was given; bindData treats
        /// -1 as no requested category.
        /// </summary>
        private int _categoryId = -1;

        #endregion

        #region Events

        protected System.Web.UI.WebControls.DataList _dlstProducts;
        protected ZalneLix.CB.Store.UI.UserControls.PagingControl _ctlPaging;
        protected System.Web.UI.WebControls.Label lblDisplay;
        protected Button _btnTestLM;

        private void page_Load(System.Object sender, System.EventArgs e)
        {
            try
            {
                // The category is read on every request, postbacks included, so a later
                // Paging_Click rebinds the same category; a non-numeric value makes
                // Convert.ToInt32 throw, and the catch shows a module load error.
                if (Request[StoreConsts._c_Store_CategoryId] != null)
                    _categoryId = Convert.ToInt32(Request[StoreConsts._c_Store_CategoryId]);

                // The paging control gets the module configuration on every request, before
                // bindData sets its page values.
                _ctlPaging.ModuleConfiguration = ModuleConfiguration;

                if (!Page.IsPostBack)
                {

                    // Three columns unless the module setting overrides it; the setting is
                    // converted as is, so it must be numeric.
                    int columnNumber = 3;
                    if (Settings[StoreConsts._c_Store_NumberOfColumns] != null)
                        columnNumber = Convert.ToInt32(Settings[StoreConsts._c_Store_NumberOfColumns]);

                    _dlstProducts.RepeatColumns = columnNumber;
                    PagingControl pagingControl = new PagingControl();
                    lblDisplay.Controls.Add(pagingControl);

                    // Binding happens here only on the first request; on postbacks only
                    // Paging_Click rebinds.
                    bindData();
                }
            }
            catch (Exception exc) //Module failed to load
            {
                Exceptions.ProcessModuleLoadException(this, exc);
            }
        }
 

        #region Optional Interfaces
        /// <summary>
        /// Both menu actions need admin access: one opens the product edit control, the other the
        /// content builder's module options control.
        /// </summary>
        public DotNetNuke.Entities.Modules.Actions.ModuleActionCollection ModuleActions
        {
            get
            {
                DotNetNuke.Entities.Modules.Actions.ModuleActionCollection Actions = new DotNetNuke.Entities.Modules.Actions.ModuleActionCollection();
                Actions.Add(GetNextActionID(), Localization.GetString("ProductAdd.Action", LocalResourceFile), "", "", "", EditUrl(StoreConsts._c_StoreProductEdit), false, SecurityAccessLevel.Admin, true, false);

                Actions.Add(GetNextActionID(), Localization.GetString("ModuleOptions.Action", LocalResourceFile), "", "", "", EditUrl(ContentBuilder.Consts._c_Posts_ModuleOptions), false, SecurityAccessLevel.Admin, true, false);
                return Actions;
            }
        }

        public string ExportModule(int moduleID)
        {
            return null;
        }

        public void ImportModule(int moduleID, string content, string version, int userId)
        {

        }

        public SearchItemInfoCollection GetSearchItems(ModuleInfo modInfo)
        {
            return null;
        }
        #endregion

        #endregion

        #region Private methods

        private void initializeComponent()
        {
            this.Load += new System.EventHandler(this.page_Load);
            _btnTestLM.Click += new EventHandler(_btnTestLM_Click);
        }

        /// <summary>
        /// Reads the rows of the product order fetched with argument 1 and, for each row, sends its
        /// ApplicationID, Quantity and DomainsNo, the license key setting, the current time and the
        /// current user to the licensing helper. Any failure, including a missing column, is logged
        /// and shown as a red module message, and rows handled before the failure stay handled.
        /// </summary>
        void _btnTestLM_Click(object sender, EventArgs e)
        {
            try
            {
                IDataReader dreader = DataProvider.Instance().ZalneLix_CB_LM_GetProductsByOrder(1);
                DataTable dtbl = DotNetNuke.Common.Globals.ConvertDataReaderToDataTable(dreader);
                foreach (DataRow dr in dtbl.Rows)
                {
                    LicenseFusionTools.ProcessProductOrder(Convert.ToInt32(dr["ApplicationID"]),
                        CBSettings.GetSettingValue(StoreConsts._c_CBLicenseFusionLicenseKey),
                        Convert.ToInt32(dr["Quantity"]), DateTime.Now, null, String.Empty, UserId, false, Convert.ToInt16(dr["DomainsNo"]));
                }
            }
            catch (Exception exc)
            {
                Exceptions.LogException(exc);
                Skin.AddModuleMessage(this, exc.Message, DotNetNuke.UI.Skins.Controls.ModuleMessage.ModuleMessageType.RedError);
            }
        }


        /// <summary>
        /// base.OnInit runs before the handlers are wired, and initializeComponent is the only
        /// place that attaches page_Load, so without that call nothing would be bound.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            base.OnInit(e);
            //NOTE: The deisgner that you use to edit this user control will
            //NOT support custom initialization code such as this section.  It will not
            //typically contain any designer code for this control.  Do not remove this section!
            //Failure to include this section will result in the designer
            //being unable to load this control.
            initializeComponent();
            addStyleAndLink();
        }
        private void addStyleAndLink()
        {
        }
        /// <summary>
        /// Builds the category filter, loads all matching products, slices out one page and binds
        /// it together with the paging control.
        /// </summary>
        private void bindData()
        {
            // The currency symbol is cached per session on the first bind; a stored value of USD
            // in any letter case becomes $, and other codes stay as read.
            if (Session[StoreConsts._c_StoreSettCurrency] == null)
            {
                Session[StoreConsts._c_StoreSettCurrency] = CBSettings.GetSettingValue(StoreConsts._c_StoreSettCurrency);

                if (Session[StoreConsts._c_StoreSettCurrency].ToString().ToUpper() == "USD")
                    Session[StoreConsts._c_StoreSettCurrency] = "$";
            }

            string categoryIdParameter = "";
            if (Settings[StoreConsts._c_Store_DefaultCategory] != null)
            {
                categoryIdParameter = Settings[StoreConsts._c_Store_DefaultCategory].ToString();
            }

            // Without the DefaultCategoryOnly setting the requested category always wins, giving
            // "-1," when the query has no category or "5," for category 5. With the setting false,
            // only a real requested category replaces the default. With it true, the default
            // category string stays.
            if (Settings[StoreConsts._c_Store_DefaultCategoryOnly] == null)
                categoryIdParameter = _categoryId + ",";

            if (_categoryId != -1 && Settings[StoreConsts._c_Store_DefaultCategoryOnly] != null)
                if (!Convert.ToBoolean(Settings[StoreConsts._c_Store_DefaultCategoryOnly]))
                    categoryIdParameter = _categoryId + ",";

            // The whole category result is read into a DataTable, so totalRow counts every match,
            // not just this page.
            IDataReader dreader = DataProvider.Instance().ZalneLix_CB_Products_GetByCategory(categoryIdParameter);
            DataTable dtblTemp = DotNetNuke.Common.Globals.ConvertDataReaderToDataTable(dreader);
            DataSet dset = new DataSet();
            int totalRow = dtblTemp.Rows.Count;

            #region Paging Control

            int pageSize = 9;
            if (Settings[StoreConsts._c_Store_PageSize] != null)
                pageSize = Convert.ToInt32(Settings[StoreConsts._c_Store_PageSize]);

            int startRec = 0;
            int finishRec = 0;

            // With PageIndex 2 and pageSize 9 the slice is rows 18 to 26; if only 20 rows exist,
            // the loop's second bound stops after rows 18 and 19.
            startRec = PageIndex * pageSize;
            finishRec = startRec + pageSize;

            //Copy data page by page
            for (int i = startRec; i < finishRec && i < dtblTemp.Rows.Count; i++)
            {
                //Define the table structure at first time
                if (i == startRec)
                {
                    dset.Tables.Add();
                    for (int j = 0; j < dtblTemp.Columns.Count; j++)
                        dset.Tables[0].Columns.Add(dtblTemp.Columns[j].ColumnName);
                }

                //Copy the record if it is in the page range
                DataRow drNew = dset.Tables[0].NewRow();
                for (int j = 0; j < dtblTemp.Columns.Count; j++)
                    drNew[dtblTemp.Columns[j].ColumnName] = dtblTemp.Rows[i][j].ToString();

                dset.Tables[0].Rows.Add(drNew);
            }

            // This is guarded by the table count, since a PageIndex past the last page with
            // totalRow above 0 finds no table.
            if (dset.Tables.Count > 0)
                dset.Tables[0].AcceptChanges();

            // The pager gets the full count and a one-based current page (PageIndex 2 shows as
            // page 3) and works out TotalPages in DataLoad, which must run before TotalPages is
            // read.
            _ctlPaging.PageSize = pageSize;
            _ctlPaging.TotalRecord = totalRow;
            _ctlPaging.CurrentPage = PageIndex + 1;
            _ctlPaging.DataLoad();
            int totalPage = _ctlPaging.TotalPages;
            _ctlPaging.Visible = true;
            // A single page or none hides the pager.
            if (totalPage <= 1)
                _ctlPaging.Visible = false;
            #endregion

            // When the slice is empty no table exists, so the DataList keeps whatever it had bound
            // before.
            if (dset.Tables.Count > 0)
            {
                _dlstProducts.DataSource = dset.Tables[0].DefaultView;
                _dlstProducts.DataBind();
            }

        }

        public void Paging_Click(object sender, System.Web.UI.WebControls.CommandEventArgs e)
        {
            string pageNumber = e.CommandArgument.ToString();


            // CommandArgument carries a one-based page number, so page 1 maps to PageIndex 0; a
            // non-numeric argument throws here.
            PageIndex = Convert.ToInt32(pageNumber) - 1;
            bindData();
        }
        protected string ReturnEditUrl(object postId)
        {
            //we try to find the Article Browser module. If it is on the page this url will be changed:
            DotNetNuke.Entities.Modules.ModuleController moduleController = new DotNetNuke.Entities.Modules.ModuleController();
            DotNetNuke.Entities.Modules.ModuleInfo articleBrowserModule = moduleController.GetModuleByDefinition(PortalId, "ZalneLix.CB.ArticleBrowser");

            int AbmoduleId = -1;
            // Friendly URLs take the query pair as two array items ("mid", id) and standard ones
            // as a single "mid=id" item.
            string editUrl = DotNetNuke.Entities.Host.Host.UseFriendlyUrls ? DotNetNuke.Common.Globals.NavigateURL(ContentBuilder.Consts.CB_ART_CONTENT_EDIT, new string[] { "mid", ModuleId.ToString() }) : DotNetNuke.Common.Globals.NavigateURL(ContentBuilder.Consts.CB_ART_CONTENT_EDIT, new string[] { "mid=" + ModuleId });

            // Only an Article Browser module other than this one sends the link to that module's
            // tab and id, and only that form carries the ArticleID.
            if (articleBrowserModule != null)
                if (articleBrowserModule.ModuleID != ModuleId)
                {
                    AbmoduleId = articleBrowserModule.ModuleID;
                    editUrl = DotNetNuke.Entities.Host.Host.UseFriendlyUrls ? DotNetNuke.Common.Globals.NavigateURL(articleBrowserModule.TabID, ContentBuilder.Consts.CB_ART_CONTENT_EDIT, new string[] { "mid", AbmoduleId != -1 ? AbmoduleId.ToString() : ModuleId.ToString(), "ArticleID", postId.ToString() }) : DotNetNuke.Common.Globals.NavigateURL(articleBrowserModule.TabID, ContentBuilder.Consts.CB_ART_CONTENT_EDIT, new string[] { "mid=" + (AbmoduleId != -1 ? AbmoduleId.ToString() : ModuleId.ToString()), "ArticleID=" + postId });
                }


            return editUrl;
        }

        /// <summary>
        /// Returns an empty string when the portal has no Full View module; otherwise a link on
        /// that module's tab carrying the ArticleID and this module's id under the content
        /// builder's module-id key.
        /// </summary>
        protected string ReturnViewUrl(object postId)
        {

            //we try to find the Full View module:
            DotNetNuke.Entities.Modules.ModuleController moduleController = new DotNetNuke.Entities.Modules.ModuleController();
            DotNetNuke.Entities.Modules.ModuleInfo fullViewModule = moduleController.GetModuleByDefinition(PortalId, "ZalneLix.CB.FullView");

            string url = "";

            if (fullViewModule != null)
            {

                url += DotNetNuke.Common.Globals.NavigateURL(fullViewModule.TabID, "", new string[] { "ArticleID=" + postId, Consts.C_CB_MODULE_ID + "=" + ModuleId });

            }

            return url;

        }

        /// <summary>
        /// Null or empty image values fall back to the module's no-image picture; any other value
        /// goes through getVirtualPath.
        /// </summary>
        protected string ReturnValidImagePath(object imagePath)
        {
            if (imagePath == null)
                return getVirtualPath("/DesktopModules/ZalneLix.CB.Store/UI/images/noimage.jpg");
            if (string.IsNullOrEmpty(imagePath.ToString()))
                return getVirtualPath("/DesktopModules/ZalneLix.CB.Store/UI/images/noimage.jpg");

            return getVirtualPath(imagePath.ToString());
        }

        private string getVirtualPath(string physicalPath)
        {
            if (string.IsNullOrEmpty(physicalPath))
                return "";
            string rootPath = Server.MapPath("~/");
            physicalPath = physicalPath.Replace(rootPath, "");
            physicalPath = physicalPath.Replace("\\", "/");
            return "http://" + PortalSettings.PortalAlias.HTTPAlias + "/" + physicalPath;
        }
        protected string RemoveHTML(string inHTML)
        {
            // Entities are decoded before tags are stripped, so &lt;b&gt;Hi&lt;/b&gt; becomes
            // <b>Hi</b> and then Hi; the lazy pattern removes each tag up to its first > even
            // across line breaks.
            return System.Text.RegularExpressions.Regex.Replace(Server.HtmlDecode(inHTML), "<(.|\n)*?>", String.Empty);
        }

        protected string ReturnCurrency()
        {
            return StoreUtils.ReturnCurrency();
        }

        #endregion
    }
}
