namespace ZalneLix.ContentBuilder.BAL
{	
	using System;

	
	/// <summary>
	/// This is a Info object.  It is used to move data between the database and the UI.
	/// </summary>
	public class ZalneLix_CB_Permissions_DefinitionsInfo
	{
		/// <summary>
		/// Permission definition. PermDefId is the key and PermissionName is descriptive.
		/// </summary>
		private int mPermDefId;
		private string mPermissionName;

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
	     
		public string PermissionName
		{ 	 
			get
			{
				return mPermissionName;
			}
			set 
			{  
				mPermissionName = value;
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
			
			ZalneLix_CB_Permissions_DefinitionsInfo t = (ZalneLix_CB_Permissions_DefinitionsInfo)obj;
			
			// Equality uses the ID only, not the name.
			return mPermDefId.Equals(t.PermDefId); 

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

			// Consistent with Equals: a hash of PermDefId alone.
			return mPermDefId.GetHashCode() ; 

		}
		#endregion

	}

}
