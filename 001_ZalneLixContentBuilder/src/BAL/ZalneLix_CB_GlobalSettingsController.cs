/*
 * Controller for name and value settings keyed by SettingName, a string and not a numeric ID. Each
 * method forwards to DataProvider.Instance(). GetItem and GetAll map readers to
 * ZalneLix_CB_GlobalSettingsInfo through CBO and close them in finally blocks.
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
	/// ZalneLix_CB_GlobalSettings controller
	/// </summary>
	public class ZalneLix_CB_GlobalSettingsController
		{
		/// <summary>
		/// ZalneLix_CB_GlobalSettings Add method
		/// </summary>
		/// <param name="zalneLix_CB_GlobalSettings">ZalneLix_CB_GlobalSettingsInfo object</param>
		public void Add(ZalneLix_CB_GlobalSettingsInfo zalneLix_CB_GlobalSettings)
			{
			// Sends only the name and the value. Add returns nothing, because the name itself is
			// the key.
			DataProvider.Instance().ZalneLix_CB_GlobalSettingsAdd(zalneLix_CB_GlobalSettings.SettingName, zalneLix_CB_GlobalSettings.SettingValue);
			}
		/// <summary>
		/// ZalneLix_CB_GlobalSettings Update method
		/// </summary>
		/// <param name="zalneLix_CB_GlobalSettings">ZalneLix_CB_GlobalSettingsInfo object</param>
		public void Update(ZalneLix_CB_GlobalSettingsInfo zalneLix_CB_GlobalSettings)
			{
			// Only the name and the value reach the provider, so the row is found by SettingName.
			// A setting can't be renamed through Update; that takes Delete and then Add.
			DataProvider.Instance().ZalneLix_CB_GlobalSettingsUpdate(zalneLix_CB_GlobalSettings.SettingName, zalneLix_CB_GlobalSettings.SettingValue);
			}
		public void Delete(string SettingName)
			{
			// Removes the one setting with this name.
			DataProvider.Instance().ZalneLix_CB_GlobalSettingsDelete(SettingName);
			}
		/// <summary>
		/// ZalneLix_CB_GlobalSettings Get method
		/// </summary>
		public ZalneLix_CB_GlobalSettingsInfo GetItem(string SettingName)
			{
			ZalneLix_CB_GlobalSettingsInfo ZalneLix_CB_GlobalSettings = null;
			IDataReader dr = null;
			try
				{
				dr = DataProvider.Instance().ZalneLix_CB_GlobalSettingsGet(SettingName);
				// CBO fills the object by matching column names to the property names of
				// ZalneLix_CB_GlobalSettingsInfo.
				ZalneLix_CB_GlobalSettings = (ZalneLix_CB_GlobalSettingsInfo)DotNetNuke.Common.Utilities.CBO.FillObject(dr, typeof(ZalneLix_CB_GlobalSettingsInfo));
				}
			finally
				{
				if(dr != null)
					{
					// The reader is closed even when FillObject throws.
					dr.Close();
					dr.Dispose();
					dr = null;
					}
				}
			return ZalneLix_CB_GlobalSettings;
			}
		/// <summary>
		/// ZalneLix_CB_GlobalSettings CountAll method
		/// </summary>
		public int CountAll()
			{
			// The count goes through Convert.ToInt32, which throws on DBNull.
			return Convert.ToInt32(DataProvider.Instance().ZalneLix_CB_GlobalSettingsCountAll());
			}
		/// <summary>
		/// ZalneLix_CB_GlobalSettings GetAll method
		/// </summary>
		public ArrayList GetAll()
			{
			ArrayList arrResults = null;
			IDataReader dr = null;
			try
				{
				dr = DataProvider.Instance().ZalneLix_CB_GlobalSettingsGetAll();
				arrResults = DotNetNuke.Common.Utilities.CBO.FillCollection(dr, typeof(ZalneLix_CB_GlobalSettingsInfo));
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
			// Clears every global setting at once.
			DataProvider.Instance().ZalneLix_CB_GlobalSettingsDeleteAll();
			}
		}
}
