/*
 * Static helpers for a DotNetNuke module. Role checks pass semicolon-separated role id strings
 * around: ReturnUserRoleIds builds them, IsUserInRoles reads them, and "-1" stands for anonymous
 * or all users. Other helpers fill list boxes and drop-downs from folders, roles, enums and query
 * results, and format HTML, relative times and portal file paths. The only shared state is a
 * cached map from article and portal to tab id, stored in the ASP.NET cache and rebuilt from the
 * database by GetSingleViewTab_ByPortalIdAndArticleId.
 */
using ZalneLix.ContentBuilder.BAL;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using DotNetNuke.Common;
using DotNetNuke.Security.Roles;

using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Entities.Users;
using System.Web.UI.HtmlControls;
using DotNetNuke.Services.Localization;


namespace ZalneLix.ContentBuilder
{
    /// <summary>
    /// Summary description for Utils.
    /// </summary>
    public abstract class Utils
    {
        /// <summary>
        /// function returns the English word for numbers from one to twelve
        /// and returns number.ToString() for any other number
        /// </summary>
        public static string GetWordOfNumber(int number)
        {
            // Zero and negative numbers also go to the default, e.g. 0 gives "0" and -3 gives
            // "-3".
            switch (number)
            {
                case 1: return "One";
                case 2: return "Two";
                case 3: return "Three";
                case 4: return "Four";
                case 5: return "Five";
                case 6: return "Six";
                case 7: return "Seven";
                case 8: return "Eight";
                case 9: return "Nine";
                case 10: return "Ten";
                case 11: return "Eleven";
                case 12: return "Twelve";
                default: return number.ToString();
            }
        }

        /// <summary>
        /// Makes the Enter key in the text box click the given button. A startup script defines
        /// fnTrapKD, which checks key code 13, cancels the browser's default action and calls
        /// btn.click(). The text box's onkeydown handler passes the button to that function.
        /// </summary>
        public static void SetDefaultButton(Page page, TextBox textControl, Button defaultButton)
        {
            string _script = @"
				<SCRIPT language=""javascript"">
				<!--
				function fnTrapKD(btn, event){
					if (document.all){
						if (event.keyCode == 13){
							event.returnValue=false;
							event.cancel = true;
							btn.click();
						}
					}
					else if (document.getElementById){
						if (event.which == 13){
							event.returnValue=false;
							event.cancel = true;
							btn.click();
						}
					}
					else if(document.layers){
						if(event.which == 13){
							event.returnValue=false;
							event.cancel = true;
							btn.click();
						}
					}
				}
				// -->
				</SCRIPT>";

            // Because the script is registered under a fixed type and key, calling this for
            // several text boxes on one page emits the script block only once, while each box
            // still gets its own handler.
            page.ClientScript.RegisterStartupScript(page.GetType(), "ForceDefaultToScript", _script);
            // The button's ClientID goes into the handler unquoted, so the browser reads it as a
            // script identifier that names the element.
            textControl.Attributes.Add("onkeydown", "fnTrapKD(" + defaultButton.ClientID + ",event)");
        }

