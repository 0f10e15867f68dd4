/*
 * One queued e-mail entry: which user of which portal and module is to be told about which
 * article, under which classification, with a creation date. The scheduler walks a list of these
 * in the order the provider returns them and merges consecutive entries with the same portal,
 * module and user into one message, so that order decides how mail is grouped. Equality and
 * hashing use EmailID alone.
 */
using System;

namespace ZalneLix.ContentBuilder.BAL
{
    /// <summary>
    /// Object representation of the table [ZalneLix_CB_EmailSubscriptionsToSend]. 
    /// </summary>
    public class CB_EmailSubscriptionsToSendInfo
    {

        #region Private Members

        private int mEmailID;
        private int mPortalID;
        private int mModuleID;
        private int mUserID;
        private int mClassificationID;
        private int mArticleID;
        private DateTime mCreationDate;
        #endregion
        #region Public Properties

        public int EmailID
        {
            get { return mEmailID; }
            set { mEmailID = value; }
        }

        public int PortalID
        {
            get { return mPortalID; }
            set { mPortalID = value; }
        }


        public int ModuleID
        {
            get { return mModuleID; }
            set { mModuleID = value; }
        }


        public int UserID
        {
            get { return mUserID; }
            set { mUserID = value; }
        }


        public int ClassificationID
        {
            get { return mClassificationID; }
            set { mClassificationID = value; }
        }


        public int ArticleID
        {
            get { return mArticleID; }
            set { mArticleID = value; }
        }

        public DateTime CreationDate
        {
            get { return mCreationDate; }
            set { mCreationDate = value; }
        }


        #endregion

        /// <summary>
        /// Needs an exact runtime type match; two entries with the same EmailID are equal even when
        /// their other fields differ.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
                return false;

            //cast it
            CB_EmailSubscriptionsToSendInfo test = (CB_EmailSubscriptionsToSendInfo)obj;

            //compare and return
            return mEmailID.Equals(test.EmailID);

        }

        public override int GetHashCode()
        {
            //xor the hashes
            return mEmailID.GetHashCode();
        }

    }
}
