/*
 * Business-layer controller for article records. Each create, update and delete method passes the
 * fields of a ZalneLix_CB_ArticlesInfo, or an ID, straight to DataProvider.Instance(). GetAll
 * turns the returned reader into info objects through CBO. Through DNN's ISearchable,
 * GetSearchItems reads the module's articles into a DataTable and builds one search item with a
 * detail URL per row. The class keeps no state of its own between calls.
 */
namespace ZalneLix.ContentBuilder.BAL
{
	#region Using Directives
	using System;
	using System.Collections;
	using System.Data;
	using DotNetNuke;
	using DotNetNuke.Entities.Modules;
	using DotNetNuke.Services.Exceptions;
  using DotNetNuke.Services.Search;
	#endregion
	/// <summary>
	/// ZalneLix_CB_Articles controller
	/// </summary>
	public class ArticleControl : PortalModuleBase, ISearchable, IPortable
		{
		/// <summary>
		/// ZalneLix_CB_Articles Add method
		/// </summary>
		/// <param name="ZalneLix_CB_Articles">ZalneLix_CB_ArticlesInfo object</param>
		public int Add(ZalneLix_CB_ArticlesInfo ZalneLix_CB_Articles)
			{
			// The provider's result goes through Convert.ToInt32, so a null result gives 0 and a
			// DBNull throws. ArticleID is not sent here; only Update and Delete take it.
			return Convert.ToInt32(DataProvider.Instance().ZalneLix_CB_ArticlesAdd(ZalneLix_CB_Articles.MagazineID, ZalneLix_CB_Articles.Title, ZalneLix_CB_Articles.Visited, ZalneLix_CB_Articles.Description, ZalneLix_CB_Articles.Body, ZalneLix_CB_Articles.BodyAuth, ZalneLix_CB_Articles.BodyHtml, ZalneLix_CB_Articles.Image, ZalneLix_CB_Articles.RequiredAuth, ZalneLix_CB_Articles.CreatedByUser, ZalneLix_CB_Articles.LastUpdated, ZalneLix_CB_Articles.UpdatedByUser, ZalneLix_CB_Articles.AuthorID, ZalneLix_CB_Articles.ArticleGUID, ZalneLix_CB_Articles.Rate1, ZalneLix_CB_Articles.Rate2, ZalneLix_CB_Articles.Rate3, ZalneLix_CB_Articles.Rate4, ZalneLix_CB_Articles.Rate5, ZalneLix_CB_Articles.Approved));
			}
		/// <summary>
		/// ZalneLix_CB_Articles Update method
		/// </summary>
		/// <param name="ZalneLix_CB_Articles">ZalneLix_CB_ArticlesInfo object</param>
		public void Update(ZalneLix_CB_ArticlesInfo ZalneLix_CB_Articles)
			{
			// Same argument order as Add with ArticleID put first. The provider call is
			// positional, so swapping two arguments of the same type, such as Rate1 and Rate2,
			// still compiles but stores wrong values.
			DataProvider.Instance().ZalneLix_CB_ArticlesUpdate(ZalneLix_CB_Articles.ArticleID, ZalneLix_CB_Articles.MagazineID, ZalneLix_CB_Articles.Title, ZalneLix_CB_Articles.Visited, ZalneLix_CB_Articles.Description, ZalneLix_CB_Articles.Body, ZalneLix_CB_Articles.BodyAuth, ZalneLix_CB_Articles.BodyHtml, ZalneLix_CB_Articles.Image, ZalneLix_CB_Articles.RequiredAuth, ZalneLix_CB_Articles.CreatedByUser, ZalneLix_CB_Articles.LastUpdated, ZalneLix_CB_Articles.UpdatedByUser, ZalneLix_CB_Articles.AuthorID, ZalneLix_CB_Articles.ArticleGUID, ZalneLix_CB_Articles.Rate1, ZalneLix_CB_Articles.Rate2, ZalneLix_CB_Articles.Rate3, ZalneLix_CB_Articles.Rate4, ZalneLix_CB_Articles.Rate5, ZalneLix_CB_Articles.Approved);
			}
		public void Delete(int ArticleID)
			{
			DataProvider.Instance().ZalneLix_CB_ArticlesDelete(ArticleID);
			}
		/// <summary>
		/// ZalneLix_CB_Articles CountAll method
		/// </summary>
		public int CountAll()
			{
			return Convert.ToInt32(DataProvider.Instance().ZalneLix_CB_ArticlesCountAll());
			}
		/// <summary>
		/// ZalneLix_CB_Articles GetAll method
		/// </summary>
		public ArrayList GetAll()
			{
			ArrayList arrResults = null;
			IDataReader dr = null;
			try
				{
				dr = DataProvider.Instance().ZalneLix_CB_ArticlesGetAll();
				// FillCollection maps each row to a new ZalneLix_CB_ArticlesInfo by matching
				// column names to property names.
				arrResults = DotNetNuke.Common.Utilities.CBO.FillCollection(dr, typeof(ZalneLix_CB_ArticlesInfo));
				}
			finally
				{
				// The finally closes the reader even when FillCollection throws, and the exception
				// still propagates. On that path the method returns nothing.
				if(dr != null)
					{
					dr.Close();
					dr.Dispose();
					dr = null;
					}
				}
			return arrResults;
			}
		public void DeleteAll()
			{
			DataProvider.Instance().ZalneLix_CB_ArticlesDeleteAll();
			}

