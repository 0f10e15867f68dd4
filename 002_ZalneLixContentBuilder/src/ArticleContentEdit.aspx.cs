/*
 * Builds a tabbed edit form for one content item from template tab and column definitions.
 * instantiateMultiPage reads the item's row through the data provider. When a language is asked
 * for without a version id and no row exists in that language, it first adds a language version
 * copied from the base row. For each named tab it then pairs a tab on a new TabStrip with a
 * PageView on a new MultiPage, and AddColumnsControlsToPageView fills each page with one loaded
 * user control per column, chosen by the column's type code. SelectExactColumnName turns a
 * template display name into the data column both read from the row and stored as the control's
 * ColumnName. Every control built is appended to the caller's pDynamicControls list in tab and
 * column order.
 */
namespace ZalneLix.ContentBuilder
{
    #region Usings

    using System;
    using System.Collections;
    using System.Data;
    using System.Data.SqlClient;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    using ZalneLix.CB.ComponentArt.Web.UI;

    using DotNetNuke.Common;
    using DotNetNuke.Common.Utilities;
    using DotNetNuke.Entities.Modules;
    using DotNetNuke.Entities.Portals;
    using DotNetNuke.Framework;
    using DotNetNuke.Security;
    using DotNetNuke.Security.Roles;
    using DotNetNuke.Services.Localization;

    #endregion

    /// <summary>
    /// Holds only static members, and being abstract it cannot be instantiated; all work goes
    /// through instantiateMultiPage.
    /// </summary>
    public abstract class ArticleContentEditProvider
    {
        /// <summary>
        /// Gives the tab strip a fixed ID and its layout, then registers four item looks by LookId.
        /// The Default*LookId and Scroll*LookId strings set here must match a LookId registered
        /// below. MultiPageId "mpContent" is the same ID instantiateMultiPage gives the MultiPage,
        /// which is how tab selection is tied to page switching.
        /// </summary>
        private static void initializeTabStrip(ref TabStrip tbstr)
        {
            tbstr.ID = "tbstrContent";
            tbstr.AppKey = Consts.C_APP_KEY;
            tbstr.Width = new Unit("100%");
            tbstr.DefaultGroupCssClass = "TopGroup";
            tbstr.DefaultItemLookId = "TopLevelTabLook";
            tbstr.DefaultSelectedItemLookId = "SelectedTopLevelTabLook";
            tbstr.DefaultChildSelectedItemLookId = "SelectedTopLevelTabLook";
            tbstr.DefaultGroupTabSpacing = 0;
            // A relative path, so tab images resolve against the requesting page's location.
            tbstr.ImagesBaseUrl = "images/";
            tbstr.MultiPageId = "mpContent";
            tbstr.ScrollUpLookId = "TopLevelTabLook";
            tbstr.ScrollLeftLookId = "TopLevelTabLook";
            tbstr.ScrollRightLookId = "TopLevelTabLook";
            tbstr.TopGroupCssClass = "TopGroup";
            tbstr.TopGroupTabSpacing = new Unit("0px");
            tbstr.ScrollDownLookId = "TopLevelTabLook";
            tbstr.TabOrientation = TabOrientation.Horizontal;
            // Tabs are laid out as a vertical column; instantiateMultiPage places the strip in the
            // left cell of its layout table with the pages to its right.
            tbstr.Orientation = TabStripOrientation.VerticalLeftToRight;

            // Look for unselected top-level tabs, with a hover class and 4px by 15px label
            // padding; the selected look below has the same padding so a tab keeps its size when
            // selected.
            ItemLook itmTabStripItemLook = new ItemLook();
            itmTabStripItemLook.LookId = "TopLevelTabLook";
            itmTabStripItemLook.HoverCssClass = "TopLevelTabHover";
            itmTabStripItemLook.LabelPaddingTop = new Unit("4px");
            itmTabStripItemLook.LabelPaddingRight = new Unit("15px");
            itmTabStripItemLook.LabelPaddingBottom = new Unit("4px");
            itmTabStripItemLook.LabelPaddingLeft = new Unit("15px");
            itmTabStripItemLook.CssClass = "TopLevelTab";
            tbstr.ItemLooks.Add(itmTabStripItemLook);

            ItemLook itmSelectedTopLevelTabLook = new ItemLook();
            itmSelectedTopLevelTabLook.LookId = "SelectedTopLevelTabLook";
            itmSelectedTopLevelTabLook.LabelPaddingTop = new Unit("4px");
            itmSelectedTopLevelTabLook.LabelPaddingRight = new Unit("15px");
            itmSelectedTopLevelTabLook.LabelPaddingBottom = new Unit("4px");
            itmSelectedTopLevelTabLook.LabelPaddingLeft = new Unit("15px");
            itmSelectedTopLevelTabLook.CssClass = "SelectedTopLevelTab";
            tbstr.ItemLooks.Add(itmSelectedTopLevelTabLook);

            // Level-two looks are registered by LookId alongside the top-level ones; none of the
            // defaults set above names them.
            ItemLook itmLevel2TabLook = new ItemLook();
            itmLevel2TabLook.HoverCssClass = "Level2TabHover";
            itmLevel2TabLook.LabelPaddingTop = new Unit("2px");
            itmLevel2TabLook.LabelPaddingRight = new Unit("10px");
            itmLevel2TabLook.LabelPaddingBottom = new Unit("2px");
            itmLevel2TabLook.LabelPaddingLeft = new Unit("5px");
            itmLevel2TabLook.LookId = "Level2TabLook";
            itmLevel2TabLook.CssClass = "Level2Tab";
            tbstr.ItemLooks.Add(itmLevel2TabLook);

            ItemLook itmSelectedLevel2TabLook = new ItemLook();
            itmSelectedLevel2TabLook.LabelPaddingTop = new Unit("2px");
            itmSelectedLevel2TabLook.LabelPaddingRight = new Unit("10px");
            itmSelectedLevel2TabLook.LabelPaddingBottom = new Unit("2px");
            itmSelectedLevel2TabLook.LabelPaddingLeft = new Unit("5px");
            itmSelectedLevel2TabLook.LookId = "SelectedLevel2TabLook";
            itmSelectedLevel2TabLook.CssClass = "SelectedLevel2Tab";
            tbstr.ItemLooks.Add(itmSelectedLevel2TabLook);

            // Together with the MultiPage's EnableViewState = false, the strip's state is not kept
            // in view state; instantiateMultiPage creates both anew on every call.
            tbstr.EnableViewState = false;
        }

