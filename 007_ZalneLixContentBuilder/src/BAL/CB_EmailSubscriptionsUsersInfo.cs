/*
 * A single subscription row linking a user, within a portal and module, to one classification ID.
 */
using System;
using DotNetNuke;
using DotNetNuke.Common.Utilities;

namespace ZalneLix.ContentBuilder.BAL {
	/// <summary>
	/// Object representation of the table [ZalneLix_CB_EmailSubscriptionsUsers]. 
	/// </summary>
    public class CB_EmailSubscriptionsUsersInfo
    {

        #region Private Members

        private int mPortalID;
        private int mModuleID;
        private int mUserID;
        private int mClassificationID;
    #endregion
	#region Public Properties
        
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

        #endregion

        /// <summary>
        /// Identity is the user and classification pair; PortalID and ModuleID are ignored, so the
        /// same user subscribed to one classification in two modules gives equal objects.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
                return false;

            //cast it
            CB_EmailSubscriptionsUsersInfo test = (CB_EmailSubscriptionsUsersInfo)obj;

            //compare and return
            return mUserID.Equals(test.UserID) && mClassificationID.Equals(test.ClassificationID);

        }

        /// <summary>
        /// XOR of the two hashes; since an int hashes to itself, UserID 5 and ClassificationID 3
        /// give 5 ^ 3 = 6, and the swapped pair (3, 5) gets the same hash while still being unequal
        /// under Equals.
        /// </summary>
        public override int GetHashCode()
        {
            //xor the hashes
            return mUserID.GetHashCode() ^ mClassificationID.GetHashCode();
        }

	}

}
