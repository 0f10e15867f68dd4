/*
 * Wraps the data provider's stored-procedure calls for external related articles, each of which
 * carries a main article id plus an image, title, description and url. Writes pass the info
 * object's fields one by one to DataProvider.Instance(). Reads take an IDataReader from it and
 * hand it to DotNetNuke's CBO, which maps columns onto ExternalRelatedArticlesInfo properties by
 * name. Each read method opens and closes its own reader, so no state is kept between calls.
 */
#region Usings

using System;
using System.Collections;
using System.Data;

using DotNetNuke.Common.Utilities;

#endregion 

namespace ZalneLix.ContentBuilder.BAL
{
    public class ExternalRelatedArticlesController : IDisposable
    {
		public Int32 Add(ExternalRelatedArticlesInfo zalneLix_CB_ExternalRelatedArticles)
		{
            // The new record's id comes back from the provider and is converted to the Int32
            // returned here; the argument's ExternalRelatedId is not passed.
            return Convert.ToInt32(DataProvider.Instance().ZalneLix_CB_ExternalRelatedArticlesAdd(zalneLix_CB_ExternalRelatedArticles.MainArticleId, zalneLix_CB_ExternalRelatedArticles.Image, zalneLix_CB_ExternalRelatedArticles.Title, zalneLix_CB_ExternalRelatedArticles.Description, zalneLix_CB_ExternalRelatedArticles.Url));
		}

		public void Update(ExternalRelatedArticlesInfo zalneLix_CB_ExternalRelatedArticles)
		{
            DataProvider.Instance().ZalneLix_CB_ExternalRelatedArticlesUpdate(zalneLix_CB_ExternalRelatedArticles.ExternalRelatedId, zalneLix_CB_ExternalRelatedArticles.MainArticleId, zalneLix_CB_ExternalRelatedArticles.Image, zalneLix_CB_ExternalRelatedArticles.Title, zalneLix_CB_ExternalRelatedArticles.Description, zalneLix_CB_ExternalRelatedArticles.Url);
		}

		public void Delete(Int32 ExternalRelatedId)
		{
            DataProvider.Instance().ZalneLix_CB_ExternalRelatedArticlesDelete(ExternalRelatedId);
		}

		public ExternalRelatedArticlesInfo GetItem(Int32 ExternalRelatedId)
		{
			ExternalRelatedArticlesInfo ex = null;
            IDataReader dr = null;
			try
			{
                dr = DataProvider.Instance().ZalneLix_CB_ExternalRelatedArticlesGet(ExternalRelatedId);
				// CBO.FillObject builds one ExternalRelatedArticlesInfo from the reader; if it
				// throws, the finally block below still closes the reader before the exception
				// leaves.
				ex = (ExternalRelatedArticlesInfo) CBO.FillObject(dr, typeof(ExternalRelatedArticlesInfo));
			}
			finally
			{
				if (dr != null) {
					dr.Close();
					dr.Dispose();
					dr = null;
				}
			}
			return ex;
		}

		public Int32 CountAll()
		{
            return Convert.ToInt32(DataProvider.Instance().ZalneLix_CB_ExternalRelatedArticlesCountAll());
		}

		public ArrayList GetAll()
		{
			ArrayList arr = null;
            IDataReader dr = null;
			try
			{
                dr = DataProvider.Instance().ZalneLix_CB_ExternalRelatedArticlesGetAll();
				arr = CBO.FillCollection(dr, typeof(ExternalRelatedArticlesInfo));
			}
			finally
			{
				if (dr != null) {
					dr.Close();
					dr.Dispose();
					dr = null;
				}
			}
			return arr;
		}

		public void DeleteAll()
		{
            DataProvider.Instance().ZalneLix_CB_ExternalRelatedArticlesDeleteAll();
		}

		public ArrayList GetAll_ByMainArticle(Int32 pMainArticleId)
		{
			ArrayList arr = null;
            IDataReader dr = null;
			try
			{
                // Same close-in-finally pattern as GetAll, but the provider call is given
                // pMainArticleId.
                dr = DataProvider.Instance().ZalneLix_CB_ExternalRelatedArticlesGet_ByMainArticle(pMainArticleId);
				arr = CBO.FillCollection(dr, typeof(ExternalRelatedArticlesInfo));
			}
			finally
			{
				if (dr != null) {
					dr.Close();
					dr.Dispose();
					dr = null;
				}
			}
			return arr;
		}


        #region "IDisposable Support"

        #region IDisposable Members

        /// <summary>
        /// Empty because the class holds no resources: every reader is closed inside the method
        /// that opened it.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion
        #endregion

    }

}
