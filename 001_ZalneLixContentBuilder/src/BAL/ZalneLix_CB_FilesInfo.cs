namespace ZalneLix.ContentBuilder.BAL
{	
	using System;

	
	/// <summary>
	/// This is a Info object.  It is used to move data between the database and the UI.
	/// </summary>
	public class ZalneLix_CB_FilesInfo
	{
		/// <summary>
		/// Attached-file record. ArticleId links it to an article, and FileId comes from the
		/// database on insert.
		/// </summary>
		private int mFileId;
		private int mArticleId;
		private int mUserId;
		private string mFilename;
		/// <summary>
		/// DateAdded and DateUpdated default to DateTime.MinValue if they are never set.
		/// </summary>
		private DateTime mDateAdded;
		private DateTime mDateUpdated;
		/// <summary>
		/// ViewCount is stored as given. Nothing here increments it.
		/// </summary>
		private int mViewCount;
		private string mTitle;
		private string mDescription;
		/// <summary>
		/// ContentLength is an int, so values above int.MaxValue (2,147,483,647) cannot be held.
		/// </summary>
		private int mContentLength;
		private bool mIsApproved;
		/// <summary>
		/// CreatedBy is kept separately from UserId, and both are passed to the provider.
		/// </summary>
		private int mCreatedBy;
	    
		public int FileId
		{ 	 
			get
			{
				return mFileId;
			}
			set 
			{  
				mFileId = value;
			} 
		} 
	     
		public int ArticleId
		{ 	 
			get
			{
				return mArticleId;
			}
			set 
			{  
				mArticleId = value;
			} 
		} 
	     
		public int UserId
		{ 	 
			get
			{
				return mUserId;
			}
			set 
			{  
				mUserId = value;
			} 
		} 
	     
		public string Filename
		{ 	 
			get
			{
				return mFilename;
			}
			set 
			{  
				mFilename = value;
			} 
		} 
	     
		public DateTime DateAdded
		{ 	 
			get
			{
				return mDateAdded;
			}
			set 
			{  
				mDateAdded = value;
			} 
		} 
	     
		public DateTime DateUpdated
		{ 	 
			get
			{
				return mDateUpdated;
			}
			set 
			{  
				mDateUpdated = value;
			} 
		} 
	     
		public int ViewCount
		{ 	 
			get
			{
				return mViewCount;
			}
			set 
			{  
				mViewCount = value;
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
	     
		public int ContentLength
		{ 	 
			get
			{
				return mContentLength;
			}
			set 
			{  
				mContentLength = value;
			} 
		} 
	     
		public bool IsApproved
		{ 	 
			get
			{
				return mIsApproved;
			}
			set 
			{  
				mIsApproved = value;
			} 
		} 
	     
		public int CreatedBy
		{ 	 
			get
			{
				return mCreatedBy;
			}
			set 
			{  
				mCreatedBy = value;
			} 
		} 

	    
		#region Equals Implementation

		///<summary> 
		///Determines whether the specified System.Object is equal to the current System.Object
		///</summary> 
		///<returns> 
		///true if the specified System.Object is equal to the current System.Object; otherwise, false.
		///</returns> 
		///<parameter name="obj">The System.Object to compare with the current System.Object.</parameter> 
		public override bool Equals(object obj) 
		{ 
			if ( obj == null || GetType() != obj.GetType()) 
				return false;
			
			ZalneLix_CB_FilesInfo t = (ZalneLix_CB_FilesInfo)obj;
			
			// Equality uses FileId alone. New files with ID 0 all compare equal until they are
			// saved.
			return mFileId.Equals(t.FileId); 

		} 

		#endregion

		#region GetHashCode Implementation

		///<summary> 
		///Serves as a hash function for a particular type.
		///</summary> 
		///<returns> 
		///A hash code for the current System.Object.
		///</returns> 

		public override int GetHashCode() 
		{ 

			// Hashes FileId, keeping hashed collections consistent with Equals.
			return mFileId.GetHashCode() ; 

		}
		#endregion

	}

}
