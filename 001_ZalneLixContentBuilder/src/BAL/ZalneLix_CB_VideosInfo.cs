namespace ZalneLix.ContentBuilder.BAL
{	
	using System;

	
	/// <summary>
	/// This is a Info object.  It is used to move data between the database and the UI.
	/// </summary>
	public class ZalneLix_CB_VideosInfo
	{
		/// <summary>
		/// Video record attached to an article through ArticleID.
		/// </summary>
		private int mVideoId;
		private int mArticleID;
		private int mUserId;
		private DateTime mDateUploaded;
		/// <summary>
		/// VideoLength is an integer with no unit given here.
		/// </summary>
		private int mVideoLength;
		private string mSourceType; 

	    public int VideoId
	    {
	        get { return mVideoId; }
	        set { mVideoId = value; }
	    }
	     
	    public int ArticleID
	    {
	        get { return mArticleID; }
	        set { mArticleID = value; }
	    }
	     
	    public int UserId
	    {
	        get { return mUserId; }
	        set { mUserId = value; }
	    }
	     
	    public DateTime DateUploaded
	    {
	        get { return mDateUploaded; }
	        set { mDateUploaded = value; }
	    }
	     
	    public int VideoLength
	    {
	        get { return mVideoLength; }
	        set { mVideoLength = value; }
	    }
	     
	    public string SourceType
	    {
	        get { return mSourceType; }
	        set { mSourceType = value; }
	    }

		/// <summary>
		/// ThumbFilename and VideoUrl are auto-properties but are still sent to the provider by the
		/// controller.
		/// </summary>
		public string ThumbFilename { get; set; }

		public string VideoUrl { get; set; }
    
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
			
			ZalneLix_CB_VideosInfo t = (ZalneLix_CB_VideosInfo)obj;
			
			// Only VideoId decides equality. Unsaved videos, which all have ID 0, compare equal.
			return mVideoId.Equals(t.VideoId); 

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

			// Matches Equals by hashing VideoId.
			return mVideoId.GetHashCode() ; 

		}
		#endregion

	}

}
