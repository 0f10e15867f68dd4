namespace ZalneLix.ContentBuilder.BAL
{	
	using System;

	
	/// <summary>
	/// This is a Info object.  It is used to move data between the database and the UI.
	/// </summary>
	public class ZalneLix_CB_ArticlesExternalSourcesInfo
	{
		/// <summary>
		/// Link between an article and an external source. The pair of IDs is the identity.
		/// </summary>
		private int mExternalSourceID;
		private int mArticleID; 

	    public int ExternalSourceID
	    {
	        get { return mExternalSourceID; }
	        set { mExternalSourceID = value; }
	    }
	     
	    public int ArticleID
	    {
	        get { return mArticleID; }
	        set { mArticleID = value; }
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
			
			ZalneLix_CB_ArticlesExternalSourcesInfo t = (ZalneLix_CB_ArticlesExternalSourcesInfo)obj;
			
			// Both IDs must match for two links to be equal.
			return mExternalSourceID.Equals(t.ExternalSourceID) && mArticleID.Equals(t.ArticleID); 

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

			// XOR of the two IDs; equal IDs give 0, for example 7^7 = 0.
			return mExternalSourceID.GetHashCode()^mArticleID.GetHashCode() ; 

		}
		#endregion

	}

}
