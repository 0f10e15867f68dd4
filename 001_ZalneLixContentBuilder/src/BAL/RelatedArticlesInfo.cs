/*
 * Holds one main-to-child article link as three integer ids, filled by CBO from reader columns
 * named like the properties.
 */
using System;

namespace ZalneLix.ContentBuilder.BAL
{
    public class RelatedArticlesInfo
    {
        #region "Private Variables"

        Int32 mRelatedId;
        Int32 mMainArticleId;
        Int32 mChildArticleId;

        #endregion

        #region "Public Properties"

        public Int32 RelatedId
        {
            get
            {
                return mRelatedId;
            }
            set
            {
                mRelatedId = value;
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

        public Int32 ChildArticleId
        {
            get
            {
                return mChildArticleId;
            }
            set
            {
                mChildArticleId = value;
            }
        }


        /// <summary>
        /// Equality rests on RelatedId alone. Two objects with RelatedId 5 match even if their
        /// article ids differ, and two new objects both left at the default 0 also match. A
        /// subclass instance never equals a base one.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || this.GetType() != obj.GetType())
            {
                return false;
            }
            var rel = (RelatedArticlesInfo)obj;
            return mRelatedId.Equals(rel.RelatedId);
        }

        /// <summary>
        /// Hashes the same single field that Equals compares, so equal objects share a hash.
        /// </summary>
        public override int GetHashCode()
        {
            return mRelatedId.GetHashCode();
        }

        #endregion
    }

}
