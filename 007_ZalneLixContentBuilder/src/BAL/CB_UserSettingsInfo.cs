/*
 * Holds a user's chosen e-mail format. The scheduler compares it with the "HTML" constant in
 * CB_EmailConsts, and any other value, including "Text", is sent as plain text.
 */
using System;

namespace ZalneLix.ContentBuilder.BAL
{
    public class CB_UserSettingsInfo
    {

        #region Private Members

        private int mUserID;
        private string mEmailFormat;

        #endregion
        #region Public Properties

        public int UserID
        {
            get { return mUserID; }
            set { mUserID = value; }
        }

        public string EmailFormat
        {
            get { return mEmailFormat; }
            set { mEmailFormat = value; }
        }

        #endregion

        /// <summary>
        /// Two settings objects for the same UserID are equal whatever their EmailFormat; the hash
        /// uses the same key.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
                return false;

            //cast it
            CB_UserSettingsInfo test = (CB_UserSettingsInfo)obj;

            //compare and return
            return mUserID.Equals(test.UserID);

        }

        public override int GetHashCode()
        {
            //xor the hashes
            return mUserID.GetHashCode();
        }

    }
}
