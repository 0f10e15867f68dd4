/*
 * Controller for stored connection records, each made of a name, a connection string and a Local
 * flag and keyed by ConnectionID. Add, Update and Delete forward their fields to
 * DataProvider.Instance(). GetItem and GetAll map the returned reader to
 * ZalneLix_CB_ConnectionsInfo through CBO and always close it in a finally block.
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
	/// ZalneLix_CB_Connections controller
	/// </summary>
	public class ZalneLix_CB_ConnectionsController
		{
		/// <summary>
		/// ZalneLix_CB_Connections Add method
		/// </summary>
		/// <param name="zalneLix_CB_Connections">ZalneLix_CB_ConnectionsInfo object</param>
		public int Add(ZalneLix_CB_ConnectionsInfo zalneLix_CB_Connections)
			{
			// Unlike the other Add methods, the provider's return value is passed back as is, with
			// no Convert.ToInt32.
			return DataProvider.Instance().ZalneLix_CB_ConnectionsAdd(zalneLix_CB_Connections.ConnectionName, zalneLix_CB_Connections.ConnectionString, zalneLix_CB_Connections.Local);
			}
		/// <summary>
		/// ZalneLix_CB_Connections Update method
		/// </summary>
		/// <param name="zalneLix_CB_Connections">ZalneLix_CB_ConnectionsInfo object</param>
		public void Update(ZalneLix_CB_ConnectionsInfo zalneLix_CB_Connections)
			{
			// ConnectionID picks the row; the name, the string and Local are all overwritten with
			// the object's values.
			DataProvider.Instance().ZalneLix_CB_ConnectionsUpdate(zalneLix_CB_Connections.ConnectionID, zalneLix_CB_Connections.ConnectionName, zalneLix_CB_Connections.ConnectionString, zalneLix_CB_Connections.Local);
			}
		public void Delete(int ConnectionID)
			{
			DataProvider.Instance().ZalneLix_CB_ConnectionsDelete(ConnectionID);
			}
		/// <summary>
		/// ZalneLix_CB_Connections Get method
		/// </summary>
		public ZalneLix_CB_ConnectionsInfo GetItem(int ConnectionID)
			{
			ZalneLix_CB_ConnectionsInfo ZalneLix_CB_Connections = null;
			IDataReader dr = null;
			try
				{
				dr = DataProvider.Instance().ZalneLix_CB_ConnectionsGet(ConnectionID);
				// CBO fills the object by matching column names to the property names of
				// ZalneLix_CB_ConnectionsInfo.
				ZalneLix_CB_Connections = (ZalneLix_CB_ConnectionsInfo)DotNetNuke.Common.Utilities.CBO.FillObject(dr, typeof(ZalneLix_CB_ConnectionsInfo));
				}
			finally
				{
				// The reader is closed whether or not FillObject throws; an exception still
				// reaches the caller.
				if(dr != null)
					{
					dr.Close();
					dr.Dispose();
					dr = null;
					}
				}
			return ZalneLix_CB_Connections;
			}
		/// <summary>
		/// ZalneLix_CB_Connections CountAll method
		/// </summary>
		public int CountAll()
			{
			// Convert.ToInt32 turns a null result into 0 but throws on DBNull.
			return Convert.ToInt32(DataProvider.Instance().ZalneLix_CB_ConnectionsCountAll());
			}
		/// <summary>
		/// ZalneLix_CB_Connections GetAll method
		/// </summary>
		public ArrayList GetAll()
			{
			ArrayList arrResults = null;
			IDataReader dr = null;
			try
				{
				dr = DataProvider.Instance().ZalneLix_CB_ConnectionsGetAll();
				arrResults = DotNetNuke.Common.Utilities.CBO.FillCollection(dr, typeof(ZalneLix_CB_ConnectionsInfo));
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
			// Removes every connection record, not only those of one portal.
			DataProvider.Instance().ZalneLix_CB_ConnectionsDeleteAll();
			}
		}
}
