namespace ZalneLix.ContentBuilder.BAL
{	
	using System;

	
	/// <summary>
	/// This is a Info object.  It is used to move data between the database and the UI.
	/// </summary>
	public class ZalneLix_CB_PermissionsInfo
	{
		/// <summary>
		/// One permission grant for a definition, classification, portal and role. IsAllowed is the
		/// outcome and takes no part in identity.
		/// </summary>
		private int mPermDefId;
		private int mClassificationID;
		private int mPortalID;
		private int mRoleId;
		private bool mIsAllowed;
	    
		public int PermDefId
		{ 	 
			get
			{
				return mPermDefId;
			}
			set 
			{  
				mPermDefId = value;
			} 
		} 
	     
		public int ClassificationID
		{ 	 
			get
			{
				return mClassificationID;
			}
			set 
			{  
				mClassificationID = value;
			} 
		} 
	     
		public int PortalID
		{ 	 
			get
			{
				return mPortalID;
			}
			set 
			{  
				mPortalID = value;
			} 
		} 
	     
		public int RoleId
		{ 	 
			get
			{
				return mRoleId;
			}
			set 
			{  
				mRoleId = value;
			} 
		} 
	    
		public bool IsAllowed
		{ 	 
			get
			{
				return mIsAllowed;
			}
			set 
			{  
				mIsAllowed = value;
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
			
			ZalneLix_CB_PermissionsInfo t = (ZalneLix_CB_PermissionsInfo)obj;
			
			// All four keys must match. A grant and a denial for the same four keys compare equal.
			return mPermDefId.Equals(t.PermDefId) && mClassificationID.Equals(t.ClassificationID) && mPortalID.Equals(t.PortalID) && mRoleId.Equals(t.RoleId); 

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

			// XOR of four IDs. Swapping values between fields keeps the hash, so Equals decides
			// the match.
			return mPermDefId.GetHashCode()^mClassificationID.GetHashCode()^mPortalID.GetHashCode()^mRoleId.GetHashCode() ; 

		}
		#endregion

	}

}