        /// <summary>
        /// Applies fixed sub-group styling to one tab, setting each size both as the Default*
        /// variant and as the tab's own value: 22px separators, a 15px-wide first separator and no
        /// spacing between sub-group tabs.
        /// </summary>
        private static void InitializeTabStripTab(ref TabStripTab tst)
        {
            tst.DefaultSubGroupCssClass = "Level2Group";
            tst.DefaultSubGroupLastSeparatorWidth = new Unit("22px");
            tst.DefaultSubGroupTabSpacing = new Unit("0px");
            tst.DefaultSubGroupLastSeparatorHeight = new Unit("22px");
            tst.SubGroupCssClass = "Level2Group";
            tst.SubGroupLastSeparatorWidth = new Unit("22px");
            tst.DefaultSubGroupFirstSeparatorWidth = new Unit("15px");
            tst.SubGroupSeparatorHeight = new Unit("22px");
            tst.DefaultSubGroupSeparatorHeight = new Unit("22px");
            tst.DefaultSubGroupSeparatorWidth = new Unit("22px");
            tst.SubGroupLastSeparatorHeight = new Unit("22px");
            tst.SubGroupFirstSeparatorHeight = new Unit("22px");
            tst.SubGroupTabSpacing = new Unit("0px");
            tst.SubGroupFirstSeparatorWidth = new Unit("15px");
            tst.DefaultSubGroupFirstSeparatorHeight = new Unit("22px");
            tst.SubGroupSeparatorWidth = new Unit("22px");
        }

        /// <summary>
        /// Maps a template column display name to a data column name by exact, case-sensitive
        /// comparison, tried in order. Some names change completely, for example "Public content"
        /// gives "Body" and "Subscriber content" gives "BodyAuth"; others only lose spaces or a
        /// prefix, such as "Is approved" giving "Approved". A name differing only in case, such as
        /// "is featured", matches nothing.
        /// </summary>
        public static string SelectExactColumnName(string cName)
        {
            // Any name with no branch below, for example "Authors" or "Portals", leaves this empty
            // and is returned as string.Empty.
            string theName = string.Empty;

            if (cName == "Archive on date")
            {
                theName = "ArchiveOnDate";
            }
            else if (cName == "Description")
            {
                theName = "Description";
            }
            else if (cName == "Editors note")
            {
                theName = "EditorNote";
            }
            else if (cName == "External URL")
            {
                theName = "ExternalUrl";
            }
            else if (cName == "External URL text")
            {
                theName = "ExternalUrlText";
            }
            else if (cName == "Image")
            {
                theName = "Image";
            }
            else if (cName == "Is approved")
            {
                // The "Is" prefix is dropped here and for "Is published", but kept for "Is
                // Featured", "Is New" and "Is video".
                theName = "Approved";
            }
            else if (cName == "Is Featured")
            {
                theName = "IsFeatured";
            }
            else if (cName == "Is featured expiry date")
            {
                theName = "IsFeaturedExpiryDate";
            }
            else if (cName == "Is New")
            {
                theName = "IsNew";
            }
            else if (cName == "Is New Expiry date")
            {
                theName = "IsNewExpiryDate";
            }
            else if (cName == "Is published")
            {
                theName = "Published";
            }
            else if (cName == "Is video")
            {
                theName = "IsVideo";
            }
            else if (cName == "Open in new window")
            {
                theName = "ExternalUrlNewWindow";
            }
            else if (cName == "Public content")
            {
                theName = "Body";
            }
            else if (cName == "RequiredAuth")
            {
                theName = "RequiredAuth";
            }
            else if (cName == "Seodescription")
            {
                theName = "SEODescription";
            }
            else if (cName == "Seokeywords")
            {
                theName = "SEOKeywords";
            }
            else if (cName == "Seotitle")
            {
                theName = "SEOTitle";
            }
            else if (cName == "Start publishing")
            {
                theName = "StartPublishing";
            }
            else if (cName == "Subscriber content")
            {
                theName = "BodyAuth";
            }
            else if (cName == "Title")
            {
                theName = "Title";
            }
            else if (cName == "IsStoreItem")
            {
                theName = "IsStoreItem";
            }
            else if (cName == "ContentType")
            {
                theName = "ContentType";
            }
            else if (cName == "ProductSKU")
            {
                theName = "ProductSKU";
            }
            else if (cName == "Price")
            {
                theName = "Price";
            }
            else if (cName == "SalePrice")
            {
                theName = "SalePrice";
            }
            else if (cName == "ImageUrl")
            {
                theName = "ImageUrl";
            }
            else if (cName == "ProductRoles")
            {
                theName = "ProductRoles";
            }
            else if (cName == "Comments Enabled")
            {
                theName = "CommentsEnabled";
            }
            else if (cName == "Comments Expanded")
            {
                // The column name gains an "Is" prefix that the display name lacks; the same holds
                // for "Related Content Expanded".
                theName = "IsCommentsExpanded";
            }
            else if (cName == "Related Content Expanded")
            {
                theName = "IsRelatedContentExpanded";
            }
            else if (cName == "LM_ApplicationGuid")
            {
                theName = "LM_ApplicationGuid";
            }            
            else if (cName == "Versions Enabled")
            {
                theName = "VersionsEnabled";
            }
            else if (cName == "Is Image Gallery")
            {
                theName = "IsImageGallery";
            }

            // The value becomes the key into the data row for the control types that read one, and
            // their ColumnName.
            return theName;
        }

