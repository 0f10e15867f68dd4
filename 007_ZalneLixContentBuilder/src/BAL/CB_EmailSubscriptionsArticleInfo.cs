/*
 * Holds one article row for subscription e-mails as a plain property bag that CBO.FillObject fills
 * by matching reader columns to property names. Equality and hashing use ArticleID alone, so two
 * instances with the same article ID but different PortalID or Title count as equal.
 */
using System;

namespace ZalneLix.ContentBuilder.BAL
{
    /// <summary>
    /// Object representation of the table [ZalneLix_CB_EmailSubscriptionsArticles]. 
    /// </summary>
    public class CB_EmailSubscriptionsArticleInfo
    {

        #region Private Members

        private int mArticleID;
        private int mPortalID;
        private string mTitle;
        private string mDescription;
        private DateTime mCreatedDate;
        private string mLink;
        
        #region Public Properties

        public int ArticleID
        {
            get { return mArticleID; }
            set { mArticleID = value; }
        }

        public int PortalID
        {
            get { return mPortalID; }
            set { mPortalID = value; }
        }

        public string Title
        {
            get { return mTitle; }
            set { mTitle = value; }
        }

        public string Description
        {
            get { return mDescription; }
            set { mDescription = value; }
        }

        public DateTime CreatedDate
        {
            get { return mCreatedDate; }
            set { mCreatedDate = value; }
        }

        public string Link
        {
            get { return mLink; }
            set { mLink = value; }
        }

        #endregion


        #endregion

        /// <summary>
        /// Returns false for null or any object whose runtime type is not exactly this type, then
        /// compares ArticleID only; every other field is ignored.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
                return false;

            //cast it
            CB_EmailSubscriptionsArticleInfo test = (CB_EmailSubscriptionsArticleInfo)obj;

            //compare and return
            return mArticleID.Equals(test.ArticleID);

        }

        /// <summary>
        /// Hashes the same single key that Equals compares, so equal objects always share a hash
        /// code and the type behaves as a Hashtable key.
        /// </summary>
        public override int GetHashCode()
        {
            //xor the hashes
            return mArticleID.GetHashCode();
        }

    }
}
