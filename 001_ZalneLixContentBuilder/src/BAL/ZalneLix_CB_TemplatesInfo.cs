namespace ZalneLix.ContentBuilder.BAL
{	
	using System;

	
	/// <summary>
	/// This is a Info object.  It is used to move data between the database and the UI.
	/// </summary>
	public class ZalneLix_CB_TemplatesInfo
	{
		/// <summary>
		/// Template record. TemplateID comes from the database when the template is added.
		/// </summary>
		private int mTemplateID;
		private string mTemplateName;
		private string mTemplateDescription;
		/// <summary>
		/// TemplateBody is stored and returned as an opaque string.
		/// </summary>
		private string mTemplateBody;

        public int TemplateID
        {
            get { return mTemplateID; }
            set { mTemplateID = value; }
        }
        
        public string TemplateName
        {
            get { return mTemplateName; }
            set { mTemplateName = value; }
        }
         
        public string TemplateDescription
        {
            get { return mTemplateDescription; }
            set { mTemplateDescription = value; }
        }
         
        public string TemplateBody
        {
            get { return mTemplateBody; }
            set { mTemplateBody = value; }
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
			
			ZalneLix_CB_TemplatesInfo t = (ZalneLix_CB_TemplatesInfo)obj;
			
			// Equality uses TemplateID only. Two unsaved templates with the same default ID of 0
			// compare equal.
			return mTemplateID.Equals(t.TemplateID); 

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

			// Same single field as Equals.
			return mTemplateID.GetHashCode() ; 

		}
		#endregion

	}

}
