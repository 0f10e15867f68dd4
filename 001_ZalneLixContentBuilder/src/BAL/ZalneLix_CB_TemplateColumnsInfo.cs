namespace ZalneLix.ContentBuilder.BAL
{	
	using System;

	
	/// <summary>
	/// This is a Info object.  It is used to move data between the database and the UI.
	/// </summary>
	public class ZalneLix_CB_TemplateColumnsInfo
	{
		/// <summary>
		/// Template column definition. ColumnName is its key in the controller and in equality.
		/// </summary>
		private string mColumnName;
		private bool mIsEnabled;
		private string mColumnType;
		/// <summary>
		/// Width and Height are plain integers passed through unchanged, and no range is enforced
		/// here.
		/// </summary>
		private int mWidth;
		private int mHeight; 

	    public string ColumnName
	    {
	        get { return mColumnName; }
	        set { mColumnName = value; }
	    }
	     
	    public bool IsEnabled
	    {
	        get { return mIsEnabled; }
	        set { mIsEnabled = value; }
	    }
	     
	    public string ColumnType
	    {
	        get { return mColumnType; }
	        set { mColumnType = value; }
	    }
	     
	    public int Width
	    {
	        get { return mWidth; }
	        set { mWidth = value; }
	    }
	     
	    public int Height
	    {
	        get { return mHeight; }
	        set { mHeight = value; }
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
			
			ZalneLix_CB_TemplateColumnsInfo t = (ZalneLix_CB_TemplateColumnsInfo)obj;
			
			// String equality on the name is case-sensitive, so columns whose names differ only by
			// case are distinct.
			return mColumnName.Equals(t.ColumnName); 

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

			// Hashes the name, matching Equals.
			return mColumnName.GetHashCode() ; 

		}
		#endregion

	}

}
