/*
 * Shows authors and their articles in a searchable, paged grid inside a DotNetNuke module. Event
 * wiring and client templates are set up on every request. Grid columns, size settings and the
 * three search-row dropdowns are built only on the first request. Each grid callback for data,
 * sorting, paging or filtering runs the search again. The search reads the filter expression
 * stored in session, splits it into up to three field/mode/value triples and sends them to the
 * data provider together with the main operator from module settings.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data;
using DotNetNuke;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Modules.Actions;
using DotNetNuke.Services.Localization;
using ZalneLix.CB.ComponentArt.Web.UI;
using System.Data.SqlClient;

namespace ZalneLix.ContentBuilder
{
    public class CB_AuthorsBrowser : PortalModuleBase, IActionable
    {
        #region Members
        /// <summary>
        /// Session key that holds the grid's latest filter expression. It is removed on a fresh
        /// first load that is not a callback, so an old filter does not carry over into a new
        /// visit.
        /// </summary>
        private const string CB_SESSION_FILTERS = "ZalneLix_CB_AB_Filter";
        string _oper = "AND";
        /// <summary>
        /// Module setting key for the operator that joins the search conditions. getOperator falls
        /// back to "OR" when the setting is absent.
        /// </summary>
        private const string CB_SETTINGS_MAIN_OPERATOR = "searchoperator";
        #endregion
        #region IActionable Members

        public ModuleActionCollection ModuleActions
        {
            get
            {
                //create a new action to add an item, this will be added to the controls
                //dropdown menu
                ModuleActionCollection actions = new ModuleActionCollection();
                // Adds one menu entry, shown at Edit access level, that links to the ModuleOptions
                // edit control with its localized caption.
                actions.Add(GetNextActionID(), Localization.GetString("SettingsAction.Text", this.LocalResourceFile), "Edit", "", "", this.EditUrl("ModuleOptions"), false, DotNetNuke.Security.SecurityAccessLevel.Edit, true, false);
                return actions;
            }
        }

        #endregion
        #region Event Handling
        /// <summary>
        /// Called from Page_Load before the IsPostBack check, so the grid handlers are attached
        /// again on every request, callbacks included.
        /// </summary>
        private void initEvents()
        {
            grdAuthors.NeedDataSource += new Grid.NeedDataSourceEventHandler(grdAuthors_NeedDataSource);
            grdAuthors.NeedRebind += new Grid.NeedRebindEventHandler(grdAuthors_NeedRebind);
            grdAuthors.SortCommand += new Grid.SortCommandEventHandler(grdAuthors_SortCommand);
            grdAuthors.PageIndexChanged += new Grid.PageIndexChangedEventHandler(grdAuthors_PageIndexChanged);
            grdAuthors.FilterCommand += new Grid.FilterCommandEventHandler(grdAuthors_FilterCommand);
        }
        #endregion

        #region Page Event Handling


        // Event handler on page load
        private void Page_Load(object sender, System.EventArgs e)
        {
            initEvents();
            addClientTemplate();
            LoadFromResource();

            // Setup below runs only on the first GET. Later postbacks and callbacks rely on grid
            // state and on the NeedDataSource handler.
            if (!(IsPostBack))
            {
                //Remove Filter Session Variable
                if (!grdAuthors.IsCallback)
                    Session.Remove(CB_SESSION_FILTERS);

                setupGrid();
                LoadSettings();
                buildOperatorData(ddOperator1);
                buildOperatorData(ddOperator2);
                buildOperatorData(ddOperator3);

                buildSearchData(ddSearch1, 1);
                buildSearchData(ddSearch2, 2);
                buildSearchData(ddSearch3, 3);
                setUI();

                // On a plain first load the session filter was just removed, so this initial
                // search runs with all three condition slots left null.
                grdAuthors.DataSource = buildSearchRequest();
                grdAuthors.DataBind();

            }
        }
        #endregion

        #region Page Code Section

        protected Grid grdAuthors;
        protected DropDownList ddSearch1;
        protected DropDownList ddOperator1;
        protected TextBox txtSearch1;
        protected DropDownList ddSearch2;
        protected DropDownList ddOperator2;
        protected TextBox txtSearch2;
        protected DropDownList ddSearch3;
        protected DropDownList ddOperator3;
        protected TextBox txtSearch3;
        protected string _search;
        protected HtmlTableRow tr1;
        protected HtmlTableRow tr2;
        protected HtmlTableRow tr3;
        protected HtmlTableCell tdSearch;

        /// <summary>
        /// Returns false only when the setting exists and its text equals "False". A missing
        /// setting or any other value counts as visible.
        /// </summary>
        private bool isFieldVisible(string name)
        {
            if (Settings[name] != null)
                if (Settings[name].ToString() == (false.ToString()))
                    return false;
            return true;
        }

        /// <summary>
        /// Hides each search row whose dropdown ended up empty. It also offsets the default
        /// selections so the rows start on different fields. With four allowed fields, row 1 stays
        /// on index 0, row 2 moves to index 1 and row 3 to index 2. With only two fields, row 3
        /// stays on index 0.
        /// </summary>
        private void setUI()
        {
            if (ddSearch1.Items.Count < 1)
            {
                tr1.Visible = false;
            }
            if (ddSearch2.Items.Count < 1)
            {
                tr2.Visible = false;
            }
            if (ddSearch3.Items.Count < 1)
            {
                tr3.Visible = false;
            }

            if (ddSearch2.Items.Count > 1)
            {
                ddSearch2.SelectedIndex = 1;
            }

            if (ddSearch3.Items.Count > 2)
            {
                ddSearch3.SelectedIndex = 2;
            }
            // The search cell stays visible while at least one row is visible.
            tdSearch.Visible = tr1.Visible | tr2.Visible | tr3.Visible;

        }

        #endregion

        #region Grid Event Handling

        /// <summary>
        /// Every data request from the grid re-runs the search, so the current session filter
        /// always applies.
        /// </summary>
        private void grdAuthors_NeedDataSource(object sender, System.EventArgs e)
        {
            grdAuthors.DataSource = buildSearchRequest();
        }

        private void grdAuthors_NeedRebind(object sender, System.EventArgs e)
        {
            grdAuthors.DataBind();
        }

        /// <summary>
        /// Only records the sort expression; the rows themselves come from NeedDataSource.
        /// </summary>
        private void grdAuthors_SortCommand(object sender, GridSortCommandEventArgs e)
        {
            grdAuthors.Sort = e.SortExpression;
        }

        /// <summary>
        /// Only records the new page index; the data is supplied through NeedDataSource.
        /// </summary>
        private void grdAuthors_PageIndexChanged(object sender, GridPageIndexChangedEventArgs e)
        {
            grdAuthors.CurrentPageIndex = e.NewIndex;
        }

        /// <summary>
        /// Saves the raw filter expression so later buildSearchRequest calls parse it. The DataSet
        /// built on the next line is not assigned to the grid.
        /// </summary>
        private void grdAuthors_FilterCommand(object sender, GridFilterCommandEventArgs e)
        {
            Session[CB_SESSION_FILTERS] = e.FilterExpression;
            buildSearchRequest();
        }

        #endregion
        #region Web Form Designer generated code


        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        #region Code Section
        protected override void OnInit(System.EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
            // Set after base.OnInit so the grid has its application key before any loading or
            // callback handling.
            grdAuthors.AppKey = Consts.C_APP_KEY;
        }

        /// <summary>
        /// Passes the ten arguments to AuthorsSearch unchanged, so slots that the filter did not
        /// fill arrive as null. The reader is then converted into a DataSet for the grid.
        /// </summary>
        private System.Data.DataSet buildDataSource(string search1Name, string search1Val, string search1Operator, string search2Name, string search2Val, string search2Operator, string search3Name, string search3Val, string search3Operator, string mainOperator)
        {
            DataProvider dataProvider;
            dataProvider = DataProvider.Instance();

            SqlDataReader objData;
            objData = dataProvider.AuthorsSearch(search1Name,
                                                    search1Val,
                                                    search1Operator,
                                                    search2Name,
                                                    search2Val,
                                                    search2Operator,
                                                    search3Name,
                                                    search3Val,
                                                    search3Operator,
                                                    mainOperator);
            return DotNetNuke.Common.Globals.ConvertDataReaderToDataSet(objData);
        }

        private void LoadFromResource()
        {
            grdAuthors.GroupingNotificationText = Localization.GetString("Group.Text", this.LocalResourceFile);
            // Stores the localized "Search" caption in a protected field.
            _search = Localization.GetString("Search.Text", this.LocalResourceFile);

        }

        private void setupGrid()
        {
            grdAuthors.ImagesBaseUrl = ResolveUrl("images/");
            grdAuthors.PagerImagesFolderUrl = ResolveUrl("images/pager/");
            grdAuthors.TreeLineImagesFolderUrl = ResolveUrl("images/lines/");

            grdAuthors.Debug = false;

            grdAuthors.AllowEditing = false;

            grdAuthors.AutoPostBackOnSelect = false;

            // Keeps only the first level defined by the control and clears its columns. Any other
            // levels or columns are dropped and rebuilt from settings.
            GridLevel defaultLevel = grdAuthors.Levels[0];
            grdAuthors.Levels.Clear();
            grdAuthors.Levels.Add(defaultLevel);

            defaultLevel.Columns.Clear();

            GridColumn col;

            // The ID columns are added but hidden, so their values remain in each data item.
            col = AddColumnsToGrid("AuthorID", 0, defaultLevel);
            col.Visible = false;

            col = AddColumnsToGrid("ArticleID", 0, defaultLevel);
            col.Visible = false;


            // checkVisibility defaults to false, so each optional column appears only when its
            // "chk" setting is "True". The heading is the localized text, and the data field is
            // that text without spaces. For example, a heading of "First Name" binds to the field
            // "FirstName".
            if (checkVisibility("FirstName", false))
                col = AddColumnsToGrid(ReturnGridColumnName("FirstName.Text"), 0, defaultLevel);
            if (checkVisibility("LastName", false))
                col = AddColumnsToGrid(ReturnGridColumnName("LastName.Text"), 0, defaultLevel);
            if (checkVisibility("Email", false))
                col = AddColumnsToGrid(ReturnGridColumnName("Email.Text"), 0, defaultLevel);
            if (checkVisibility("Title", false))
            {
                col = AddColumnsToGrid(ReturnGridColumnName("ArtTitle.Text"), 0, defaultLevel);
                // Title and CreatedDate cells point at server templates by ID; ServerTemplates is
                // kept when either is shown, so those IDs must be supplied by the control's markup.
                col.DataCellServerTemplateId = "arttemplate";
            }


            if (checkVisibility("CreatedDate", false))
            {
                col = AddColumnsToGrid(ReturnGridColumnName("CreatedDate.Text"), 0, defaultLevel);
                col.DataCellServerTemplateId = "arttemplate2";
            }

            // Server templates are removed only when neither templated column is shown.
            if (!checkVisibility("Title", false) && !checkVisibility("CreatedDate", false))
                grdAuthors.ServerTemplates.Clear();

        }

        /// <summary>
        /// Builds the edit-control URL for CB_AuthorInfoEdit with the author ID as the "AuthorID"
        /// parameter.
        /// </summary>
        protected string AuthEditURL(string authorId)
        {
            return EditUrl("AuthorID", authorId, "CB_AuthorInfoEdit");
        }

        /// <summary>
        /// Finds a module of the "ZalneLix.CB.FullView" definition in this portal. It links to that
        /// module's tab with the article ID and this module's ID. If no such module is found, it
        /// returns an empty string.
        /// </summary>
        protected string getArtFullViewLink(string artId)
        {
            DotNetNuke.Entities.Modules.ModuleController objModuleController0 = new DotNetNuke.Entities.Modules.ModuleController();
            DotNetNuke.Entities.Modules.ModuleInfo objModuleInfo0 = default(DotNetNuke.Entities.Modules.ModuleInfo);
            objModuleInfo0 = objModuleController0.GetModuleByDefinition(PortalId, "ZalneLix.CB.FullView");

            string linkReturn = "";
            if ((objModuleInfo0 != null))
            {
                // return the URL to the module
                if (DotNetNuke.Entities.Host.Host.UseFriendlyUrls == true)
                {
                    linkReturn = DotNetNuke.Common.Globals.NavigateURL(objModuleInfo0.TabID, "", new string[] {
					"ArticleID",
					artId,
					Consts.C_CB_MODULE_ID,
					ModuleId.ToString()
				});

                }
                else
                {
                    linkReturn = DotNetNuke.Common.Globals.NavigateURL(objModuleInfo0.TabID, "", new string[] {
					"ArticleID=" + artId,
					Consts.C_CB_MODULE_ID + "=" + ModuleId.ToString()
				});
                }
            }
            return linkReturn;
        }

        /// <summary>
        /// Each search slot starts as null, so any slot the filter does not fill goes to the
        /// provider as null.
        /// </summary>
        private System.Data.DataSet buildSearchRequest()
        {
            string filter = "";
            if (Session[CB_SESSION_FILTERS] != null)
            {
                filter = Session[CB_SESSION_FILTERS].ToString();
            }
            string search1Name = null;
            string search2Name = null;
            string search3Name = null;
            string search1Val = null;
            string search2Val = null;
            string search3Val = null;
            string search1Operator = null;
            string search2Operator = null;
            string search3Operator = null;
            string mainOperator = getOperator();

            // '|' separates the conditions. Only the first three segments are used and the rest
            // are ignored. An empty filter yields one empty segment, which setSearchVariables
            // skips. For example, "FirstName;contains;Ann|LastName;is equal;Lee" gives slot 1
            // FirstName like Ann, slot 2 LastName = Lee, and leaves slot 3 null.
            string[] requests = filter.Split('|');
            for (int index = 0; index < requests.Length; index++)
            {
                switch (index)
                {
                    case 0:
                        setSearchVariables(requests[index], ref search1Name, ref search1Val, ref search1Operator);
                        break;
                    case 1:
                        setSearchVariables(requests[index], ref search2Name, ref search2Val, ref search2Operator);
                        break;
                    case 2:
                        setSearchVariables(requests[index], ref search3Name, ref search3Val, ref search3Operator);
                        break;
                    default:
                        break;
                }
            }
            return buildDataSource(search1Name, search1Val, search1Operator, search2Name, search2Val, search2Operator, search3Name, search3Val, search3Operator, mainOperator);
        }

        /// <summary>
        /// A segment must split into exactly three ';' parts: name, mode and value. Any other count
        /// leaves the slot untouched.
        /// </summary>
        private void setSearchVariables(string filter, ref string searchName, ref string searchValue, ref string searchOperator)
        {
            if (filter != null)
            {
                if (filter != "")
                {
                    string[] parts = filter.Split(';');
                    if (parts.Length == 3)
                    {
                        searchName = parts[0];
                        searchValue = parts[2];
                        // The "_#CLEAR#_" marker empties the name and value and leaves the
                        // operator as it was. In buildSearchRequest the operator is still null at
                        // that point.
                        if (searchValue == "_#CLEAR#_")
                        {
                            searchName = null;
                            searchValue = null;
                            return;
                        }
                        // Only the mode "contains" becomes "like". Every other mode, including "is
                        // equal", becomes "=".
                        if (parts[1] == "contains")
                        {
                            searchOperator = "like";
                        }
                        else
                        {
                            searchOperator = "=";
                        }
                        // Spaces are removed before validation, so "First Name" becomes
                        // "FirstName". A name that then fails isColumnName clears all three
                        // outputs.
                        searchName = searchName.Replace(" ", "");
                        if (!isColumnName(searchName))
                        {
                            searchName = null;
                            searchValue = null;
                            searchOperator = null;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Accepts only a non-empty run of letters, digits and underscores. char.IsLetterOrDigit
        /// also accepts non-ASCII letters. "Last_Name2" passes, while "Name;x" or "a-b" fail.
        /// </summary>
        private static bool isColumnName(string name)
        {
            if (name.Length == 0)
                return false;
            foreach (char c in name)
            {
                if (!char.IsLetterOrDigit(c) && c != '_')
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Any failure, including a missing setting (a null ToString throws), falls back to 12.
        /// </summary>
        private int getPageSize()
        {
            int results;
            try
            {
                results = int.Parse(Settings[Consts.CB_SETTINGS_PAGESIZE].ToString());
            }
            catch
            {
                results = 12;
            }
            return results;
        }

        /// <summary>
        /// The stored setting text is returned as-is, with no check that it is "AND" or "OR".
        /// </summary>
        private string getOperator()
        {
            if (Settings[CB_SETTINGS_MAIN_OPERATOR] != null)
            {
                return Settings[CB_SETTINGS_MAIN_OPERATOR].ToString();
            }
            else
            {
                return "OR";
            }
        }

        /// <summary>
        /// The data field is the heading with spaces removed. Grouping is turned off, and the
        /// column is searchable and may render HTML.
        /// </summary>
        private GridColumn AddColumnsToGrid(string colName, int width, GridLevel level)
        {
            string cnameNoSpaces = colName.Replace(" ", "");
            GridColumn column1 = new GridColumn();
            column1.DataField = cnameNoSpaces;
            column1.HeadingText = colName;
            column1.AllowGrouping = InheritBool.False;
            column1.IsSearchable = true;
            column1.AllowHtmlContent = InheritBool.True;

            level.Columns.Add(column1);
            return column1;
        }

        /// <summary>
        /// These templates are added on every request, because Page_Load calls this outside the
        /// IsPostBack check.
        /// </summary>
        private void addClientTemplate()
        {
            //Loading Template
            ClientTemplate t = new ClientTemplate();
            t.ID = "LoadingFeedbackTemplate";
            t.Text = Localization.GetString("Loading.Text", this.LocalResourceFile);
            grdAuthors.ClientTemplates.Add(t);

            //Slider Template
            t = new ClientTemplate();
            t.ID = "SliderTemplate";
            // The slider popup reads "Page X of Y". The "## ... ##" parts are client expressions,
            // and PageIndex + 1 turns the zero-based index into a page number.
            t.Text = "<table cellspacing=\"0\" cellpadding=\"0\" border=\"0\"><tr><td class=\"SliderPopup\" align=\"center\">" + Localization.GetString("Page.Text", this.LocalResourceFile) + " <b>## DataItem.PageIndex + 1 ##</b> " + Localization.GetString("Of.Text", this.LocalResourceFile) + " <b>## grid.PageCount ##</b></td></tr></table>";
            grdAuthors.ClientTemplates.Add(t);

            //Paging Template
            t = new ClientTemplate();
            t.ID = "PagerTemplate";
            // A single space gives the pager template some content.
            t.Text = " ";
            grdAuthors.ClientTemplates.Add(t);

        }

        /// <summary>
        /// The item values are what the filter carries as its mode. setSearchVariables maps
        /// "contains" to "like" and anything else to "=".
        /// </summary>
        private void buildOperatorData(DropDownList ddList)
        {

            ListItem item = new ListItem(Localization.GetString("Contains.Text", this.LocalResourceFile), "contains");
            ddList.Items.Add(item);

            item = new ListItem(Localization.GetString("Equal.Text", this.LocalResourceFile), "is equal");
            ddList.Items.Add(item);
        }

        /// <summary>
        /// Each field's setting key is "chksf" plus the row number, an underscore and the localized
        /// label without spaces. For row 2 with the label "Last Name", the key is
        /// "chksf2_LastName". Item values are the field names used for searching.
        /// </summary>
        private void buildSearchData(DropDownList ddList, int fieldNumber)
        {
            string temp = Localization.GetString("FirstName.Text", this.LocalResourceFile);
            ListItem item = null;
            if (isFieldVisible("chksf" + fieldNumber + "_" + temp.Replace(" ", "")))
            {
                item = new ListItem(temp, "FirstName");
                ddList.Items.Add(item);
            }


            temp = Localization.GetString("LastName.Text", this.LocalResourceFile);
            if (isFieldVisible("chksf" + fieldNumber + "_" + temp.Replace(" ", "")))
            {
                item = new ListItem(temp, "LastName");
                ddList.Items.Add(item);
            }


            temp = Localization.GetString("Email.Text", this.LocalResourceFile);
            if (isFieldVisible("chksf" + fieldNumber + "_" + temp.Replace(" ", "")))
            {
                item = new ListItem(temp, "Email");
                ddList.Items.Add(item);
            }

            temp = Localization.GetString("ArtTitle.Text", this.LocalResourceFile);
            if (isFieldVisible("chksf" + fieldNumber + "_" + temp.Replace(" ", "")))
            {
                item = new ListItem(temp, "Title");
                ddList.Items.Add(item);
            }


            temp = Localization.GetString("CreatedDate.Text", this.LocalResourceFile);
            if (isFieldVisible("chksf" + fieldNumber + "_" + temp.Replace(" ", "")))
            {
                item = new ListItem(temp, "CreatedDate");
                ddList.Items.Add(item);
            }

        }
        /// <summary>
        /// Page size, width and height each fall back on their own (15, 700 and 300) when the
        /// setting is missing or cannot be parsed. Unit accepts strings such as "80%" or "500px".
        /// </summary>
        private void LoadSettings()
        {
            try
            {
                try
                {
                    if (Settings[Consts.CB_SETTINGS_PAGESIZE] != null)
                    {
                        grdAuthors.PageSize = int.Parse(Settings[Consts.CB_SETTINGS_PAGESIZE].ToString());
                    }
                    else
                    {
                        grdAuthors.PageSize = 15;
                    }
                }
                catch
                {
                    grdAuthors.PageSize = 15;
                }

                try
                {
                    if (Settings["width"] != null)
                    {
                        grdAuthors.Width = new Unit((string)Settings["width"]);
                    }
                    else
                    {
                        grdAuthors.Width = new Unit(700);
                    }
                }
                catch
                {
                    grdAuthors.Width = new Unit(700);
                }
                try
                {
                    if (Settings["height"] != null)
                    {
                        grdAuthors.Height = new Unit((string)Settings["height"]);
                    }
                    else
                    {
                        grdAuthors.Height = new Unit(300);
                    }
                }
                catch
                {
                    grdAuthors.Height = new Unit(300);
                }
                // Reads the "operator" setting into _oper. This key is separate from the
                // "searchoperator" key that getOperator reads.
                if (Settings["operator"] != null)
                {
                    _oper = Settings["operator"].ToString();
                }
            }
            catch
            {
                grdAuthors.Width = new Unit(700);
            }
        }
        /// <summary>
        /// True only when the "chk" + name setting equals "True". Any other present value gives
        /// false, and an absent setting gives defaultReturn.
        /// </summary>
        private bool checkVisibility(string name, bool defaultReturn)
        {
            if (Settings["chk" + name] != null)
            {
                if (Settings["chk" + name].ToString() == (true.ToString()))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return defaultReturn;
        }

        /// <summary>
        /// When ShowMissingKeys is on, any "[L]" text is removed from the localized string. That
        /// keeps it out of both the heading and the derived data field.
        /// </summary>
        private string ReturnGridColumnName(string ColumnName)
        {
            string rColumnName = "";

            rColumnName = Localization.GetString(ColumnName, this.LocalResourceFile);

            rColumnName = (Localization.ShowMissingKeys == true) ? rColumnName.Replace("[L]", "") : rColumnName;
            return rColumnName;
        }
        #endregion

    }
}
