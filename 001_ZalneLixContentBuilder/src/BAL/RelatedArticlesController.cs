/*
 * Performs the same reader-and-CBO round trips as the external-article controller, but for rows
 * that link a main article to a child article by their two ids. Add, Update and Delete pass
 * RelatedArticlesInfo fields to DataProvider.Instance(). The Get methods map an IDataReader onto
 * RelatedArticlesInfo with DotNetNuke's CBO and close the reader in a finally block. Unlike that
 * controller, it does not implement IDisposable.
 */
using System;
using System.Collections;
using System.Data;

using DotNetNuke.Common.Utilities;

namespace ZalneLix.ContentBuilder.BAL
{
    public class RelatedArticlesController
    {
        public Int32 Add(RelatedArticlesInfo zalneLix_CB_RelatedArticles)
        {
            // Only the two article ids are sent; RelatedId is not, and the provider's result is
            // converted to the Int32 returned.
            return Convert.ToInt32(DataProvider.Instance().ZalneLix_CB_RelatedArticlesAdd(zalneLix_CB_RelatedArticles.MainArticleId, zalneLix_CB_RelatedArticles.ChildArticleId));
        }

        public void Update(RelatedArticlesInfo zalneLix_CB_RelatedArticles)
        {
            DataProvider.Instance().ZalneLix_CB_RelatedArticlesUpdate(zalneLix_CB_RelatedArticles.RelatedId, zalneLix_CB_RelatedArticles.MainArticleId, zalneLix_CB_RelatedArticles.ChildArticleId);
        }

        public void Delete(Int32 relatedId)
        {
            DataProvider.Instance().ZalneLix_CB_RelatedArticlesDelete(relatedId);
        }

        public RelatedArticlesInfo GetItem(Int32 relatedId)
        {
            // Left unassigned here; the compiler accepts this because the only path to the return
            // goes through the try that assigns it, and an exception skips the return.
            RelatedArticlesInfo ex;
            IDataReader dr = null;
            try
            {
                dr = DataProvider.Instance().ZalneLix_CB_RelatedArticlesGet(relatedId);
                ex = (RelatedArticlesInfo)CBO.FillObject(dr, typeof(RelatedArticlesInfo));
            }
            finally
            {
                if (dr != null)
                {
                    dr.Close();
                    dr.Dispose();
                }
            }
            return ex;
        }

        public Int32 CountAll()
        {
            return Convert.ToInt32(DataProvider.Instance().ZalneLix_CB_RelatedArticlesCountAll());
        }

        public ArrayList GetAll()
        {
            ArrayList arr;
            IDataReader dr = null;
            try
            {
                dr = DataProvider.Instance().ZalneLix_CB_RelatedArticlesGetAll();
                arr = CBO.FillCollection(dr, typeof(RelatedArticlesInfo));
            }
            finally
            {
                if (dr != null)
                {
                    dr.Close();
                    dr.Dispose();
                }
            }
            return arr;
        }

        public void DeleteAll()
        {
            DataProvider.Instance().ZalneLix_CB_RelatedArticlesDeleteAll();
        }

        /// <summary>
        /// Looks the link up by its pair of article ids rather than by RelatedId, so a caller can
        /// find a link knowing only the two articles.
        /// </summary>
        public RelatedArticlesInfo GetItemByMainAndChildArt(Int32 pMainArticleId, Int32 pChildArticleId)
        {
            RelatedArticlesInfo ex;
            IDataReader dr = null;
            try
            {
                dr = DataProvider.Instance().ZalneLix_CB_RelatedArticlesGet_ByMainAndChildArt(pMainArticleId, pChildArticleId);
                ex = (RelatedArticlesInfo)CBO.FillObject(dr, typeof(RelatedArticlesInfo));
            }
            finally
            {
                if (dr != null)
                {
                    dr.Close();
                    dr.Dispose();
                }
            }
            return ex;
        }
    }

}
