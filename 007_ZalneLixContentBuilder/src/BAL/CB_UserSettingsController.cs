/*
 * Stores and reads a per-user e-mail format preference through the data provider. Add and Update
 * send the same two fields, so a caller must know whether a row exists: the edit page calls
 * GetItem first and uses Add when it returns null and Update otherwise.
 */
using System.Data;
using System.Data.SqlTypes;
using DotNetNuke;
using DotNetNuke.Common.Utilities;
using ZalneLix.ContentBuilder;

namespace ZalneLix.ContentBuilder.BAL {
	#region CB_UserSettingsController class
	/// <summary>
	///  Cross Cutting business logic SYSTEM 
	/// </summary>

	public class CB_UserSettingsController
	{
        public void Add(CB_UserSettingsInfo zalneLix_CB_UserSettings) 
        {
            DataProvider.Instance().ZalneLix_CB_UserSettingsAdd(zalneLix_CB_UserSettings.UserID, zalneLix_CB_UserSettings.EmailFormat);
        }

        public void Update(CB_UserSettingsInfo zalneLix_CB_UserSettings)
        {
            DataProvider.Instance().ZalneLix_CB_UserSettingsUpdate(zalneLix_CB_UserSettings.UserID, zalneLix_CB_UserSettings.EmailFormat);
        }

        /// <summary>
        /// The reader is closed and disposed in finally even if mapping fails; a null result means
        /// the user has no stored settings.
        /// </summary>
        public CB_UserSettingsInfo GetItem(int UserID)
        {
            CB_UserSettingsInfo zalneLix_CB_UserSettings = null;
            IDataReader dr = null;

            try
            {
                dr = DataProvider.Instance().ZalneLix_CB_UserSettingsGet(UserID);
                zalneLix_CB_UserSettings = (CB_UserSettingsInfo)CBO.FillObject(dr, typeof(CB_UserSettingsInfo));
            }

            finally
            {
                if (dr != null)
                {
                    dr.Close();
                    dr.Dispose();
                    dr = null;
                }
            }

            return zalneLix_CB_UserSettings;
        }
	}

	#endregion
}
