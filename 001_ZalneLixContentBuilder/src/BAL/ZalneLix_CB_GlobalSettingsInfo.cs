namespace ZalneLix.ContentBuilder.BAL
{	
	using System;

	
	/// <summary>
	/// This is a Info object.  It is used to move data between the database and the UI.
	/// </summary>
	public class ZalneLix_CB_GlobalSettingsInfo
	{
		/// <summary>
		/// Name/value pair for a global setting. SettingName is the key.
		/// </summary>
		private string mSettingName;
		private string mSettingValue;
	    
		public string SettingName
		{ 	 
			get
			{
				return mSettingName;
			}
			set 
			{  
				mSettingName = value;
			} 
		} 
	     
		public string SettingValue
		{ 	 
			get
			{
				return mSettingValue;
			}
			set 
			{  
				mSettingValue = value;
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
			
			ZalneLix_CB_GlobalSettingsInfo t = (ZalneLix_CB_GlobalSettingsInfo)obj;
			
			// The comparison is case-sensitive ordinal string equality on the name, and the value
			// is ignored.
			return mSettingName.Equals(t.SettingName); 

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

			// The hash comes from the name alone, matching Equals.
			return mSettingName.GetHashCode() ; 

		}
		#endregion

	}

}