        /// <summary>
        /// Adds a 700px table to the page view with one row and one cell per template column, in
        /// column order. For each column the cell receives a user control chosen by column.Type and
        /// loaded from the module's ControlPath. Each control is also appended to pDynamicControls.
        /// pItemID equal to Null.NullInteger marks a new item: pDR may then be null and is not
        /// read, and defaults apply instead. Example: column "Is Featured" of type "C" gives
        /// columnName "IsFeatured", resource keys "IsFeatured" and "IsFeatured.Help", and dbname
        /// "IsFeatured".
        /// </summary>
        private static void AddColumnsControlsToPageView(ref PageView pv, ArrayList pColumns, ModuleInfo parentModuleConfiguration, PortalModuleBase pg, ref ArrayList pDynamicControls, DataRow pDR, int pItemID)    
        {
            Table tbl = new Table();
            tbl.Width = new Unit("700px");
            tbl.Attributes.Add("align", "left");

            foreach (ArticleTemplateXMLColumn column in pColumns)
            {
                // Spaces are removed for the resource key and control Name; "Start publishing"
                // becomes "Startpublishing", while dbname for the same column is
                // "StartPublishing".
                string columnName = column.Name.Replace(" ", "");
                string dbname = ArticleContentEditProvider.SelectExactColumnName(column.Name);
                TableRow tbr = new TableRow();
                TableCell tbc = new TableCell();
                tbl.Attributes.Add("width", "*");
                switch (column.Type)
                {
                    // Boolean
                    case ("C"):
                        UserControls.CB_ArticleCheckboxEdit cch = new UserControls.CB_ArticleCheckboxEdit();
                        cch = (UserControls.CB_ArticleCheckboxEdit)pg.Page.LoadControl(pg.ControlPath + "UserControls/CB_ArticleCheckboxEdit.ascx");
                        cch.ModuleConfiguration = parentModuleConfiguration;
                        try 
                        {
                            // For an existing item the stored value is cast to Boolean. A DBNull,
                            // a missing column or a non-boolean value throws, and the empty catch
                            // leaves the checkbox unchanged.
                            if (pItemID != Null.NullInteger)
                            {
                                cch.IsChecked = (Boolean)pDR[dbname];
                            }
                            else if (columnName == "RelatedContentExpanded")
                            {
                                cch.IsChecked = true;
                            }
                        }
                        catch { }                        

                        cch.ResourceText = DotNetNuke.Services.Localization.Localization.GetString(columnName, pg.LocalResourceFile);
                        cch.ResourceHelp = DotNetNuke.Services.Localization.Localization.GetString(columnName + ".Help", pg.LocalResourceFile);
                        cch.Name = columnName;
                        cch.ColumnName = dbname;
                        cch.LocalResourceFile = pg.LocalResourceFile;
                        // The control is recorded in the shared list before being placed in the
                        // cell, so the list follows the same order as the form.
                        pDynamicControls.Add(cch);
                        tbc.Controls.Add(cch);
                        break;
                    // Dropdownlist
                    case ("N"):                        
                        UserControls.CB_ArticleDropDownEdit cb_dd = (UserControls.CB_ArticleDropDownEdit)pg.Page.LoadControl(pg.ControlPath + "UserControls/CB_ArticleDropDownEdit.ascx");
                        cb_dd.ModuleConfiguration = parentModuleConfiguration;
                        cb_dd.LocalResourceFile = pg.LocalResourceFile;
                        cb_dd.ResourceKey = columnName;
                        cb_dd.Name = columnName;
                        cb_dd.ColumnName = dbname;
                        // The two branches for a new item are exclusive with the existing-item
                        // branch below, so BindDropDownListData runs exactly once: with the
                        // template default, with "", or with the stored value.
                        if (column.DefaultValue != "" && pItemID == Null.NullInteger)
                        {
                            cb_dd.BindDropDownListData(column.DefaultValue);
                        }
                        else
                        {
                            if (column.DefaultValue == "" && pItemID == Null.NullInteger)
                            {
                                cb_dd.BindDropDownListData("");
                            }
                        }
                        if (pItemID != Null.NullInteger)
                        {
                            // This read lies outside any try, unlike the other value reads in this
                            // method.
                            cb_dd.BindDropDownListData(pDR[dbname].ToString());
                        }
                        cb_dd.LocalResourceFile = pg.LocalResourceFile;
                        pDynamicControls.Add(cb_dd);
                        tbc.Controls.Add(cb_dd);
                        // An existing item whose stored ContentType text equals the ImageGallery
                        // enum name also gets a photo control, placed in the same cell after the
                        // drop-down.
                        if (columnName == "ContentType")
                        {
                            if (pItemID != Null.NullInteger && pDR[dbname].ToString() == ContentType.ImageGallery.ToString())
                            {
                                if (pItemID != Null.NullInteger)
                                {
                                    UserControls.CB_Photos photoControl = (UserControls.CB_Photos)pg.Page.LoadControl(pg.ControlPath + "UserControls/CB_Photos.ascx");
                                    photoControl.ModuleConfiguration = parentModuleConfiguration;
                                    // The resource file is formed by appending "CB_Photos" to the
                                    // control's own current LocalResourceFile value.
                                    photoControl.LocalResourceFile = photoControl.LocalResourceFile + "CB_Photos";
                                    photoControl.ShowReturnLink = false;
                                    pDynamicControls.Add(photoControl);
                                    tbc.Controls.Add(photoControl);
                                }
                            }
                        }

                        
                        break;
                    // Date
                    case ("D"):
                        UserControls.CB_ArticleDateEdit cb_date = new UserControls.CB_ArticleDateEdit();
                        cb_date = (UserControls.CB_ArticleDateEdit)pg.Page.LoadControl(pg.ControlPath + "UserControls/CB_ArticleDateEdit.ascx");
                        cb_date.ModuleConfiguration = parentModuleConfiguration;
                        try
                        {
                            // A DBNull or non-date value throws on the cast, and the empty catch
                            // leaves the control's own date.
                            if (pItemID != Null.NullInteger)
                            {
                                cb_date.Date = (DateTime)pDR[dbname];                                
                            }
                        }
                        catch { }                        
                        cb_date.ResourceText = DotNetNuke.Services.Localization.Localization.GetString(columnName, pg.LocalResourceFile);
                        cb_date.ResourceHelp = DotNetNuke.Services.Localization.Localization.GetString(columnName + ".Help", pg.LocalResourceFile);
                        cb_date.Name = columnName;
                        cb_date.ColumnName = dbname;

                        // A new item starts publishing now; its other date columns keep the
                        // control's default. Because this runs after the try, it is not affected
                        // by a failed read.
                        if (pItemID == Null.NullInteger && dbname == "StartPublishing")
                        {
                            cb_date.Date = DateTime.Now;
                        }

                        cb_date.LocalResourceFile = pg.LocalResourceFile;
                        pDynamicControls.Add(cb_date);
                        tbc.Controls.Add(cb_date);                        
                        break;
                    // Rich text editor
                    case ("R"):
                        UserControls.CB_ArticleRichTextEditorEdit cb_rich = new UserControls.CB_ArticleRichTextEditorEdit();
                        cb_rich = (UserControls.CB_ArticleRichTextEditorEdit)pg.Page.LoadControl(pg.ControlPath + "UserControls/CB_ArticleRichTextEditorEdit.ascx");
                        cb_rich.ModuleConfiguration = parentModuleConfiguration;
                        // Template width and height are integer strings turned into pixel Units;
                        // "600" gives 600px.
                        if (column.Width != null)
                        {
                            cb_rich.Width = (Unit)Convert.ToInt32(column.Width);
                        }
                        if (column.Height != null)
                        {
                            cb_rich.Height = (Unit)Convert.ToInt32(column.Height);
                        }

                        // "Title" is always 250px high, overriding any template height set just
                        // above.
                        if (columnName == "Title")
                        {
                            cb_rich.Height = new Unit(250);
                        }
                        cb_rich.ResourceText = DotNetNuke.Services.Localization.Localization.GetString(columnName, pg.LocalResourceFile);
                        cb_rich.ResourceHelp = DotNetNuke.Services.Localization.Localization.GetString(columnName + ".Help", pg.LocalResourceFile);
                        cb_rich.Name = columnName;
                        cb_rich.ColumnName = dbname;
                        // InitializeAsUserControl gets the hosting page before the editor is
                        // placed in the cell and before any text is assigned.
                        cb_rich.InitializeAsUserControl(pg.Page);
                        cb_rich.LocalResourceFile = pg.LocalResourceFile;
                        pDynamicControls.Add(cb_rich);
                        tbc.Controls.Add(cb_rich);
                        try
                        {
                            if (pItemID != Null.NullInteger)
                            {
                                // The text is first loaded after the editor is in the cell;
                                // instantiateMultiPage assigns it again from the same row once all
                                // pages are built.
                                cb_rich.Text = pDR[dbname].ToString();
                            }
                        }
                        catch { }
                        break;
                    // Textbox
                    case ("S"):
                        UserControls.CB_ArticleTextBoxEdit cb_txt = new UserControls.CB_ArticleTextBoxEdit();
                        cb_txt = (UserControls.CB_ArticleTextBoxEdit)pg.Page.LoadControl(pg.ControlPath + "UserControls/CB_ArticleTextBoxEdit.ascx");
                        cb_txt.ModuleConfiguration = parentModuleConfiguration;
                        // Cleared first so a new item, or a failed read, shows an empty box rather
                        // than any prior value.
                        cb_txt.Text = "";
                        try 
                        {
                            if (pItemID != Null.NullInteger)
                            {
                                cb_txt.Text = pDR[dbname].ToString();                                
                            }
                        }
                        catch { }
                        
                        if (column.Width != null)
                        {
                            cb_txt.Width = (Unit)Convert.ToInt32(column.Width);
                        }
                        // A template height both sizes the box and turns on multiline mode;
                        // without one it stays single-line.
                        if (column.Height != null)
                        {
                            cb_txt.Height = (Unit)Convert.ToInt32(column.Height);
                            cb_txt.IsMultilineMode = true;
                        }
                        cb_txt.ResourceText = DotNetNuke.Services.Localization.Localization.GetString(columnName, pg.LocalResourceFile);
                        cb_txt.ResourceHelp = DotNetNuke.Services.Localization.Localization.GetString(columnName + ".Help", pg.LocalResourceFile);
                        cb_txt.Name = columnName;
                        cb_txt.ColumnName = dbname;
                        cb_txt.LocalResourceFile = pg.LocalResourceFile;
                        pDynamicControls.Add(cb_txt);
                        tbc.Controls.Add(cb_txt);
                        break;
                    // Treeview
                    case ("T"):
                        // Tree controls get no ColumnName and are not given a row value; they
                        // receive the item id instead.
                        UserControls.CB_ArticleTreeViewEdit cb_tree = new UserControls.CB_ArticleTreeViewEdit();
                        cb_tree = (UserControls.CB_ArticleTreeViewEdit)pg.Page.LoadControl(pg.ControlPath + "UserControls/CB_ArticleTreeViewEdit.ascx");
                        cb_tree.ModuleConfiguration = parentModuleConfiguration;
                        cb_tree.ItemID = pItemID;
                        // Compared in upper case, so "authors" or "AUTHORS" also marks the author
                        // tree.
                        cb_tree.IsAuthorTreeView = (columnName.ToUpper() == "Authors".ToUpper());                        
                        cb_tree.ResourceText = DotNetNuke.Services.Localization.Localization.GetString(columnName, pg.LocalResourceFile);
                        cb_tree.ResourceHelp = DotNetNuke.Services.Localization.Localization.GetString(columnName + ".Help", pg.LocalResourceFile);
                        cb_tree.Name = columnName;
                        cb_tree.LocalResourceFile = pg.LocalResourceFile;
                        pDynamicControls.Add(cb_tree);
                        tbc.Controls.Add(cb_tree);
                        break;
                    // Portals
                    case ("W"):
						// The control is chosen by substring of the lower-cased column name,
						// tested in order: "portals", then "external", then "video". A name
						// containing both "portals" and "external" gets the portals control. If
						// none applies, the row's cell stays empty.
						if (columnName.ToLower().IndexOf("portals".ToLower()) > -1)
						{
							UserControls.CB_ArticlePortalsEdit cb_portals = new UserControls.CB_ArticlePortalsEdit();
							cb_portals = (UserControls.CB_ArticlePortalsEdit)pg.Page.LoadControl(pg.ControlPath + "UserControls/CB_ArticlePortalsEdit.ascx");
							cb_portals.ModuleConfiguration = parentModuleConfiguration;
							cb_portals.ItemID = pItemID;
							// ItemID is assigned before GetPortalsData, so the data load sees this
							// item's id.
							cb_portals.GetPortalsData();
							cb_portals.ResourceText = DotNetNuke.Services.Localization.Localization.GetString(columnName, pg.LocalResourceFile);
							cb_portals.ResourceHelp = DotNetNuke.Services.Localization.Localization.GetString(columnName + ".Help", pg.LocalResourceFile);
							cb_portals.Name = columnName;
							cb_portals.LocalResourceFile = pg.LocalResourceFile;
							pDynamicControls.Add(cb_portals);
							tbc.Controls.Add(cb_portals);
						}
						else if (columnName.ToLower().IndexOf("external".ToLower()) > -1)
						{
							CB_ExtSourcesList extSources = new CB_ExtSourcesList();
							// Unlike the other controls this one is loaded from ControlPath itself
							// rather than its UserControls folder, and gets no Name.
							extSources = (CB_ExtSourcesList)pg.Page.LoadControl(pg.ControlPath + "CB_ExtSourcesList.ascx");
							extSources.ModuleConfiguration = parentModuleConfiguration;
							extSources.ResourceText = DotNetNuke.Services.Localization.Localization.GetString(columnName, pg.LocalResourceFile);
							extSources.ResourceHelp = DotNetNuke.Services.Localization.Localization.GetString(columnName + ".Help", pg.LocalResourceFile);
							extSources.LocalResourceFile = pg.LocalResourceFile;

							pDynamicControls.Add(extSources);
							tbc.Controls.Add(extSources);
						}
						else if (columnName.ToLower().IndexOf("video".ToLower()) > -1 & pItemID != Null.NullInteger)
						{
							UserControls.VideoUpload cb_video = new UserControls.VideoUpload();
							cb_video.ID = "_ctlVideoUpload";
							cb_video = (UserControls.VideoUpload)pg.Page.LoadControl(pg.ControlPath + "UserControls/VideoUpload.ascx");
							cb_video.ModuleConfiguration = parentModuleConfiguration;
							cb_video.LocalResourceFile = pg.LocalResourceFile;
							
							pDynamicControls.Add(cb_video);
							tbc.Controls.Add(cb_video);
						}
                        break;
                    case ("M"):
                        UserControls.CB_ArticleMoneyBoxEdit cb_money = new UserControls.CB_ArticleMoneyBoxEdit();
                        cb_money = (UserControls.CB_ArticleMoneyBoxEdit)pg.Page.LoadControl(pg.ControlPath + "UserControls/CB_ArticleMoneyBoxEdit.ascx");
                        cb_money.ModuleConfiguration = parentModuleConfiguration;
                        cb_money.Text = "";
                        try
                        {
                            if (pItemID != Null.NullInteger)
                            {
                                // Formatted with two decimals, so a stored 12.5 shows as "12.50".
                                cb_money.Text = string.Format("{0:0.00}", pDR[dbname]);
                            }
                        }
                        catch { }

                        // Money boxes take only a template width; a height in the template is
                        // ignored.
                        if (column.Width != null)
                        {
                            cb_money.Width = (Unit)Convert.ToInt32(column.Width);
                        }                        
                        cb_money.ResourceText = DotNetNuke.Services.Localization.Localization.GetString(columnName, pg.LocalResourceFile);
                        cb_money.ResourceHelp = DotNetNuke.Services.Localization.Localization.GetString(columnName + ".Help", pg.LocalResourceFile);
                        cb_money.Name = columnName;
                        cb_money.ColumnName = dbname;
                        cb_money.LocalResourceFile = pg.LocalResourceFile;
                        pDynamicControls.Add(cb_money);
                        tbc.Controls.Add(cb_money);
                        break;
                    // Image
                    case ("I"):
                        // The image control gets its ColumnName but no value from the row here.
                        UserControls.CB_ArticleImageEdit cb_image = new UserControls.CB_ArticleImageEdit();
                        cb_image = (UserControls.CB_ArticleImageEdit)pg.Page.LoadControl(pg.ControlPath + "UserControls/CB_ArticleImageEdit.ascx");
                        cb_image.ModuleConfiguration = parentModuleConfiguration;
                        cb_image.ResourceText = DotNetNuke.Services.Localization.Localization.GetString(columnName, pg.LocalResourceFile);
                        cb_image.ResourceHelp = DotNetNuke.Services.Localization.Localization.GetString(columnName + ".Help", pg.LocalResourceFile);
                        cb_image.Name = columnName;
                        cb_image.ColumnName = dbname;
                        cb_image.LocalResourceFile = pg.LocalResourceFile;
                        pDynamicControls.Add(cb_image);
                        tbc.Controls.Add(cb_image);
                        break;
                    case ("P"):
                        UserControls.CB_ArticleProductRolesEdit cb_roles = new UserControls.CB_ArticleProductRolesEdit();
                        cb_roles = (UserControls.CB_ArticleProductRolesEdit)pg.Page.LoadControl(pg.ControlPath + "UserControls/CB_ArticleProductRolesEdit.ascx");
                        cb_roles.ModuleConfiguration = parentModuleConfiguration;
                        cb_roles.ItemID = pItemID;
                        // As with portals, ItemID is set before GetPortalsData.
                        cb_roles.GetPortalsData();
                        cb_roles.ResourceText = DotNetNuke.Services.Localization.Localization.GetString(columnName, pg.LocalResourceFile);
                        cb_roles.ResourceHelp = DotNetNuke.Services.Localization.Localization.GetString(columnName + ".Help", pg.LocalResourceFile);
                        cb_roles.Name = columnName;
                        cb_roles.LocalResourceFile = pg.LocalResourceFile;
                        pDynamicControls.Add(cb_roles);
                        tbc.Controls.Add(cb_roles);
                        break;

                    case "O":
                        // Product options, discounts and applications (O, U, A) need an existing
                        // item; for a new one the row is added with an empty cell. Each gets a
                        // fixed control ID.
                        if (pItemID != Null.NullInteger)
                        {
                            UserControls.CB_ArticleProductOptions cb_opts = new UserControls.CB_ArticleProductOptions();
                            cb_opts = (UserControls.CB_ArticleProductOptions)pg.Page.LoadControl(pg.ControlPath + "UserControls/CB_ArticleProductOptions.ascx");
                            cb_opts.ModuleConfiguration = parentModuleConfiguration;
                            cb_opts.ItemId = pItemID;
                            cb_opts.ID = "_ctlCB_ArticleProductOptions";
                            cb_opts.LocalResourceFile = pg.LocalResourceFile;
                            pDynamicControls.Add(cb_opts);
                            tbc.Controls.Add(cb_opts);
                        }

                        break;
                    case "U":
                        if (pItemID != Null.NullInteger)
                        {                                                        
                            UserControls.CB_ArticleProductDiscounts cb_discounts = new UserControls.CB_ArticleProductDiscounts();
                            cb_discounts = (UserControls.CB_ArticleProductDiscounts)pg.Page.LoadControl(pg.ControlPath + "UserControls/CB_ArticleProductDiscounts.ascx");
                            cb_discounts.ModuleConfiguration = parentModuleConfiguration;
                            cb_discounts.ItemId = pItemID;
                            cb_discounts.ID = "_ctlCB_ArticleProductDiscounts";
                            pDynamicControls.Add(cb_discounts);
                            tbc.Controls.Add(cb_discounts);
                        }

                        break;
                    case ("A"):                        
                        if (pItemID != Null.NullInteger)
                        {
                            UserControls.CB_ArticleProductLMApplications cb_app = new UserControls.CB_ArticleProductLMApplications();
                            cb_app = (UserControls.CB_ArticleProductLMApplications)pg.Page.LoadControl(pg.ControlPath + "UserControls/CB_ArticleProductLMApplications.ascx");
                            cb_app.ModuleConfiguration = parentModuleConfiguration;
                            cb_app.ItemId = pItemID;
                            cb_app.ID = "_ctlCB_ArticleProductLMApplications";
                            pDynamicControls.Add(cb_app);
                            tbc.Controls.Add(cb_app);
                        }

                        break;

                    // Any other type code also yields a row with an empty cell.
                    default:
                        break;
                }
                // The row is added even when no control was placed in it, so the table always has
                // one row per column.
                tbr.Cells.Add(tbc);
                tbl.Rows.Add(tbr);
            }

            pv.Controls.Add(tbl);

        }