    /// <summary>
    /// Search items are produced only when the portal has a module with the ZalneLix.CB.FullView
    /// definition that is not deleted. Otherwise an empty collection is returned, never null.
    /// </summary>
    public SearchItemInfoCollection GetSearchItems(ModuleInfo modInfo)
    {
        SearchItemInfoCollection searchItemCollection = new SearchItemInfoCollection();
        ModuleController modCtrl = new ModuleController();
        // Detail links are built only when the portal has a module with this definition that is
        // not marked deleted.
        ModuleInfo modInfoDetail = modCtrl.GetModuleByDefinition(modInfo.PortalID, "ZalneLix.CB.FullView");
        if (modInfoDetail == null) return searchItemCollection;
        if (modInfoDetail.IsDeleted) return searchItemCollection;

        System.Data.SqlClient.SqlDataReader dr = DataProvider.Instance().ContentsSelectAllSearch("", false, modInfo.ModuleID, System.DBNull.Value, 9999999, 1, "Date", System.DBNull.Value, modInfo.PortalID);
        // Copying the rows into a DataTable lets the reader be closed before the per-row work
        // below.
        DataTable dt = DotNetNuke.Common.Globals.ConvertDataReaderToDataTable(dr);
        dr.Close();
        dr = null;

        for (int i = 0; i < dt.Rows.Count; i++)
        {
            int userID = DotNetNuke.Common.Utilities.Null.NullInteger;
            DotNetNuke.Services.Search.SearchItemInfo searchItem;
            string strURL = string.Empty;

            string strDetailURL = string.Empty;

            // For ArticleID 42 and module 7, friendly URLs give "ArticleID/42/" + C_CB_MODULE_ID +
            // "/7", and otherwise "ArticleID=42&" + C_CB_MODULE_ID + "=7". strDetailURL starts
            // empty, so += acts as a plain assignment.
            if (DotNetNuke.Entities.Host.Host.UseFriendlyUrls)
            {
                strDetailURL += "ArticleID/" + dt.Rows[i]["ArticleID"] + "/" + Consts.C_CB_MODULE_ID + "/" + modInfo.ModuleID.ToString();
            }
            else
            {
                strDetailURL += "ArticleID=" + dt.Rows[i]["ArticleID"] + "&" + Consts.C_CB_MODULE_ID + "=" + modInfo.ModuleID.ToString();
            }

            strURL = strDetailURL;

            // Convert.ToInt32 throws on a DBNull CreatedByUser, so every returned row needs a
            // creator.
            userID = Convert.ToInt32(dt.Rows[i]["CreatedByUser"]);

            // Takes the title, the HTML-decoded description, the creator, CreatedDate, the module,
            // ArticleID as the key, and AuthorDescription and Body joined by one space as the
            // indexed text. The detail URL and Null.NullInteger complete the arguments.
            searchItem = new DotNetNuke.Services.Search.SearchItemInfo
                                                        (
                                                           dt.Rows[i]["Title"].ToString(),
                                                           System.Web.HttpUtility.HtmlDecode(dt.Rows[i]["Description"].ToString()),
                                                           userID,
                                                           Convert.ToDateTime(dt.Rows[i]["CreatedDate"]),
                                                           modInfo.ModuleID,
                                                           dt.Rows[i]["ArticleID"].ToString(),
                                                           dt.Rows[i]["AuthorDescription"].ToString() + " " + dt.Rows[i]["Body"].ToString(),
                                                           strURL,
                                                           DotNetNuke.Common.Utilities.Null.NullInteger
                                                        );

            searchItemCollection.Add(searchItem);
        }

        return searchItemCollection;
    }


    public string ExportModule(int moduleID)
    {
        return null;
    }

    public void ImportModule(int moduleID, string content, string version, int userId)
    {
    }

    }

}
