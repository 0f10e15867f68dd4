namespace ZalneLix.ContentBuilder.BAL
{	
	using System;

	
	/// <summary>
	/// This is a Info object.  It is used to move data between the database and the UI.
	/// </summary>
	public class ZalneLix_CB_ArticlesAuthorsInfo
	{
		/// <summary>
		/// Link between an article and an author. The pair of IDs is the identity.
		/// </summary>
		private int mArticleID;
		private int mAuthorID; 

	    public int ArticleID
	    {
	        get { return mArticleID; }
	        set { mArticleID = value; }
	    }
	     
	    public int AuthorID
	    {
	        get { return mAuthorID; }
	        set { mAuthorID = value; }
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
			
			ZalneLix_CB_ArticlesAuthorsInfo t = (ZalneLix_CB_ArticlesAuthorsInfo)obj;
			
			// Both IDs must match. Article 3 with author 5 does not equal article 5 with author 3.
			return mArticleID.Equals(t.ArticleID) && mAuthorID.Equals(t.AuthorID); 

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

			// XOR is symmetric, so the two swapped pairs above share a hash code but still differ
			// under Equals.
			return mArticleID.GetHashCode()^mAuthorID.GetHashCode() ; 

		}
		#endregion

	}

}
