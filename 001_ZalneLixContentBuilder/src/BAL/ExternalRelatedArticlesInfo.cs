/*
 * Holds one outside link of a main article as plain data: each property reads and writes its own
 * backing field with no checks, so nulls, empty strings, zero and negative ids are all kept as
 * given.
 */
using System;

namespace ZalneLix.ContentBuilder.BAL
{
    /// <summary>
    /// One link from a main article to an outside page, identified by ExternalRelatedId.
    /// </summary>
    public class ExternalRelatedArticlesInfo
    {
        #region "Private Variables"

        Int32 mExternalRelatedId;
        /// <summary>
        /// The article this link belongs to; nothing here checks that such an article exists.
        /// </summary>
        Int32 mMainArticleId;
        /// <summary>
        /// An image reference kept as a bare string, with no path or URL checks.
        /// </summary>
        string mImage;
        string mTitle;
        string mDescription;
        /// <summary>
        /// The outside page's address, stored as given: it is not checked or made absolute here.
        /// </summary>
        string mUrl;

        #endregion

        #region "Public Properties"

        public Int32 ExternalRelatedId
        {
            get
            {
                return mExternalRelatedId;
            }
            set
            {
                mExternalRelatedId = value;
            }
        }

        public Int32 MainArticleId
        {
            get
            {
                return mMainArticleId;
            }
            set
            {
                mMainArticleId = value;
            }
        }

        public string Image
        {
            get
            {
                return mImage;
            }
            set
            {
                mImage = value;
            }
        }

        public string Title
        {
            get
            {
                return mTitle;
            }
            set
            {
                mTitle = value;
            }
        }

        public string Description
        {
            get
            {
                return mDescription;
            }
            set
            {
                mDescription = value;
            }
        }

        public string Url
        {
            get
            {
                return mUrl;
            }
            set
            {
                mUrl = value;
            }
        }

        #endregion
    }
}
