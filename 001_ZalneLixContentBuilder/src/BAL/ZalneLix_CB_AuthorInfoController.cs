/*
 * Translates author records between the data provider and ZalneLix_CB_AuthorInfoInfo objects. Add
 * and Update unpack the object's properties into positional provider arguments. Each lookup asks
 * the provider for a data reader, maps it with DNN's CBO helper, and closes the reader in a
 * finally block. No state is kept between calls, since every method takes the provider singleton
 * afresh.
 */
using System; 
using System.Collections; 
using System.Data; 
using DotNetNuke.Common.Utilities; 
 
 
namespace ZalneLix.ContentBuilder.BAL 
{ 
    public class ZalneLix_CB_AuthorInfoController 
    { 
		/// <summary>
		/// AuthorID is not passed here, unlike in Update; the provider's integer result is returned
		/// to the caller unchanged.
		/// </summary>
		public int Add(ZalneLix_CB_AuthorInfoInfo zalneLix_CB_AuthorInfo)  
		{ 
			return DataProvider.Instance().ZalneLix_CB_AuthorInfoAdd(zalneLix_CB_AuthorInfo.FirstName, zalneLix_CB_AuthorInfo.LastName, zalneLix_CB_AuthorInfo.PhotoFilePath, zalneLix_CB_AuthorInfo.Description, zalneLix_CB_AuthorInfo.HomePage, zalneLix_CB_AuthorInfo.Email, zalneLix_CB_AuthorInfo.ShortBiography, zalneLix_CB_AuthorInfo.UserId); 
		} 
 
		/// <summary>
		/// The argument order must match the provider method exactly: AuthorID first, then the same
		/// eight values Add sends. Swapping two string arguments would still compile but would
		/// store data in the wrong columns.
		/// </summary>
		public void Update(ZalneLix_CB_AuthorInfoInfo zalneLix_CB_AuthorInfo)  
		{ 
			DataProvider.Instance().ZalneLix_CB_AuthorInfoUpdate(zalneLix_CB_AuthorInfo.AuthorID, zalneLix_CB_AuthorInfo.FirstName, zalneLix_CB_AuthorInfo.LastName, zalneLix_CB_AuthorInfo.PhotoFilePath, zalneLix_CB_AuthorInfo.Description, zalneLix_CB_AuthorInfo.HomePage, zalneLix_CB_AuthorInfo.Email, zalneLix_CB_AuthorInfo.ShortBiography, zalneLix_CB_AuthorInfo.UserId); 
		} 
 
		public void Delete(int AuthorID)  
		{ 
			DataProvider.Instance().ZalneLix_CB_AuthorInfoDelete(AuthorID); 
		} 
 
		public ZalneLix_CB_AuthorInfoInfo GetItem(int AuthorID)  
		{ 
			ZalneLix_CB_AuthorInfoInfo objZalneLix_CB_AuthorInfo = null; 
			IDataReader objReader = null; 
 
			try 
			{ 
				objReader = DataProvider.Instance().ZalneLix_CB_AuthorInfoGet(AuthorID); 
				// CBO fills one object from the first row; when the reader has no row the result
				// is null, which callers must check.
				objZalneLix_CB_AuthorInfo = (ZalneLix_CB_AuthorInfoInfo)CBO.FillObject(objReader, typeof(ZalneLix_CB_AuthorInfoInfo)); 
			} 
			finally 
			{ 
				// Closing in finally releases the reader even when mapping throws.
				if (objReader != null) 
				{ 
					objReader.Close(); 
					objReader.Dispose(); 
					objReader = null; 
				} 
			} 
 
			return objZalneLix_CB_AuthorInfo; 
		} 
 
		/// <summary>
		/// Only one author comes back even if several rows share the same first and last name,
		/// since FillObject maps just the first row.
		/// </summary>
		public ZalneLix_CB_AuthorInfoInfo GetByFirstLastName(string FirstName, string LastName)  
		{ 
			ZalneLix_CB_AuthorInfoInfo objZalneLix_CB_AuthorInfo = null; 
			IDataReader objReader = null; 
 
			try 
			{ 
				objReader = DataProvider.Instance().ZalneLix_CB_AuthorInfoGetByFirstNameLastName(FirstName, LastName); 
				objZalneLix_CB_AuthorInfo = (ZalneLix_CB_AuthorInfoInfo)CBO.FillObject(objReader, typeof(ZalneLix_CB_AuthorInfoInfo)); 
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
 
			return objZalneLix_CB_AuthorInfo; 
		} 
 
		public int CountAll()  
		{ 
			return Convert.ToInt32(DataProvider.Instance().ZalneLix_CB_AuthorInfoCountAll()); 
		} 
		 
		public ArrayList GetAll()  
		{ 
			ArrayList arrZalneLix_CB_AuthorInfoCollection = null; 
			IDataReader objReader = null; 
 
			try 
			{	 
				objReader = DataProvider.Instance().ZalneLix_CB_AuthorInfoGetAll(); 
				arrZalneLix_CB_AuthorInfoCollection = CBO.FillCollection(objReader, typeof(ZalneLix_CB_AuthorInfoInfo)); 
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
 
			return arrZalneLix_CB_AuthorInfoCollection; 
		} 
 
		public void DeleteAll()  
		{ 
			DataProvider.Instance().ZalneLix_CB_AuthorInfoDeleteAll(); 
		} 
		 
		/// <summary>
		/// Takes an AuthorID and returns a list holding one author object per row of the provider's
		/// classification query.
		/// </summary>
		public ArrayList GetByZalneLix_CB_Classifications(int AuthorID)  
		{ 
			ArrayList arrZalneLix_CB_AuthorInfoCollection = null; 
			IDataReader objReader = null; 
 
			try 
			{	 
				objReader = DataProvider.Instance().ZalneLix_CB_AuthorInfoByZalneLix_CB_Classifications(AuthorID); 
				arrZalneLix_CB_AuthorInfoCollection = CBO.FillCollection(objReader, typeof(ZalneLix_CB_AuthorInfoInfo)); 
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
 
			return arrZalneLix_CB_AuthorInfoCollection; 
		} 
		/// <summary>
		/// Looks an author up by the linked user account id rather than by AuthorID; like GetItem,
		/// it yields a single object built from the first row.
		/// </summary>
		public ZalneLix_CB_AuthorInfoInfo GetByUserId(int UserId) 
		{ 
			ZalneLix_CB_AuthorInfoInfo objZalneLix_CB_AuthorInfo = null; 
			IDataReader objReader = null; 
 
			try 
			{ 
				objReader = DataProvider.Instance().ZalneLix_CB_AuthorInfo_GetByUserId(UserId); 
				objZalneLix_CB_AuthorInfo = (ZalneLix_CB_AuthorInfoInfo)CBO.FillObject(objReader, typeof(ZalneLix_CB_AuthorInfoInfo)); 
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
 
			return objZalneLix_CB_AuthorInfo; 
		} 
	} 
} 
