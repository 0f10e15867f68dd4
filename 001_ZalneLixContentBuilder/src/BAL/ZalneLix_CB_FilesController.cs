/*
 * Passes ZalneLix_CB_FilesInfo objects to and from the DataProvider singleton, which every method
 * fetches through DataProvider.Instance(); the class keeps no state of its own. Writes unpack the
 * info object into positional arguments. Reads take an IDataReader from the provider and let
 * DotNetNuke's CBO map its columns onto ZalneLix_CB_FilesInfo properties by matching names.
 */
namespace ZalneLix.ContentBuilder.BAL
{
	using System;
	using System.Data;
	using System.Collections;
	using DotNetNuke;
	using DotNetNuke.Common.Utilities;	


public class ZalneLix_CB_FilesController
{
	#region "Public Methods"


		/// <summary>
		/// Sends every field except FileId and returns the provider's result converted to Int32.
		/// Update below is the call that sends FileId.
		/// </summary>
		public Int32 Add(ZalneLix_CB_FilesInfo zalneLix_CB_Files) 
		{
			return Convert.ToInt32(DataProvider.Instance().ZalneLix_CB_FilesAdd(zalneLix_CB_Files.ArticleId, zalneLix_CB_Files.UserId, zalneLix_CB_Files.Filename, zalneLix_CB_Files.DateAdded, zalneLix_CB_Files.DateUpdated, zalneLix_CB_Files.ViewCount, zalneLix_CB_Files.Title, zalneLix_CB_Files.Description, zalneLix_CB_Files.ContentLength, zalneLix_CB_Files.IsApproved, zalneLix_CB_Files.CreatedBy)); 
		} 


		public void Update(ZalneLix_CB_FilesInfo zalneLix_CB_Files) 
		{
			DataProvider.Instance().ZalneLix_CB_FilesUpdate(zalneLix_CB_Files.FileId, zalneLix_CB_Files.ArticleId, zalneLix_CB_Files.UserId, zalneLix_CB_Files.Filename, zalneLix_CB_Files.DateAdded, zalneLix_CB_Files.DateUpdated, zalneLix_CB_Files.ViewCount, zalneLix_CB_Files.Title, zalneLix_CB_Files.Description, zalneLix_CB_Files.ContentLength, zalneLix_CB_Files.IsApproved, zalneLix_CB_Files.CreatedBy); 
		} 


		public void Delete(Int32 FileId) 
		{
			DataProvider.Instance().ZalneLix_CB_FilesDelete(FileId); 
		} 


		public ZalneLix_CB_FilesInfo GetItem(Int32 FileId) 
		{
			ZalneLix_CB_FilesInfo  zalneLix_CB_FilesInfo = null;
			// Declared outside the try so that the finally block can reach it. It stays null if
			// the provider call throws, which is why the check below tests for null.
			IDataReader dr = null;

			try
			{
				 dr = DataProvider.Instance().ZalneLix_CB_FilesGet(FileId);
				 zalneLix_CB_FilesInfo = (ZalneLix_CB_FilesInfo) CBO.FillObject(dr, typeof(ZalneLix_CB_FilesInfo));
			}
			finally
			{
				// Runs whether or not FillObject throws, so the reader is closed on every path.
				if(dr != null) { dr.Close();dr.Dispose();dr = null; }
			}
			return zalneLix_CB_FilesInfo;
		} 


		public int CountAll() 
		{
			return Convert.ToInt32(DataProvider.Instance().ZalneLix_CB_FilesCountAll()); 
		} 


		public ArrayList GetAll() 
		{
			ArrayList arrayZalneLix_CB_FilesInfo  = null;
			IDataReader dr = null;

			try
			{
				dr = DataProvider.Instance().ZalneLix_CB_FilesGetAll();
				arrayZalneLix_CB_FilesInfo = CBO.FillCollection(dr, typeof(ZalneLix_CB_FilesInfo));
			}
			finally
			{
				if(dr != null) { dr.Close();dr.Dispose();dr = null; }
			}
			return arrayZalneLix_CB_FilesInfo;
		} 
		

		/// <summary>
		/// Lists the files for one ArticleId, as an ArrayList of ZalneLix_CB_FilesInfo objects.
		/// </summary>
		public ArrayList GetAll_ByArticle(Int32 ArticleId) 
		{
			ArrayList arrayZalneLix_CB_FilesInfo  = null;
			IDataReader dr = null;

			try
			{
				dr = DataProvider.Instance().ZalneLix_CB_FilesGetAll_ByArticle(ArticleId);
				arrayZalneLix_CB_FilesInfo = CBO.FillCollection(dr, typeof(ZalneLix_CB_FilesInfo));
			}
			finally
			{
				if(dr != null) { dr.Close();dr.Dispose();dr = null; }
			}
			return arrayZalneLix_CB_FilesInfo;
		} 



		public void DeleteAll() 
		{
			DataProvider.Instance().ZalneLix_CB_FilesDeleteAll(); 
		} 


	#endregion
	
}
}
