/*
 * Holds one author record as plain properties that CBO fills by name from data readers and that
 * the controller unpacks for Add and Update. Its identity is the AuthorID alone.
 */
using System; 
 
 
namespace ZalneLix.ContentBuilder.BAL 
{ 
	public class ZalneLix_CB_AuthorInfoInfo 
	{ 
		#region Private Members 
		 
		private int mAuthorID; 
		/// <summary>
		/// String fields start as null, so an object built in code but never filled keeps null
		/// rather than empty values.
		/// </summary>
		private string mFirstName = null; 
		private string mLastName = null; 
		private string mPhotoFilePath = null; 
		private string mDescription = null; 
		private string mHomePage = null; 
		private string mEmail = null; 
		private string mShortBiography = null; 
        private int mUserId;
		#endregion 
 
		#region Public Properties 
		 
		public int AuthorID 
		{ 
			get { return mAuthorID; } 
			set { mAuthorID = value; } 
		} 
 
		public string FirstName 
		{ 
			get { return mFirstName; } 
			set { mFirstName = value; } 
		} 
 
		public string LastName 
		{ 
			get { return mLastName; } 
			set { mLastName = value; } 
		} 
 
		public string PhotoFilePath 
		{ 
			get { return mPhotoFilePath; } 
			set { mPhotoFilePath = value; } 
		} 
 
		public string Description 
		{ 
			get { return mDescription; } 
			set { mDescription = value; } 
		} 
 
		public string HomePage 
		{ 
			get { return mHomePage; } 
			set { mHomePage = value; } 
		} 
 
		public string Email 
		{ 
			get { return mEmail; } 
			set { mEmail = value; } 
		} 
 
		public string ShortBiography 
		{ 
			get { return mShortBiography; } 
			set { mShortBiography = value; } 
		}

        public int UserId
        {
            get { return mUserId; }
            set { mUserId = value; }
        }

		#endregion 
 
		#region Equatable Implementation 
		 
        /// <summary>
        /// Two objects are equal when their runtime types match and their AuthorIDs match, whatever
        /// their names or email. For example, two unsaved objects that both have AuthorID 0 compare
        /// equal.
        /// </summary>
        public override bool Equals(Object obj)  
        { 
        	if(obj == null || this.GetType() != obj.GetType())  
			{
				return false; 
			} 
			 
			ZalneLix_CB_AuthorInfoInfo target = (ZalneLix_CB_AuthorInfoInfo)obj; 
			return mAuthorID.Equals(target.AuthorID);
        } 
 
        public override int GetHashCode()  
        { 
            // Hashing only AuthorID keeps the hash consistent with Equals, so equal authors land
            // in the same bucket.
            return mAuthorID.GetHashCode() ; 
        } 
        #endregion 
		 
	}     
} 
