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
	/// ZalneLix_CB_ArticlesAuthors controller
	/// </summary>
	public class ZalneLix_CB_ArticlesAuthorsController
		{
		/// <summary>
		/// ZalneLix_CB_ArticlesAuthors Add method
		/// </summary>
		/// <param name="zalneLix_CB_ArticlesAuthors">ZalneLix_CB_ArticlesAuthorsInfo object</param>
		public void Add(ZalneLix_CB_ArticlesAuthorsInfo zalneLix_CB_ArticlesAuthors)
			{
			// A link row is identified by the ArticleID and AuthorID pair. Delete and GetItem take
			// the same pair in the same order.
			DataProvider.Instance().ZalneLix_CB_ArticlesAuthorsAdd(zalneLix_CB_ArticlesAuthors.ArticleID, zalneLix_CB_ArticlesAuthors.AuthorID);
			}
		public void Delete(int ArticleID, int AuthorID)
			{
			DataProvider.Instance().ZalneLix_CB_ArticlesAuthorsDelete(ArticleID, AuthorID);
			}
		/// <summary>
		/// ZalneLix_CB_ArticlesAuthors Get method
		/// </summary>
		public ZalneLix_CB_ArticlesAuthorsInfo GetItem(int ArticleID, int AuthorID)
			{
			ZalneLix_CB_ArticlesAuthorsInfo ZalneLix_CB_ArticlesAuthors = null;
			IDataReader dr = null;
			try
				{
				dr = DataProvider.Instance().ZalneLix_CB_ArticlesAuthorsGet(ArticleID, AuthorID);
				// CBO fills the object by matching the reader's column names to the property names
				// of ZalneLix_CB_ArticlesAuthorsInfo, so renamed columns stop being mapped.
				ZalneLix_CB_ArticlesAuthors = (ZalneLix_CB_ArticlesAuthorsInfo)DotNetNuke.Common.Utilities.CBO.FillObject(dr, typeof(ZalneLix_CB_ArticlesAuthorsInfo));
				}
			finally
				{
				// Closing in finally releases the reader and its connection even when mapping
				// throws.
				if(dr != null)
					{
					dr.Close();
					dr.Dispose();
					dr = null;
					}
				}
			return ZalneLix_CB_ArticlesAuthors;
			}
		/// <summary>
		/// ZalneLix_CB_ArticlesAuthors CountAll method
		/// </summary>
		public int CountAll()
			{
			return Convert.ToInt32(DataProvider.Instance().ZalneLix_CB_ArticlesAuthorsCountAll());
			}
		/// <summary>
		/// ZalneLix_CB_ArticlesAuthors GetAll method
		/// </summary>
		public ArrayList GetAll()
			{
			ArrayList arrResults = null;
			IDataReader dr = null;
			try
				{
				dr = DataProvider.Instance().ZalneLix_CB_ArticlesAuthorsGetAll();
				arrResults = DotNetNuke.Common.Utilities.CBO.FillCollection(dr, typeof(ZalneLix_CB_ArticlesAuthorsInfo));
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
			DataProvider.Instance().ZalneLix_CB_ArticlesAuthorsDeleteAll();
			}
		/// <summary>
		/// ZalneLix_CB_ArticlesAuthors Fill collection methods method based on ZalneLix_CB_Articles
		/// </summary>
		public ArrayList GetByZalneLix_CB_Articles(int ArticleID)
			{
			ArrayList arrResults = null;
			IDataReader dr = null;
			try
				{
				// Lists the links for one article. The next method gives the reverse view, the
				// links for one author.
				dr = DataProvider.Instance().ZalneLix_CB_ArticlesAuthorsByZalneLix_CB_Articles(ArticleID);
				arrResults = DotNetNuke.Common.Utilities.CBO.FillCollection(dr, typeof(ZalneLix_CB_ArticlesAuthorsInfo));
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
		/// ZalneLix_CB_ArticlesAuthors Fill collection methods method based on ZalneLix_CB_AuthorInfo
		/// </summary>
		public ArrayList GetByZalneLix_CB_AuthorInfo(int AuthorID)
			{
			ArrayList arrResults = null;
			IDataReader dr = null;
			try
				{
				// Filters on AuthorID only, so one author's links across all articles come back
				// together.
				dr = DataProvider.Instance().ZalneLix_CB_ArticlesAuthorsByZalneLix_CB_AuthorInfo(AuthorID);
				arrResults = DotNetNuke.Common.Utilities.CBO.FillCollection(dr, typeof(ZalneLix_CB_ArticlesAuthorsInfo));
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
