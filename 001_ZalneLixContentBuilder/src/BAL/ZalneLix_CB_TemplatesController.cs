/*
 * Passes ZalneLix_CB_TemplatesInfo objects to and from the DataProvider singleton, keeping no
 * state between calls. Add sends the name, description and body and returns the provider's result
 * as an Int32, while Update also sends TemplateID to pick the row. Reads hand an IDataReader to
 * CBO, which fills properties from columns of the same name, and close the reader in a finally
 * block.
 */
namespace ZalneLix.ContentBuilder.BAL
{
	using System;
	using System.Data;
	using System.Collections;
	using DotNetNuke;
	using DotNetNuke.Common.Utilities;	


public class ZalneLix_CB_TemplatesController
{
	#region "Public Methods"

		#region Sql 
		public Int32 Add(ZalneLix_CB_TemplatesInfo zalneLix_CB_Templates) 
		{
			return Convert.ToInt32(DataProvider.Instance().ZalneLix_CB_TemplatesAdd(zalneLix_CB_Templates.TemplateName, zalneLix_CB_Templates.TemplateDescription, zalneLix_CB_Templates.TemplateBody)); 
		} 


		public void Update(ZalneLix_CB_TemplatesInfo zalneLix_CB_Templates) 
		{
			DataProvider.Instance().ZalneLix_CB_TemplatesUpdate(zalneLix_CB_Templates.TemplateID, zalneLix_CB_Templates.TemplateName, zalneLix_CB_Templates.TemplateDescription, zalneLix_CB_Templates.TemplateBody); 
		} 


		public void Delete(Int32 TemplateID) 
		{
			DataProvider.Instance().ZalneLix_CB_TemplatesDelete(TemplateID); 
		} 


		public ZalneLix_CB_TemplatesInfo GetItem(Int32 TemplateID) 
		{
			ZalneLix_CB_TemplatesInfo  zalneLix_CB_TemplatesInfo = null;
			// Declared before the try so that the finally block can close it. The finally block
			// checks it for null because the provider call may throw before it is assigned.
			IDataReader dr = null;

			try
			{
				 dr = DataProvider.Instance().ZalneLix_CB_TemplatesGet(TemplateID);
				 zalneLix_CB_TemplatesInfo = (ZalneLix_CB_TemplatesInfo) CBO.FillObject(dr, typeof(ZalneLix_CB_TemplatesInfo));
			}
			finally
			{
				if(dr != null) { dr.Close();dr.Dispose();dr = null; }
			}
			return zalneLix_CB_TemplatesInfo;
		} 


		public int CountAll() 
		{
			return Convert.ToInt32(DataProvider.Instance().ZalneLix_CB_TemplatesCountAll()); 
		} 


		/// <summary>
		/// Returns an untyped ArrayList of ZalneLix_CB_TemplatesInfo objects.
		/// </summary>
		public ArrayList GetAll() 
		{
			ArrayList arrayZalneLix_CB_TemplatesInfo  = null;
			IDataReader dr = null;

			try
			{
				dr = DataProvider.Instance().ZalneLix_CB_TemplatesGetAll();
				// Builds one ZalneLix_CB_TemplatesInfo for each row the reader yields.
				arrayZalneLix_CB_TemplatesInfo = CBO.FillCollection(dr, typeof(ZalneLix_CB_TemplatesInfo));
			}
			finally
			{
				if(dr != null) { dr.Close();dr.Dispose();dr = null; }
			}
			return arrayZalneLix_CB_TemplatesInfo;
		} 
		


		public void DeleteAll() 
		{
			DataProvider.Instance().ZalneLix_CB_TemplatesDeleteAll(); 
		} 



		#endregion

	#endregion
	
}
}
