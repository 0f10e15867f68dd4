/*
 * Moves ZalneLix_CB_VideosInfo objects between callers and the DataProvider singleton, fetched
 * through DataProvider.Instance() on each call; the class holds no state. Writes send the info
 * object's properties as positional arguments. Reads map IDataReader columns onto properties
 * through CBO and close the reader in a finally block. GetAll and GetByZalneLix_CB_Listings share
 * the same read pattern and differ only in the provider call.
 */
namespace ZalneLix.ContentBuilder.BAL
{
	using System;
	using System.Data;
	using System.Collections;
	using DotNetNuke;
	using DotNetNuke.Common.Utilities;	


public class ZalneLix_CB_VideosController
{
	#region "Public Methods"

		#region Sql 
		public Int32 Add(ZalneLix_CB_VideosInfo ZalneLix_CB_Videos) 
		{
			// VideoId is not sent. All seven arguments are positional, so their order must match
			// the provider method's parameters. SourceType, ThumbFilename and VideoUrl are all
			// strings, so swapping two of them still compiles but stores the values in the wrong
			// columns.
			return Convert.ToInt32(DataProvider.Instance().ZalneLix_CB_VideosAdd(ZalneLix_CB_Videos.ArticleID, ZalneLix_CB_Videos.UserId, ZalneLix_CB_Videos.DateUploaded, ZalneLix_CB_Videos.VideoLength, ZalneLix_CB_Videos.SourceType, ZalneLix_CB_Videos.ThumbFilename, ZalneLix_CB_Videos.VideoUrl)); 
		} 


		public void Update(ZalneLix_CB_VideosInfo ZalneLix_CB_Videos) 
		{
			DataProvider.Instance().ZalneLix_CB_VideosUpdate(ZalneLix_CB_Videos.VideoId, ZalneLix_CB_Videos.ArticleID, ZalneLix_CB_Videos.UserId, ZalneLix_CB_Videos.DateUploaded, ZalneLix_CB_Videos.VideoLength, ZalneLix_CB_Videos.SourceType, ZalneLix_CB_Videos.ThumbFilename, ZalneLix_CB_Videos.VideoUrl); 
		} 


		public void Delete(Int32 VideoId) 
		{
			DataProvider.Instance().ZalneLix_CB_VideosDelete(VideoId); 
		} 


		public ZalneLix_CB_VideosInfo GetItem(Int32 VideoId) 
		{
			ZalneLix_CB_VideosInfo  zalneLix_CB_VideosInfo = null;
			IDataReader dr = null;

			try
			{
				 dr = DataProvider.Instance().ZalneLix_CB_VideosGet(VideoId);
				 zalneLix_CB_VideosInfo = (ZalneLix_CB_VideosInfo) CBO.FillObject(dr, typeof(ZalneLix_CB_VideosInfo));
			}
			finally
			{
				if(dr != null) { dr.Close();dr.Dispose();dr = null; }
			}
			return zalneLix_CB_VideosInfo;
		} 


		public int CountAll() 
		{
			return Convert.ToInt32(DataProvider.Instance().ZalneLix_CB_VideosCountAll()); 
		} 


		public ArrayList GetAll() 
		{
			ArrayList arrayZalneLix_CB_VideosInfo  = null;
			IDataReader dr = null;

			try
			{
				dr = DataProvider.Instance().ZalneLix_CB_VideosGetAll();
				arrayZalneLix_CB_VideosInfo = CBO.FillCollection(dr, typeof(ZalneLix_CB_VideosInfo));
			}
			finally
			{
				if(dr != null) { dr.Close();dr.Dispose();dr = null; }
			}
			return arrayZalneLix_CB_VideosInfo;
		} 
		


		public void DeleteAll() 
		{
			DataProvider.Instance().ZalneLix_CB_VideosDeleteAll(); 
		} 


		/// <summary>
		/// Lists the videos for one ArticleID, as an ArrayList of ZalneLix_CB_VideosInfo objects.
		/// </summary>
		public ArrayList GetByZalneLix_CB_Listings(Int32 ArticleID) 
		{
			ArrayList arrayZalneLix_CB_VideosInfo  = null;
			IDataReader dr = null;

			try
			{
				// Filters by ArticleID. The reader is fully read and closed inside this method, so
				// the returned list holds filled objects, not live rows.
				dr = DataProvider.Instance().ZalneLix_CB_VideosByZalneLix_CB_Listings(ArticleID);
				arrayZalneLix_CB_VideosInfo = CBO.FillCollection(dr, typeof(ZalneLix_CB_VideosInfo));
			}
			finally
			{
				if(dr != null) { dr.Close();dr.Dispose();dr = null; }
			}
			return arrayZalneLix_CB_VideosInfo;
		} 



		#endregion

	#endregion
	
}
}