        public static string FormatImageURL(string ImageName)
        {
            string _URL = ImageName;
            try
            {
                // Any name that already contains "~" is treated as app-relative and returned
                // unchanged; otherwise it is rooted under the module folder, e.g. "img/a.png"
                // becomes "~/DesktopModules/ZalneLix.ContentBuilder/img/a.png".
                if (_URL.ToUpper().IndexOf("~") == -1)
                {
                    _URL = @"~/DesktopModules/ZalneLix.ContentBuilder/" + _URL;
                }
                return _URL;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// check if the user is a super user
        /// </summary>
        /// <param name="portalId">the portal id </param>
        /// <param name="userName">the username of the user </param>
        /// <returns>true if the user is a super user ,false if not </returns>
        public static bool UserIsSuperUser(int portalId, string userName)
        {
            bool _bIsSuperUser = false;

            // If no user with that name exists in the portal, the result stays false.
            DotNetNuke.Entities.Users.UserInfo _oUser = DotNetNuke.Entities.Users.UserController.GetUserByName(
                portalId, userName);
            if (_oUser != null)
            {
                //super user 
                _bIsSuperUser = _oUser.IsSuperUser;

            }
            return _bIsSuperUser;
        }

        /// <summary>
        /// cehck if the user is a super user 
        /// </summary>
        /// <param name="portalID">the portal id </param>
        /// <param name="userID">the user id </param>
        /// <returns>true if the user is a super user ,false if not </returns>
        public static bool UserIsSuperUser(int portalID, int userID)
        {
            // Returns false when no user has this id in the portal, as well as when the user is
            // not a super user.
            UserInfo _oUser = DotNetNuke.Entities.Users.UserController.GetUserById(portalID, userID);
            if (_oUser != null)
            {
                //super user 
                if (_oUser.IsSuperUser)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// check if user is member of any roles
        /// </summary>
        public static bool IsUserInRoles(string pSearchRolesString, int pPortalId, int pUserId)
        {
            //Check for -1 RoleId's        
            bool _bUserFound = false;
            // Only the exact string "-1;", the value ReturnUserRoleIds gives anonymous users,
            // returns true without a lookup. A string such as "-1;3;" goes through the loop, where
            // -1 is checked like any other role id.
            if (pSearchRolesString.Equals("-1;"))
                return true;

            RoleController _RoleController = new RoleController();

            //check if user is member of at least one role included in roles 
            foreach (string _StrTemp in pSearchRolesString.Split(";".ToCharArray()))
            {
                // The empty piece after the trailing ";" is skipped. For example, "3;7;" checks
                // role 3 and then role 7, and stops at the first membership found. A piece that is
                // not numeric makes Convert.ToInt32 throw.
                if (!_StrTemp.Equals(string.Empty))
                {
                    //check if user is a member
                    if (_RoleController.GetUserRole(pPortalId, pUserId, Convert.ToInt32(_StrTemp)) != null)
                    {
                        _bUserFound = true;
                        break;
                    }
                }
            }
            return _bUserFound;
        }

        /// <summary>
        /// Builds the string that IsUserInRoles reads: "-1;" for user id -1, otherwise every role
        /// id followed by ";". A user with no roles gets an empty string.
        /// </summary>
        public static string ReturnUserRoleIds(int pPortalId, int pUserId)
        {
            string _sRolesString = string.Empty;

            //-1 is for anonymous users
            if (pUserId == -1)
            {
                return "-1;";
            }

            RoleController _RoleController = new RoleController();

            //Get All Roles User Is Member Of
            ArrayList _oArrayList = _RoleController.GetUserRoles(pPortalId, pUserId);

            if (_oArrayList != null)
            {

                //Iterate through the array list and build string of roles
                foreach (UserRoleInfo _oRole in _oArrayList)
                {
                    // For roles 3 and 7 the result is "3;7;", always ending in a semicolon.
                    _sRolesString += _oRole.RoleID + ";";
                }
            }
            return _sRolesString;
        }

        /// <summary>
        /// Loads the permission ex.
        /// </summary>
        /// <param name="pPermissionName">Name of the p permission.</param>
        /// <param name="pPortalId">The p portal id.</param>
        /// <param name="pCategoryId">The p category id.</param>
        /// <returns>a semicolon delimited string of values.</returns>
        public static string LoadPermissionEx(string pPermissionName, int pPortalId, int pCategoryId)
        {
            return string.Empty;
        }

        /// <summary>
        /// Loads the permission ex.
        /// </summary>
        /// <param name="ctrl">The control.</param>
        /// <param name="pPermissionName">Name of the p permission.</param>
        /// <param name="pPortalId">The p portal id.</param>
        /// <param name="pCategoryId">The p category id.</param>
        /// <returns>a semicolon delimited string of values.</returns>
        public static string LoadPermissionEx(ZalneLix_CB_PermissionsController ctrl
            , string pPermissionName, int pPortalId, int pCategoryId)
        {
            return string.Empty;
        }
        public static string FormatText(string strHtml)
        {
            string _strResult = strHtml;

            try
            {
                // An empty string is returned unchanged. A null input makes Equals throw, and the
                // catch below then returns null.
                if (!strHtml.Equals(string.Empty))
                {
                    //First, we strip the white space
                    _strResult = HtmlUtils.StripWhiteSpace(_strResult, true);

                    //Then, we FormatText - without scripts
                    _strResult = HtmlUtils.FormatText(_strResult, false);
                }
                return _strResult;
            }
            catch (Exception)
            {

                // If either HtmlUtils call throws, the text from the last completed step is
                // returned, so the caller may get text that has been stripped of white space but
                // not formatted.
                return _strResult;
            }
        }

        /// <summary>
        /// Lists files in a physical folder, creating the folder when it does not exist, so a new
        /// folder gives a list with only the optional empty row.
        /// </summary>
        public static void BindDataFromFolder(ListBox pListBox, string pFolder, string pExtensions, bool pAddEmptyRow, int pPortalID)
        {
            if (pListBox == null || pFolder == null)
                return;

            if (pExtensions == null)
                pExtensions = "";
            pListBox.Items.Clear();
            if (pFolder != null)
            {
                DirectoryInfo _DirInfo = new DirectoryInfo(pFolder);

                if (!_DirInfo.Exists)
                {
                    Directory.CreateDirectory(_DirInfo.FullName);
                }

                // The extension filter is passed straight to GetFileList; a null filter was
                // already turned into "".
                ArrayList _lstFiles = DotNetNuke.Common.Globals.GetFileList(_DirInfo, pExtensions, false);

                ListItem _Item;
                if (pAddEmptyRow)
                {
                    _Item = new ListItem("", "");
                    pListBox.Items.Add(_Item);
                }

                foreach (FileItem _File in _lstFiles)
                {
                    // Every backslash is removed from each entry's text, so the item text and
                    // value are the same bare name.
                    string _sFilename = _File.Text.Replace(@"\", "");
                    _Item = new ListItem(_sFilename, _sFilename);
                    pListBox.Items.Add(_Item);
                }
            }

        }

        /// <summary>
        /// Binds the data from folder.
        /// </summary>
        /// <param name="pCombo">The p combo.</param>
        /// <param name="pFolder">The p folder.</param>
        /// <param name="pExtensions">A list of extensions separated by commas (dot not needed). i.e. png, jpg, mp3, mp4</param>
        /// <param name="pAddEmptyRow">if set to <c>true</c> [p add empty row].</param>
        /// <param name="pPortalID">The p portal ID.</param>
        public static void BindDataFromFolder(DropDownList pCombo, string pFolder, string pExtensions, bool pAddEmptyRow, int pPortalID)
        {
            // Unlike the ListBox overload, this one lists files through the portal-based
            // GetFileList with a folder name, and it never creates the folder.
            if (pCombo == null || pFolder == null)
                return;

            if (pExtensions == null)
                pExtensions = "";
            pCombo.Items.Clear();
            if (pFolder != null)
            {
                ArrayList _lstFiles = DotNetNuke.Common.Globals.GetFileList(pPortalID, pExtensions, false, pFolder);

                ListItem _Item;
                if (pAddEmptyRow)
                {
                    _Item = new ListItem("", "");
                    pCombo.Items.Add(_Item);
                }

                foreach (FileItem _File in _lstFiles)
                {
                    // Drops the first character of each entry's text, and uses the rest as both
                    // the item text and the value.
                    string _sFilename = _File.Text.Substring(1);
                    _Item = new ListItem(_sFilename, _sFilename);
                    pCombo.Items.Add(_Item);
                }
            }

        }



        /// <summary>
        /// Copies one column from oldTable into newTable as a string column. The first copied
        /// column creates the rows, and later calls fill those same rows by index, so the values
        /// line up row by row. A column name that does not exist in oldTable leaves newTable
        /// unchanged.
        /// </summary>
        public static void AddNewColumn(string colName, DataTable newTable, DataTable oldTable)
        {
            // Spaces in the name become three underscores, e.g. "First Name" becomes
            // "First___Name", and that form is used to find the column.
            string _stringWoSpaces = colName.Replace(" ", "___");

            //this column in oldTable doesn't exist!
            if (oldTable.Columns[_stringWoSpaces] == null)
                return;

            // If newTable already has a column with this name, Columns.Add throws.
            DataColumn _newColumn = new DataColumn(oldTable.Columns[_stringWoSpaces].ColumnName, typeof(string));
            newTable.Columns.Add(_newColumn);
            for (int _intCounter = 0; _intCounter < oldTable.Rows.Count; _intCounter++)
            {
                // A new row is added only while newTable has fewer rows than oldTable; after that,
                // the existing row at the same index is updated.
                if (newTable.Rows.Count < oldTable.Rows.Count)
                {
                    DataRow _newRow = newTable.NewRow();
                    _newRow[_stringWoSpaces] = oldTable.Rows[_intCounter][_stringWoSpaces];
                    newTable.Rows.Add(_newRow);
                }
                else
                {
                    newTable.Rows[_intCounter][_stringWoSpaces] = oldTable.Rows[_intCounter][_stringWoSpaces];
                }
            }
        }

        /// <summary>
        /// Get an arraylist of dnn_CB_Articles.ArticleId values from the reader passed.
        /// </summary>
        /// <param name="reader">An IDataReader containing the results of a SQL Query</param>
        /// <returns>An ArrayList of ArticleIds</returns>
        public static ArrayList GetArticleIDsFromDataReader(SqlDataReader reader)
        {
            // Reads the reader to its end but does not close it. A null ArticleID value makes
            // Convert.ToInt32 throw.
            ArrayList _oArticleIds = new ArrayList();

            //Loop Thru Returned datareader
            while (reader.Read())
            {
                _oArticleIds.Add(Convert.ToInt32(reader["ArticleID"]));
            }

            return _oArticleIds;
        }
        /// <summary>
        /// Selects the list box items selected.
        /// </summary>
        /// <param name="lbx">The LBX.</param>
        /// <param name="arrSel">The roles to select.</param>
        public static void SelectListBoxItemsSelected(ref ListBox lbx, string[] arrSel)
        {
            // Clears any earlier selection first, so only the ids passed in end up selected. Empty
            // ids and ids with no matching item are ignored.
            lbx.ClearSelection();
            foreach (string _sRoleId in arrSel)
            {
                if (_sRoleId != "")
                {
                    ListItem _oListItem = lbx.Items.FindByValue(_sRoleId);
                    if (_oListItem != null)
                        _oListItem.Selected = true;
                }
            }
        }

        /// <summary>
        /// Binds the portal's roles, then puts the localized "for all" item with value "-1" at
        /// position 0. That item is added even when the role list is null, and it uses the same
        /// "-1" marker the role-string helpers use.
        /// </summary>
        public static void GetRolesForListBox(ref ListBox plstBox, int portalID, string pLocalResourceFile)
        {
            RoleController _roleCtr = new RoleController();
            ArrayList _ar = _roleCtr.GetPortalRoles(portalID);
            if (_ar != null)
            {
                plstBox.DataTextField = "RoleName";
                plstBox.DataValueField = "RoleID";
                plstBox.DataSource = _ar;
                plstBox.DataBind();
            }
            //add forall roles option
            string _title = Localization.GetString("ForAllItem", pLocalResourceFile);
            ListItem _forAllItem = new ListItem(_title, "-1");
            plstBox.Items.Insert(0, _forAllItem);
        }

        /// <summary>
        /// Selects a drop down list item.
        /// </summary>
        /// <param name="ddl">The DDL.</param>
        /// <param name="val">The val.</param>
        public static void SelectDropDownListItemSelected(DropDownList ddl, string val)
        {
            ddlSelectItem(ddl, val);
        }
        /// <summary>
        /// Clears the current selection before setting the new one. If no item has the value,
        /// nothing is left selected.
        /// </summary>
        public static void ddlSelectItem(DropDownList ddl, string selVal)
        {
            ddl.ClearSelection();

            ListItem _li = ddl.Items.FindByValue(selVal);
            if (_li != null)
                _li.Selected = true;
        }

        /// <summary>
        /// Appends to the existing items rather than replacing them, so calling this twice adds
        /// every entry twice. Each item's value is the enum member name, e.g. "FileDocument", not
        /// its number.
        /// </summary>
        public static void BindContentTypes(DropDownList ddl)
        {
            ddl.Items.Add(new ListItem("Article", ContentType.Article.ToString()));
            ddl.Items.Add(new ListItem("File/Document", ContentType.FileDocument.ToString()));
            ddl.Items.Add(new ListItem("Image Gallery", ContentType.ImageGallery.ToString()));
            ddl.Items.Add(new ListItem("Link", ContentType.Link.ToString()));
            ddl.Items.Add(new ListItem("Video", ContentType.Video.ToString()));
        }

        /// <summary>
	    /// Returns the Tab ID for the module (should be one but might be more than one)
        /// </summary>       
	    /// <returns>int</returns>
        public static int GetSingleViewTab_ByPortalIdAndArticleId(int pPortalId, int pArticleId)
        {
            // Key format is article id, "::", portal id, e.g. article 42 in portal 0 gives
            // "42::0". The keys built from database rows use the same format.
            string _sKey = pArticleId + "::" + pPortalId;

            Dictionary<string, int> _ListOfTabsId = new Dictionary<string, int>();

            // With no HTTP context there is no cache to use, so the method returns -1 and does not
            // query the database.
            if (HttpContext.Current == null)
                return -1;
            if (HttpContext.Current.Cache[Consts._c_ZALNELIX_CB_SingleViewTabs] != null)
            {
                _ListOfTabsId = (Dictionary<string, int>)HttpContext.Current.Cache[Consts._c_ZALNELIX_CB_SingleViewTabs];
                if (_ListOfTabsId.ContainsKey(_sKey))
                    return _ListOfTabsId[_sKey];

                // When the cached map lacks the key, the entry is dropped and the whole map is
                // reloaded from the database. So every lookup for an unknown article costs a full
                // reload.
                HttpContext.Current.Cache.Remove(Consts._c_ZALNELIX_CB_SingleViewTabs);
                _ListOfTabsId = new Dictionary<string, int>();

                IDataReader reader = DataProvider.Instance().ZalneLix_CB_GetSingleViewTab_ByPortalIdAndArticleId();
                DataTable tabs = DotNetNuke.Common.Globals.ConvertDataReaderToDataTable(reader);
                foreach (DataRow row in tabs.Rows)
                {
                    // If the query returns the same article and portal pair more than once, the
                    // first row's TabID is kept.
                    if (!_ListOfTabsId.ContainsKey(row["ArticleId"] + "::" + row["PortalID"]))
                        _ListOfTabsId.Add(row["ArticleId"] + "::" + row["PortalID"], Convert.ToInt32(row["TabID"]));
                }

                // The map expires 60 minutes after it is built, whether or not it is used. A zero
                // sliding window means there is no sliding expiry.
                DateTime _dtCacheDateTime = DateTime.Now.AddMinutes(60);
                if (HttpContext.Current.Cache[Consts._c_ZALNELIX_CB_SingleViewTabs] == null)
                    HttpContext.Current.Cache.Add(Consts._c_ZALNELIX_CB_SingleViewTabs, _ListOfTabsId, null, _dtCacheDateTime, TimeSpan.Zero, System.Web.Caching.CacheItemPriority.High, null);

                if (_ListOfTabsId.ContainsKey(_sKey))
                    return _ListOfTabsId[_sKey];
            }
            else
            {
                IDataReader reader = DataProvider.Instance().ZalneLix_CB_GetSingleViewTab_ByPortalIdAndArticleId();
                DataTable tabs = DotNetNuke.Common.Globals.ConvertDataReaderToDataTable(reader);
                foreach (DataRow row in tabs.Rows)
                {
                    if (!_ListOfTabsId.ContainsKey(row["ArticleId"] + "::" + row["PortalID"]))
                        _ListOfTabsId.Add(row["ArticleId"] + "::" + row["PortalID"], Convert.ToInt32(row["TabID"]));
                }

                DateTime _dtCacheDateTime = DateTime.Now.AddMinutes(60);
                if (HttpContext.Current.Cache[Consts._c_ZALNELIX_CB_SingleViewTabs] == null)
                    HttpContext.Current.Cache.Add(Consts._c_ZALNELIX_CB_SingleViewTabs, _ListOfTabsId, null, _dtCacheDateTime, TimeSpan.Zero, System.Web.Caching.CacheItemPriority.High, null);

                if (_ListOfTabsId.ContainsKey(_sKey))
                    return _ListOfTabsId[_sKey];
            }
            // Returns -1 when the article has no tab in the map, even after the reload.
            return -1;
        }



        /// <summary>
        /// Measures the time from value to now and picks one localized phrase by the total number
        /// of seconds. The bands are: under a minute, an hour, two hours, a day, two days, a week,
        /// 30 days and 360 days, with years beyond that. The number is put directly in front of the
        /// resource text, so any space between them has to come from the resource.
        /// </summary>
        public static string ToTimeSinceString(System.DateTime value, string pLocalizationResourceFile)
        {
            System.TimeSpan _tspan = new System.TimeSpan(System.DateTime.Now.Ticks - value.Ticks);
            System.Double _seconds = _tspan.TotalSeconds;
            // A value in the future gives a negative span, which also falls into this first band.
            if ((_seconds < 60))
            {
                if ((_tspan.Seconds != 1))
                {
                    return (_tspan.Seconds + Localization.GetString("SecondAgo.Text", pLocalizationResourceFile));
                }
                return Localization.GetString("OneSecondAgo.Text", pLocalizationResourceFile);
            }
            if ((_seconds < 3600))
            {
                // For 90 seconds, Minutes is 1, so the result is "1" followed by the MinutesAgo
                // text.
                return (_tspan.Minutes + Localization.GetString("MinutesAgo.Text", pLocalizationResourceFile));
            }
            if ((_seconds < 7200))
            {
                return Localization.GetString("AnHourAgo.Text", pLocalizationResourceFile);
            }
            if ((_seconds < 86400))
            {
                return (_tspan.Hours + Localization.GetString("HoursAgo.Text", pLocalizationResourceFile));
            }
            if ((_seconds < 172800))
            {
                return Localization.GetString("Yesterday.Text", pLocalizationResourceFile);
            }
            if ((_seconds < 604800))
            {
                return (_tspan.Days + Localization.GetString("DaysAgo.Text", pLocalizationResourceFile));
            }
            if (((_seconds > 604800) 
                        && (_seconds < 2592000)))
            {
                // Whole weeks are floored, e.g. 20 days gives 2 and 10 days gives 1.
                System.Int32 _numberOfWeeks = System.Convert.ToInt32(System.Math.Floor((_tspan.Days / 7d)));
                if ((_numberOfWeeks > 1))
                {
                    return (_numberOfWeeks + Localization.GetString("WeeksAgo.Text", pLocalizationResourceFile));
                }
                return Localization.GetString("OneWeekAgo.Text", pLocalizationResourceFile);
            }
            if ((_seconds < 31104000))
            {
                // Whole months are 30-day blocks, rounded down: 45 days gives 1 (OneMonthAgo), and
                // 75 days gives 2 (MonthsAgo).
                System.Int32 _numberOfMonths = System.Convert.ToInt32(System.Math.Floor((_tspan.Days / 30d)));
                if ((_numberOfMonths > 1))
                {
                    return (_numberOfMonths + Localization.GetString("MonthsAgo.Text", pLocalizationResourceFile));
                }
                return Localization.GetString("OneMonthAgo.Text", pLocalizationResourceFile);
            }
            // Years are floored 365-day blocks. From 360 to 729 days the count is 0 or 1, and both
            // give OneYearAgo.
            System.Int32 _numberOfYears = System.Convert.ToInt32(System.Math.Floor((_tspan.Days / 365d)));
            if ((_numberOfYears > 1))
            {
                return (_numberOfYears + Localization.GetString("YearsAgo.Text", pLocalizationResourceFile));
            }
            return Localization.GetString("OneYearAgo.Text", pLocalizationResourceFile);
        }
       /// <summary>
       /// Strips any formatting from text
       /// </summary>
       /// <param name="source">The source.</param>
        public static string StripTagsRegex(string source)
        {
            // Needs HttpContext.Current for decoding, so calling this outside a request throws.
            if (string.IsNullOrEmpty(source))
                return string.Empty;

            // Decoding first turns encoded tags such as "&lt;b&gt;" into real tags, so the regex
            // removes them too.
            source = HttpContext.Current.Server.HtmlDecode(source);
            // The lazy pattern removes each tag separately. Because "." does not match line
            // breaks, a tag that spans lines stays in the text.
            return Regex.Replace(source, "<.*?>", string.Empty);
        }

        public static void BindLicenseMasterApplications(DropDownList ddl)
        {
            ddl.Items.Clear();
            IDataReader reader = DataProvider.Instance().ZalneLix_CB_LM_ApplicationsGet();
            DataTable _dtApplications = DotNetNuke.Common.Globals.ConvertDataReaderToDataTable(reader);
            foreach (DataRow row in _dtApplications.Rows)
            {
                ddl.Items.Add(new ListItem(row["Name"].ToString(), row["Guid"].ToString()));
            }
            ddl.Items.Insert(0, new ListItem("<none>", ""));
        }

        /// <summary>
        /// Needs a page head that runs at the server, because Page.Header is null without one. The
        /// same href added twice gives two link elements.
        /// </summary>
        public static void AddCssLinkToPageHeader(Page pPage, string href)
        {
            HtmlLink _NewLink = new HtmlLink();
            _NewLink.Href = href;
            _NewLink.Attributes.Add("rel", "stylesheet");
            _NewLink.Attributes.Add("type", "text/css");
            pPage.Header.Controls.Add(_NewLink);
        }

        /// <summary>
        /// Only "\r\n" pairs become "&lt;br/&gt;"; a lone "\n" or "\r" stays as it is. A null input
        /// throws.
        /// </summary>
        public static string ReplaceEnterToBR(string pWartosc)
        {
            return pWartosc.Replace("\r\n", @"<br/>");
        }

        /// <summary>
        /// Builds "&lt;portal home&gt;\CB\Files\fullscreen\", adding a backslash after the home
        /// path when it lacks one, and creates the folder if needed. The result always ends with a
        /// backslash.
        /// </summary>
        public static string ReturnPhotoFullscreenImagePath()
        {
            string _sBitPath = DotNetNuke.Common.Globals.GetPortalSettings().HomeDirectoryMapPath;
            if (!_sBitPath.EndsWith(@"\"))
            {
                _sBitPath += @"\";
            }
            _sBitPath += @"CB\Files\fullscreen\";

            if (!Directory.Exists(_sBitPath))
            {
                Directory.CreateDirectory(_sBitPath);
            }

            return _sBitPath;
        }

        /// <summary>
        /// Works the same way as the fullscreen path, but for the thumbnails folder.
        /// </summary>
        public static string ReturnPhotoThumbnailsImagePath()
        {
            string _sBitPath = DotNetNuke.Common.Globals.GetPortalSettings().HomeDirectoryMapPath;
            if (!_sBitPath.EndsWith(@"\"))
            {
                _sBitPath += @"\";
            }
            _sBitPath += @"CB\Files\thumbnails\";

            if (!Directory.Exists(_sBitPath))
            {
                Directory.CreateDirectory(_sBitPath);
            }

            return _sBitPath;
        }

        /// <summary>
        /// This function translate physical path to the relative path (one usable by the client)
        /// </summary>
        public static string GetVirtualPath(string physicalPath)
        {
            if (String.IsNullOrEmpty(physicalPath))
                return "";

            // MapPath("~/") gives the application root as a physical path. Removing it turns, for
            // example, "C:\site\Portals\0\a.jpg" into "Portals\0\a.jpg" when the root is
            // "C:\site\".
            string _rootPath = HttpContext.Current.Server.MapPath(@"~/");

            // The replacement is case-sensitive, so a path whose case differs from the root, or a
            // path outside the root, keeps its full physical prefix.
            physicalPath = physicalPath.Replace(_rootPath, "");
            physicalPath = physicalPath.Replace("\\", "/");
            return "http://" + DotNetNuke.Common.Globals.GetPortalSettings().PortalAlias.HTTPAlias + "/" + physicalPath;
        }
    }
}