        /// <summary>
        /// Creates a new MultiPage and TabStrip and hands both back through the ref parameters. It
        /// then reads the item's row, builds one tab and page per named template tab, and places
        /// the strip and pages side by side in the placeholder. It returns false, before anything
        /// is added to the placeholder, when an existing item has no row to edit; otherwise it
        /// returns true. pDynamicControls is appended to, not cleared.
        /// </summary>
        public static bool instantiateMultiPage(ArrayList pTabs, ref PlaceHolder plhMultipageContent, ref MultiPage mpContent, ref TabStrip tbstr, PortalModuleBase pg, ref ArrayList pDynamicControls, int pItemID, int pItemVersionID, string pLanguage)
        {
            mpContent = new MultiPage();
            mpContent.ID = "mpContent";
            mpContent.CssClass = "MultiPage";
            mpContent.AppKey = Consts.C_APP_KEY;

            tbstr = new TabStrip();
            
            initializeTabStrip(ref tbstr);

            mpContent.EnableViewState = false;

            // Reads the item by id, version id and language; the result is copied into a DataTable
            // so rows can be counted and read by index.
            SqlDataReader dr = DataProvider.Instance().ContentsSelectOne(pItemID, pItemVersionID, pLanguage);
            DataTable dt = Globals.ConvertDataReaderToDataTable(dr);
			// The language path runs only when no version id is given and a language is; `&`
			// evaluates both sides.
			if (pItemVersionID == Null.NullInteger & !string.IsNullOrEmpty(pLanguage))
			{
                // No row exists yet in the requested language, so the base row (no version, no
                // language) is read and, if found, its title, description, body and subscriber
                // body are added as a new version in that language. Example: item 42 requested in
                // "de-DE" with no such row gets a version copied from its base row, which the
                // re-read below then returns.
                if (dt.Rows.Count == 0)
                {
                    dr = DataProvider.Instance().ContentsSelectOne(pItemID, Null.NullInteger, string.Empty);
                    dt = Globals.ConvertDataReaderToDataTable(dr);
                    if (dt.Rows.Count >= 1)
                    {
                        // CreatedByUser of the base row is passed as both user arguments, with the
                        // current time and the requested language.
                        DataProvider.Instance().ZalneLix_CB_ArticlesVersionsAdd(
                            pItemID,
                            -1,
                            dt.Rows[0]["Title"].ToString(),
                            dt.Rows[0]["Description"].ToString(),
                            dt.Rows[0]["Body"].ToString(),
                            dt.Rows[0]["BodyAuth"].ToString(),
                            (int) dt.Rows[0]["CreatedByUser"],
                            DateTime.Now,
                            (int) dt.Rows[0]["CreatedByUser"],
                            pLanguage);
                    }

					// The first read is repeated with the same arguments so that the form shows
					// the row just created. If that read is still empty for an existing item,
					// the method returns false.
					dr = DataProvider.Instance().ContentsSelectOne(pItemID, pItemVersionID, pLanguage);
					dt = Globals.ConvertDataReaderToDataTable(dr);
					if (dt.Rows.Count == 0 && pItemID != Null.NullInteger)
					{
						return false;
					}
                }

                // A tab with an empty name gets neither a tab nor a page. Tabs and page views are
                // added in pairs, so tab i always selects page view i.
                foreach (ArticleTemplateXMLTab tab in pTabs)
                {
					if (tab.Name != string.Empty)
					{
						// The page view is added to the MultiPage before being filled, so its
						// controls join an object already in the page tree.
						PageView pvContent = new PageView();
						TabStripTab tst = new TabStripTab();						
						InitializeTabStripTab(ref tst);
						tbstr.Tabs.Add(tst);
						tst.Text = tab.Name;
						pvContent.CssClass = "PageContent";
						mpContent.PageViews.Add(pvContent);

                        // A null row is passed only for a new item whose language read stays
                        // empty; an existing item without a row has returned false above.
                        AddColumnsControlsToPageView(ref pvContent, tab.Columns,
                                                     pg.ModuleConfiguration, pg, ref pDynamicControls,
                                                     dt.Rows.Count == 0
                                                         ? null
                                                         : dt.Rows[0], pItemID);
					}					
				}
			}
			else
			{

				// Without a language request, an existing item with no row stops here, before any
				// tab is built.
				if (dt.Rows.Count == 0 && pItemID != Null.NullInteger)
				{
					return false;
				}

				foreach (ArticleTemplateXMLTab tab in pTabs)
				{
					if (tab.Name != string.Empty)
					{
						PageView pvContent = new PageView();
						TabStripTab tst = new TabStripTab();						
						InitializeTabStripTab(ref tst);
						tbstr.Tabs.Add(tst);
						tst.Text = tab.Name;
						pvContent.CssClass = "PageContent";
						mpContent.PageViews.Add(pvContent);

                        // A new item is given a null row; an existing one is given the first row,
                        // which the check above guarantees exists.
                        AddColumnsControlsToPageView(ref pvContent, tab.Columns,
                                                     pg.ModuleConfiguration, pg, ref pDynamicControls,
                                                     pItemID != Null.NullInteger ? dt.Rows[0] : null, pItemID);
					}

                }
			}
	
			// A 600px, single-row layout table with the tab strip in the left cell and the pages
			// in the right, both top-aligned.
			Table tblCont = new Table();
			tblCont.Width = new Unit("600px");
			tblCont.Attributes.Add("align", "left");
			TableRow trCont = new TableRow();
			TableCell tdTabsCont = new TableCell();
			TableCell tdPVsCont = new TableCell();
			tdTabsCont.VerticalAlign = VerticalAlign.Top;
			tdPVsCont.VerticalAlign = VerticalAlign.Top;

			tdTabsCont.Controls.Add(tbstr);
			tdPVsCont.Controls.Add(mpContent);
			trCont.Cells.Add(tdTabsCont);
			trCont.Cells.Add(tdPVsCont);
			tblCont.Rows.Add(trCont);
			// The layout reaches the placeholder only on the success path; both false returns
			// happen before this point.
			plhMultipageContent.Controls.Add(tblCont);

            // For an existing item, every rich text editor in the list is given its text again
            // from the loaded row by ColumnName. Both false returns above guarantee that
            // dt.Rows[0] exists here.
            if (pItemID != Null.NullInteger)
            {
                // The foreach casts every list entry to PortalModuleBase, including entries
                // already in the list before this call.
                foreach (PortalModuleBase ctl in pDynamicControls)
                {
                    if (ctl is UserControls.CB_ArticleRichTextEditorEdit)
                    {
                        (ctl as UserControls.CB_ArticleRichTextEditorEdit).Text = dt.Rows[0][(ctl as UserControls.CB_ArticleRichTextEditorEdit).ColumnName].ToString();
                    }

                }
            }

            // Reached for a new item, or for an existing item whose row was found.
            return true;
		}

    }
}
