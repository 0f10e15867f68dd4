namespace ZalneLix.ContentBuilder.BAL
{	
	using System;

	
	/// <summary>
	/// This is a Info object.  It is used to move data between the database and the UI.
	/// </summary>
	public class ZalneLix_CB_ConnectionsInfo
	{
		/// <summary>
		/// Stored connection entry. Local is a flag carried as-is.
		/// </summary>
		private int mConnectionID;
		private string mConnectionName;
		/// <summary>
		/// ConnectionString is kept as plain text in this object.
		/// </summary>
		private string mConnectionString;
		private bool mLocal;

		public int ConnectionID
		{ 	 
			get
			{
				return mConnectionID;
			}
			set 
			{  
				mConnectionID = value;
			} 
		} 
	     
		public string ConnectionName
		{ 	 
			get
			{
				return mConnectionName;
			}
			set 
			{  
				mConnectionName = value;
			} 
		} 
	     
		public string ConnectionString
		{ 	 
			get
			{
				return mConnectionString;
			}
			set 
			{  
				mConnectionString = value;
			} 
		} 
	     
		public bool Local
		{ 	 
			get
			{
				return mLocal;
			}
			set 
			{  
				mLocal = value;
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
			
			ZalneLix_CB_ConnectionsInfo t = (ZalneLix_CB_ConnectionsInfo)obj;
			
			// Identity is ConnectionID only, so an edited string on the same ID still compares
			// equal.
			return mConnectionID.Equals(t.ConnectionID); 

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

			// Uses the same ID as Equals to keep hashed lookups consistent.
			return mConnectionID.GetHashCode() ; 

		}
		#endregion

	}

}
