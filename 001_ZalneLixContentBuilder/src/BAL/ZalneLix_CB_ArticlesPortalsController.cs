/*
 * Wraps the data provider's article-portal link calls. Writes pass the info object's two keys
 * straight through, and reads turn the returned data reader into ZalneLix_CB_ArticlesPortalsInfo
 * objects through DNN's CBO mapper. Every method fetches the provider singleton on each call, so
 * the class holds no state and any instance serves equally.
 */
using System; 
using System.Collections; 
using System.Data; 
using DotNetNuke.Common.Utilities; 
 
 
namespace ZalneLix.ContentBuilder.BAL 
{ 
    public class ZalneLix_CB_ArticlesPortalsController 
    { 
		public void Add(ZalneLix_CB_ArticlesPortalsInfo ZalneLix_CB_ArticlesPortals)  
		{ 
			DataProvider.Instance().ZalneLix_CB_ArticlesPortalsAdd(ZalneLix_CB_ArticlesPortals.PortalId, ZalneLix_CB_ArticlesPortals.ArticleId); 
		} 
 
		public void Delete(int PortalId, int ArticleId)  
		{ 
			DataProvider.Instance().ZalneLix_CB_ArticlesPortalsDelete(PortalId, ArticleId); 
		} 
 
		/// <summary>
		/// An item is addressed by the PortalId and ArticleId pair, which is the whole identity of
		/// the info object; CBO maps the reader's columns onto properties of the same name.
		/// </summary>
		public ZalneLix_CB_ArticlesPortalsInfo GetItem(int PortalId, int ArticleId)  
		{ 
			ZalneLix_CB_ArticlesPortalsInfo objZalneLix_CB_ArticlesPortals = null; 
			IDataReader objReader = null; 
 
			try 
			{ 
				objReader = DataProvider.Instance().ZalneLix_CB_ArticlesPortalsGet(PortalId, ArticleId); 
				objZalneLix_CB_ArticlesPortals = (ZalneLix_CB_ArticlesPortalsInfo)CBO.FillObject(objReader, typeof(ZalneLix_CB_ArticlesPortalsInfo)); 
			} 
			finally 
			{ 
				// Runs whether or not the fill throws, so the reader and its connection are
				// released before any exception leaves the method.
				if (objReader != null) 
				{ 
					objReader.Close(); 
					objReader.Dispose(); 
					objReader = null; 
				} 
			} 
 
			return objZalneLix_CB_ArticlesPortals; 
		} 
 
		public int CountAll()  
		{ 
			return Convert.ToInt32(DataProvider.Instance().ZalneLix_CB_ArticlesPortalsCountAll()); 
		} 
		 
		public ArrayList GetAll()  
		{ 
			ArrayList arrZalneLix_CB_ArticlesPortalsCollection = null; 
			IDataReader objReader = null; 
 
			try 
			{	 
				objReader = DataProvider.Instance().ZalneLix_CB_ArticlesPortalsGetAll(); 
				// One info object is built per row, and the list from CBO is returned as it
				// stands.
				arrZalneLix_CB_ArticlesPortalsCollection = CBO.FillCollection(objReader, typeof(ZalneLix_CB_ArticlesPortalsInfo)); 
			} 
			finally 
			{ 
				if (objReader != null) 
				{ 
					objReader.Close(); 
					objReader.Dispose(); 
					objReader = null; 
				} 
			} 
 
			return arrZalneLix_CB_ArticlesPortalsCollection; 
		} 
 
		public void DeleteAll()  
		{ 
			DataProvider.Instance().ZalneLix_CB_ArticlesPortalsDeleteAll(); 
		} 
	} 
} 
