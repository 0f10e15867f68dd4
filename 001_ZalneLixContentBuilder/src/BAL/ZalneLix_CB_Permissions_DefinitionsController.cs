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
	/// ZalneLix_CB_Permissions_Definitions controller
	/// </summary>
	public class ZalneLix_CB_Permissions_DefinitionsController
		{
		/// <summary>
		/// ZalneLix_CB_Permissions_Definitions Add method
		/// </summary>
		/// <param name="zalneLix_CB_Permissions_Definitions">ZalneLix_CB_Permissions_DefinitionsInfo object</param>
		public int Add(ZalneLix_CB_Permissions_DefinitionsInfo zalneLix_CB_Permissions_Definitions)
			{
			// Returns the new PermDefId as an int. A null result becomes 0 and DBNull throws.
			return Convert.ToInt32(DataProvider.Instance().ZalneLix_CB_Permissions_DefinitionsAdd(zalneLix_CB_Permissions_Definitions.PermissionName));
			}
		/// <summary>
		/// ZalneLix_CB_Permissions_Definitions Update method
		/// </summary>
		/// <param name="zalneLix_CB_Permissions_Definitions">ZalneLix_CB_Permissions_DefinitionsInfo object</param>
		public void Update(ZalneLix_CB_Permissions_DefinitionsInfo zalneLix_CB_Permissions_Definitions)
			{
			// PermissionName must keep matching the literals tested in
			// ZalneLix_CB_PermissionsController.GetGrantedForUser. A renamed definition no longer
			// turns on its flag there.
			DataProvider.Instance().ZalneLix_CB_Permissions_DefinitionsUpdate(zalneLix_CB_Permissions_Definitions.PermDefId, zalneLix_CB_Permissions_Definitions.PermissionName);
			}
		public void Delete(int PermDefId)
			{
			// Permission rows refer to definitions by PermDefId, the first part of their key.
			DataProvider.Instance().ZalneLix_CB_Permissions_DefinitionsDelete(PermDefId);
			}
		/// <summary>
		/// ZalneLix_CB_Permissions_Definitions Get method
		/// </summary>
		public ZalneLix_CB_Permissions_DefinitionsInfo GetItem(int PermDefId)
			{
			ZalneLix_CB_Permissions_DefinitionsInfo ZalneLix_CB_Permissions_Definitions = null;
			IDataReader dr = null;
			try
				{
				dr = DataProvider.Instance().ZalneLix_CB_Permissions_DefinitionsGet(PermDefId);
				// CBO fills the object by matching column names to the property names of
				// ZalneLix_CB_Permissions_DefinitionsInfo.
				ZalneLix_CB_Permissions_Definitions = (ZalneLix_CB_Permissions_DefinitionsInfo)DotNetNuke.Common.Utilities.CBO.FillObject(dr, typeof(ZalneLix_CB_Permissions_DefinitionsInfo));
				}
			finally
				{
				// Closing in finally releases the reader even when mapping throws.
				if(dr != null)
					{
					dr.Close();
					dr.Dispose();
					dr = null;
					}
				}
			return ZalneLix_CB_Permissions_Definitions;
			}
		/// <summary>
		/// ZalneLix_CB_Permissions_Definitions CountAll method
		/// </summary>
		public int CountAll()
			{
			return Convert.ToInt32(DataProvider.Instance().ZalneLix_CB_Permissions_DefinitionsCountAll());
			}
		/// <summary>
		/// ZalneLix_CB_Permissions_Definitions GetAll method
		/// </summary>
		public ArrayList GetAll()
			{
			ArrayList arrResults = null;
			IDataReader dr = null;
			try
				{
				dr = DataProvider.Instance().ZalneLix_CB_Permissions_DefinitionsGetAll();
				arrResults = DotNetNuke.Common.Utilities.CBO.FillCollection(dr, typeof(ZalneLix_CB_Permissions_DefinitionsInfo));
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
			DataProvider.Instance().ZalneLix_CB_Permissions_DefinitionsDeleteAll();
			}
		}
}
