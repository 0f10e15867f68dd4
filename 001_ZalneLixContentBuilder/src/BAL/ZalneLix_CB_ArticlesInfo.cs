/*
 * Holds one article row as private fields behind get/set properties, with no validation or
 * conversion: each setter stores its value as given and each getter returns it. Identity rests on
 * ArticleID alone, because Equals and GetHashCode both read only that field. So two objects with
 * the same ArticleID compare equal even when every other property differs. An object whose
 * properties were never set has null strings, zero ints, false bools and DateTime.MinValue dates.
 */
namespace ZalneLix.ContentBuilder.BAL
{	
	using System;

	
	/// <summary>
	/// This is a Info object.  It is used to move data between the database and the UI.
	/// </summary>
	public class ZalneLix_CB_ArticlesInfo
	{
		/// <summary>
		/// The only field read by Equals and GetHashCode. Changing it on an object already used as
		/// a key in a Hashtable or similar collection leaves the object filed under its old hash,
		/// so lookups for it then fail.
		/// </summary>
		private int mArticleID;
		private int mMagazineID;
		private string mTitle;
		private int mVisited;
		private string mDescription;
		private string mBody; 
		private string mBodyAuth;
		private bool mBodyHtml;
		private string mImage;
		private bool mRequiredAuth;
		private DateTime mCreatedDate;
		private int    mCreatedByUser;
		private DateTime mLastUpdated;
		private int    mUpdatedByUser;
		private int    mAuthorID;
		private Guid   mArticleGUID;
		/// <summary>
		/// Five separate counters, each stored and returned unchanged; this class derives no total
		/// or average from them.
		/// </summary>
		private int    mRate1;
		private int    mRate2;
		private int    mRate3;
		private int    mRate4;
		private int    mRate5;
		private bool   mApproved;
		/// <summary>
		/// The three external URL values are stored independently, and nothing here requires one to
		/// be set when another is.
		/// </summary>
		private string mExternalUrl;
		private string mExternalUrlText;
		private string mExternalUrlOpenAt;

		public string ExternalUrl
		{
			get
			{
				return mExternalUrl;
			}
			set
			{
				mExternalUrl = value;
			}
		}

		public string ExternalUrlText
		{
			get
			{
				return mExternalUrlText;
			}
			set
			{
				mExternalUrlText = value;
			}
		}

		public string ExternalUrlOpenAt
		{
			get
			{
				return mExternalUrlOpenAt;
			}
			set
			{
				mExternalUrlOpenAt = value;
			}
		}


		public int ArticleID
		{ 	 
			get
			{
				return mArticleID;
			}
			set 
			{  
				mArticleID = value;
			} 
		} 
	     
		public int MagazineID
		{ 	 
			get
			{
				return mMagazineID;
			}
			set 
			{  
				mMagazineID = value;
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
	     
		public int Visited
		{ 	 
			get
			{
				return mVisited;
			}
			set 
			{  
				mVisited = value;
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
	     
		public string Body
		{ 	 
			get
			{
				return mBody;
			}
			set 
			{  
				mBody = value;
			} 
		} 
	    
		public string BodyAuth
		{ 	 
			get
			{
				return mBodyAuth;
			}
			set 
			{  
				mBodyAuth = value;
			} 
		} 
	    
		public bool BodyHtml
		{ 	 
			get
			{
				return mBodyHtml;
			}
			set 
			{  
				mBodyHtml = value;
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
	    
		public bool RequiredAuth
		{ 	 
			get
			{
				return mRequiredAuth;
			}
			set 
			{  
				mRequiredAuth = value;
			} 
		} 
	     
		public DateTime CreatedDate
		{ 	 
			get
			{
				return mCreatedDate;
			}
			set 
			{  
				mCreatedDate = value;
			} 
		} 
	     
		public int CreatedByUser
		{ 	 
			get
			{
				return mCreatedByUser;
			}
			set 
			{  
				mCreatedByUser = value;
			} 
		} 
	     
		public DateTime LastUpdated
		{ 	 
			get
			{
				return mLastUpdated;
			}
			set 
			{  
				mLastUpdated = value;
			} 
		} 
	     
		public int UpdatedByUser
		{ 	 
			get
			{
				return mUpdatedByUser;
			}
			set 
			{  
				mUpdatedByUser = value;
			} 
		} 
	     
		public int AuthorID
		{ 	 
			get
			{
				return mAuthorID;
			}
			set 
			{  
				mAuthorID = value;
			} 
		} 
	     
		public Guid ArticleGUID
		{ 	 
			get
			{
				return mArticleGUID;
			}
			set 
			{  
				mArticleGUID = value;
			} 
		} 
	    
		public int Rate1
		{ 	 
			get
			{
				return mRate1;
			}
			set 
			{  
				mRate1 = value;
			} 
		} 
	     
		public int Rate2
		{ 	 
			get
			{
				return mRate2;
			}
			set 
			{  
				mRate2 = value;
			} 
		} 
	     
		public int Rate3
		{ 	 
			get
			{
				return mRate3;
			}
			set 
			{  
				mRate3 = value;
			} 
		} 
	     
		public int Rate4
		{ 	 
			get
			{
				return mRate4;
			}
			set 
			{  
				mRate4 = value;
			} 
		} 
	     
		public int Rate5
		{ 	 
			get
			{
				return mRate5;
			}
			set 
			{  
				mRate5 = value;
			} 
		}

		public bool Approved
		{
			get
			{
				return mApproved;
			}
			set
			{
				mApproved = value;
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
			// The exact-type test keeps Equals symmetric: an instance of a subclass never equals
			// an instance of this class, even with the same ArticleID. A null argument returns
			// false rather than throwing.
			if ( obj == null || GetType() != obj.GetType()) 
				return false;
			
			// This cast cannot fail, because the type check above has already passed.
			ZalneLix_CB_ArticlesInfo t = (ZalneLix_CB_ArticlesInfo)obj;
			
			// Only the ID is compared, so an article with ArticleID 7 and Title "A" equals one
			// with ArticleID 7 and Title "B".
			return mArticleID.Equals(t.ArticleID); 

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

			// Hashes only ArticleID to match Equals, so equal objects always share a hash code.
			// For an int, GetHashCode returns the value itself, so ArticleID 7 hashes to 7.
			return mArticleID.GetHashCode() ; 

		}
		#endregion

	}

}
