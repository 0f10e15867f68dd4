/*
 * Controller for external source records: a name, a description, a definition and the ConnectionID
 * of the connection they use. Add, Update and Delete forward to DataProvider.Instance(). GetItem
 * and GetAll map the readers to ZalneLix_CB_ExternalSourcesInfo through CBO and close them in
 * finally blocks. Rows that link sources to articles are kept by
 * ZalneLix_CB_ArticlesExternalSourcesController.
 */
namespace ZalneLix.ContentBuilder.BAL
{
	#region Using Directives
	using System;
	using System.Collections;
	using System.Data;
	using DotNetNuke;
	using DotNetNuke.Entities.Modules;
	using DotNetNuke.Services.Exceptions;
	#endregion

	/// <summary>
	/// ZalneLix_CB_ExternalSources controller
	/// </summary>
	public class ZalneLix_CB_ExternalSourcesController
		{
		/// <summary>
		/// ZalneLix_CB_ExternalSources Add method
		/// </summary>
		/// <param name="zalneLix_CB_ExternalSources">ZalneLix_CB_ExternalSourcesInfo object</param>
		public int Add(ZalneLix_CB_ExternalSourcesInfo zalneLix_CB_ExternalSources)
			{
			// The provider's result is converted with Convert.ToInt32, so null gives 0 and DBNull
			// throws. ExternalSourceID is not sent here.
			return Convert.ToInt32(DataProvider.Instance().ZalneLix_CB_ExternalSourcesAdd(zalneLix_CB_ExternalSources.SourceName, zalneLix_CB_ExternalSources.SourceDescription, zalneLix_CB_ExternalSources.SourceDefinition, zalneLix_CB_ExternalSources.ConnectionID));
			}
		/// <summary>
		/// ZalneLix_CB_ExternalSources Update method
		/// </summary>
		/// <param name="zalneLix_CB_ExternalSources">ZalneLix_CB_ExternalSourcesInfo object</param>
		public void Update(ZalneLix_CB_ExternalSourcesInfo zalneLix_CB_ExternalSources)
			{
			// ExternalSourceID picks the row, and the other four fields are overwritten,
			// ConnectionID included.
			DataProvider.Instance().ZalneLix_CB_ExternalSourcesUpdate(zalneLix_CB_ExternalSources.ExternalSourceID, zalneLix_CB_ExternalSources.SourceName, zalneLix_CB_ExternalSources.SourceDescription, zalneLix_CB_ExternalSources.SourceDefinition, zalneLix_CB_ExternalSources.ConnectionID);
			}
		public void Delete(int ExternalSourceID)
			{
			DataProvider.Instance().ZalneLix_CB_ExternalSourcesDelete(ExternalSourceID);
			}
		/// <summary>
		/// ZalneLix_CB_ExternalSources Get method
		/// </summary>
		public ZalneLix_CB_ExternalSourcesInfo GetItem(int ExternalSourceID)
			{
			ZalneLix_CB_ExternalSourcesInfo ZalneLix_CB_ExternalSources = null;
			IDataReader dr = null;
			try
				{
				dr = DataProvider.Instance().ZalneLix_CB_ExternalSourcesGet(ExternalSourceID);
				// CBO fills the object by matching column names to the property names of
				// ZalneLix_CB_ExternalSourcesInfo.
				ZalneLix_CB_ExternalSources = (ZalneLix_CB_ExternalSourcesInfo)DotNetNuke.Common.Utilities.CBO.FillObject(dr, typeof(ZalneLix_CB_ExternalSourcesInfo));
				}
			finally
				{
				if(dr != null)
					{
					// Closing in finally releases the reader even if the mapping fails.
					dr.Close();
					dr.Dispose();
					dr = null;
					}
				}
			return ZalneLix_CB_ExternalSources;
			}
		/// <summary>
		/// ZalneLix_CB_ExternalSources CountAll method
		/// </summary>
		public int CountAll()
			{
			// Returns the provider's count as an int.
			return Convert.ToInt32(DataProvider.Instance().ZalneLix_CB_ExternalSourcesCountAll());
			}
		/// <summary>
		/// ZalneLix_CB_ExternalSources GetAll method
		/// </summary>
		public ArrayList GetAll()
			{
			ArrayList arrResults = null;
			IDataReader dr = null;
			try
				{
				dr = DataProvider.Instance().ZalneLix_CB_ExternalSourcesGetAll();
				arrResults = DotNetNuke.Common.Utilities.CBO.FillCollection(dr, typeof(ZalneLix_CB_ExternalSourcesInfo));
				}
			finally
				{
				if(dr != null)
					{
					dr.Close();
					dr.Dispose();
					dr = null;
					}
				}
			return arrResults;
			}
		public void DeleteAll()
			{
			// Removes every external source record in one call.
			DataProvider.Instance().ZalneLix_CB_ExternalSourcesDeleteAll();
			}
		}
}
