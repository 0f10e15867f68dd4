/*
 * Moves ZalneLix_CB_TemplateColumnsInfo objects between callers and the DataProvider singleton,
 * keeping no state between calls. Rows are addressed by the string ColumnName rather than a
 * numeric ID: Delete and GetItem take only a ColumnName, and Update passes ColumnName first,
 * followed by the other values. Reads map reader columns onto properties through CBO and close the
 * reader in a finally block.
 */
namespace ZalneLix.ContentBuilder.BAL
{
	using System;
	using System.Data;
	using System.Collections;
	using DotNetNuke;
	using DotNetNuke.Common.Utilities;	


public class ZalneLix_CB_TemplateColumnsController
{
	#region "Public Methods"

		/// <summary>
		/// Unlike Add in the files, templates and videos controllers, this Add returns nothing,
		/// because the caller already supplies the key in ColumnName.
		/// </summary>
		public void Add(ZalneLix_CB_TemplateColumnsInfo zalneLix_CB_TemplateColumns) 
		{
			DataProvider.Instance().ZalneLix_CB_TemplateColumnsAdd(zalneLix_CB_TemplateColumns.ColumnName, zalneLix_CB_TemplateColumns.IsEnabled, zalneLix_CB_TemplateColumns.ColumnType, zalneLix_CB_TemplateColumns.Width, zalneLix_CB_TemplateColumns.Height); 
		} 


		public void Update(ZalneLix_CB_TemplateColumnsInfo zalneLix_CB_TemplateColumns) 
		{
			DataProvider.Instance().ZalneLix_CB_TemplateColumnsUpdate(zalneLix_CB_TemplateColumns.ColumnName, zalneLix_CB_TemplateColumns.IsEnabled, zalneLix_CB_TemplateColumns.ColumnType, zalneLix_CB_TemplateColumns.Width, zalneLix_CB_TemplateColumns.Height); 
		} 


		public void Delete(string ColumnName) 
		{
			DataProvider.Instance().ZalneLix_CB_TemplateColumnsDelete(ColumnName); 
		} 


		public ZalneLix_CB_TemplateColumnsInfo GetItem(string ColumnName) 
		{
			ZalneLix_CB_TemplateColumnsInfo  zalneLix_CB_TemplateColumnsInfo = null;
			// Kept outside the try so that the finally block can close it. It is still null if the
			// provider call throws.
			IDataReader dr = null;

			try
			{
				 dr = DataProvider.Instance().ZalneLix_CB_TemplateColumnsGet(ColumnName);
				 zalneLix_CB_TemplateColumnsInfo = (ZalneLix_CB_TemplateColumnsInfo) CBO.FillObject(dr, typeof(ZalneLix_CB_TemplateColumnsInfo));
			}
			finally
			{
				// Closes the reader both on success and when FillObject throws.
				if(dr != null) { dr.Close();dr.Dispose();dr = null; }
			}
			return zalneLix_CB_TemplateColumnsInfo;
		} 


		public int CountAll() 
		{
			return Convert.ToInt32(DataProvider.Instance().ZalneLix_CB_TemplateColumnsCountAll()); 
		} 


		/// <summary>
		/// Returns an untyped ArrayList whose items are ZalneLix_CB_TemplateColumnsInfo objects.
		/// </summary>
		public ArrayList GetAll() 
		{
			ArrayList arrayZalneLix_CB_TemplateColumnsInfo  = null;
			IDataReader dr = null;

			try
			{
				dr = DataProvider.Instance().ZalneLix_CB_TemplateColumnsGetAll();
				arrayZalneLix_CB_TemplateColumnsInfo = CBO.FillCollection(dr, typeof(ZalneLix_CB_TemplateColumnsInfo));
			}
			finally
			{
				if(dr != null) { dr.Close();dr.Dispose();dr = null; }
			}
			return arrayZalneLix_CB_TemplateColumnsInfo;
		} 
		


		public void DeleteAll() 
		{
			DataProvider.Instance().ZalneLix_CB_TemplateColumnsDeleteAll(); 
		} 


	#endregion
	}
}
