/*
 * Loads one subscription article by article and portal ID: the data provider returns a reader,
 * CBO.FillObject maps its row onto a CB_EmailSubscriptionsArticleInfo, and the reader is then
 * released.
 */
using System.Data;
using System.Data.SqlTypes;
using DotNetNuke.Common.Utilities;
using ZalneLix.ContentBuilder;

namespace ZalneLix.ContentBuilder.BAL {
	#region CB_EmailSubscriptionsArticlesController class
	/// <summary>
	///  Cross Cutting business logic SYSTEM 
	/// </summary>

    public class CB_EmailSubscriptionsArticlesController
	{
        public CB_EmailSubscriptionsArticleInfo GetItem(int articleID, int portalID)
		{
            CB_EmailSubscriptionsArticleInfo zalneLix_ContentBuilder_CB_EmailSubscriptionsArticles = null;
            IDataReader dr = null;

            try
            {
                dr = DataProvider.Instance().ZalneLix_CB_EmailSubscriptionsGetArticle(articleID, portalID);
                zalneLix_ContentBuilder_CB_EmailSubscriptionsArticles = (CB_EmailSubscriptionsArticleInfo)CBO.FillObject(dr, typeof(CB_EmailSubscriptionsArticleInfo));
            }

            finally
            {
                // Runs even when FillObject throws, so the reader is closed and disposed; dr is
                // still null if the provider call itself failed, hence the check.
                if (dr != null)
                {
                    dr.Close();
                    dr.Dispose();
                    dr = null;
                }
            }

            // The scheduler's article cache accepts a null result here as no matching article.
            return zalneLix_ContentBuilder_CB_EmailSubscriptionsArticles;
 		}

	}

	#endregion
}
