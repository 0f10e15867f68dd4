/*
 * Controller for the link table between articles and external sources, where one row is the pair
 * ExternalSourceID and ArticleID. Every method forwards to DataProvider.Instance(). The readers
 * from Get and the list queries are mapped by CBO to ZalneLix_CB_ArticlesExternalSourcesInfo and
 * closed in a finally block. The two GetBy methods list the links seen from one side of the pair.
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
	#endregion

	/// <summary>
	/// ZalneLix_CB_ArticlesExternalSources controller
	/// </summary>
	public class ZalneLix_CB_ArticlesExternalSourcesController
		{
		/// <summary>
		/// ZalneLix_CB_ArticlesExternalSources Add method
		/// </summary>
		/// <param name="zalneLix_CB_ArticlesExternalSources">ZalneLix_CB_ArticlesExternalSourcesInfo object</param>
		public void Add(ZalneLix_CB_ArticlesExternalSourcesInfo zalneLix_CB_ArticlesExternalSources)
			{
			// ExternalSourceID comes before ArticleID here and in Delete and GetItem, so the two
			// ints must not be swapped. Add returns nothing, because the pair itself is the row's
			// identity.
			DataProvider.Instance().ZalneLix_CB_ArticlesExternalSourcesAdd(zalneLix_CB_ArticlesExternalSources.ExternalSourceID, zalneLix_CB_ArticlesExternalSources.ArticleID);
			}
		public void Delete(int ExternalSourceID, int ArticleID)
			{
			// Both halves of the pair are needed to remove one link; DeleteAll removes every link.
			DataProvider.Instance().ZalneLix_CB_ArticlesExternalSourcesDelete(ExternalSourceID, ArticleID);
			}
		/// <summary>
		/// ZalneLix_CB_ArticlesExternalSources Get method
		/// </summary>
		public ZalneLix_CB_ArticlesExternalSourcesInfo GetItem(int ExternalSourceID, int ArticleID)
			{
			ZalneLix_CB_ArticlesExternalSourcesInfo ZalneLix_CB_ArticlesExternalSources = null;
			IDataReader dr = null;
			try
				{
				dr = DataProvider.Instance().ZalneLix_CB_ArticlesExternalSourcesGet(ExternalSourceID, ArticleID);
				// CBO fills the object by matching column names to the property names of
				// ZalneLix_CB_ArticlesExternalSourcesInfo.
				ZalneLix_CB_ArticlesExternalSources = (ZalneLix_CB_ArticlesExternalSourcesInfo)DotNetNuke.Common.Utilities.CBO.FillObject(dr, typeof(ZalneLix_CB_ArticlesExternalSourcesInfo));
				}
			finally
				{
				if(dr != null)
					{
					// Closing in finally releases the reader even when FillObject throws.
					dr.Close();
					dr.Dispose();
					dr = null;
					}
				}
			return ZalneLix_CB_ArticlesExternalSources;
			}
		/// <summary>
		/// ZalneLix_CB_ArticlesExternalSources CountAll method
		/// </summary>
		public int CountAll()
			{
			// The provider's count goes through Convert.ToInt32, so a DBNull would throw here.
			return Convert.ToInt32(DataProvider.Instance().ZalneLix_CB_ArticlesExternalSourcesCountAll());
			}
		/// <summary>
		/// ZalneLix_CB_ArticlesExternalSources GetAll method
		/// </summary>
		public ArrayList GetAll()
			{
			ArrayList arrResults = null;
			IDataReader dr = null;
			try
				{
				dr = DataProvider.Instance().ZalneLix_CB_ArticlesExternalSourcesGetAll();
				arrResults = DotNetNuke.Common.Utilities.CBO.FillCollection(dr, typeof(ZalneLix_CB_ArticlesExternalSourcesInfo));
				}
			finally
				{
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
			DataProvider.Instance().ZalneLix_CB_ArticlesExternalSourcesDeleteAll();
			}
		/// <summary>
		/// ZalneLix_CB_ArticlesExternalSources Fill collection methods method based on ZalneLix_CB_Articles
		/// </summary>
		public ArrayList GetByZalneLix_CB_Articles(int ArticleID)
			{
			ArrayList arrResults = null;
			IDataReader dr = null;
			try
				{
				// Lists the external-source links of one article.
				dr = DataProvider.Instance().ZalneLix_CB_ArticlesExternalSourcesByZalneLix_CB_Articles(ArticleID);
				arrResults = DotNetNuke.Common.Utilities.CBO.FillCollection(dr, typeof(ZalneLix_CB_ArticlesExternalSourcesInfo));
				}
			finally
				{
				if(dr != null)
					{
					dr.Close();
					dr.Dispose();
					dr = null;
					}
				}
			return arrResults;
			}
		/// <summary>
		/// ZalneLix_CB_ArticlesExternalSources Fill collection methods method based on ZalneLix_CB_ExternalSources
		/// </summary>
		public ArrayList GetByZalneLix_CB_ExternalSources(int ExternalSourceID)
			{
			ArrayList arrResults = null;
			IDataReader dr = null;
			try
				{
				// Lists the article links of one external source, the reverse of
				// GetByZalneLix_CB_Articles.
				dr = DataProvider.Instance().ZalneLix_CB_ArticlesExternalSourcesByZalneLix_CB_ExternalSources(ExternalSourceID);
				arrResults = DotNetNuke.Common.Utilities.CBO.FillCollection(dr, typeof(ZalneLix_CB_ArticlesExternalSourcesInfo));
				}
			finally
				{
				if(dr != null)
					{
					dr.Close();
					dr.Dispose();
					dr = null;
					}
				}
			return arrResults;
			}
		}
}
