namespace ZalneLix.ContentBuilder.BAL
{	
	using System;

	
	/// <summary>
	/// This is a Info object.  It is used to move data between the database and the UI.
	/// </summary>
	public class ZalneLix_CB_ExternalSourcesInfo
	{
		/// <summary>
		/// External source definition, which points to a connection through ConnectionID.
		/// </summary>
		private int mExternalSourceID;
		private string mSourceName;
		private string mSourceDescription;
		/// <summary>
		/// SourceDefinition is stored as an opaque string.
		/// </summary>
		private string mSourceDefinition;
		private int mConnectionID;

		public int ExternalSourceID
		{ 	 
			get
			{
				return mExternalSourceID;
			}
			set 
			{  
				mExternalSourceID = value;
			} 
		} 
	     
		public string SourceName
		{ 	 
			get
			{
				return mSourceName;
			}
			set 
			{  
				mSourceName = value;
			} 
		} 
	     
		public string SourceDescription
		{ 	 
			get
			{
				return mSourceDescription;
			}
			set 
			{  
				mSourceDescription = value;
			} 
		} 
	     
		public string SourceDefinition
		{ 	 
			get
			{
				return mSourceDefinition;
			}
			set 
			{  
				mSourceDefinition = value;
			} 
		} 
	     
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
			
			ZalneLix_CB_ExternalSourcesInfo t = (ZalneLix_CB_ExternalSourcesInfo)obj;
			
			// Only ExternalSourceID decides equality. The name, definition and connection are
			// ignored.
			return mExternalSourceID.Equals(t.ExternalSourceID); 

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

			// Must stay in step with Equals, which uses the same single ID.
			return mExternalSourceID.GetHashCode() ; 

		}
		#endregion

	}

}
