/*
 * Reads and writes a user's classification subscriptions within one module. The edit page replaces
 * a user's set by calling Delete for the module and user, then Add once per selected
 * classification; GetByUsers returns the current rows for that pair and releases its reader in a
 * finally block.
 */
using System.Collections;
using System.Data;
using System.Data.SqlTypes;
using DotNetNuke;
using DotNetNuke.Common.Utilities;
using ZalneLix.ContentBuilder;

namespace ZalneLix.ContentBuilder.BAL
{
    #region CB_EmailSubscriptionsUsersController class
    /// <summary>
    /// Cross Cutting business logic SYSTEM 
    /// </summary>

    public class CB_EmailSubscriptionsUsersController
    {
        /// <summary>
        /// Only the four ID fields are handed to the provider, so one info object can be refilled
        /// and passed again on each pass of a loop.
        /// </summary>
        public void Add(CB_EmailSubscriptionsUsersInfo zalneLix_CB_EmailSubscriptionsUsers)
        {
            DataProvider.Instance().ZalneLix_CB_EmailSubscriptionsUsersAdd(zalneLix_CB_EmailSubscriptionsUsers.PortalID, zalneLix_CB_EmailSubscriptionsUsers.ModuleID,
                    zalneLix_CB_EmailSubscriptionsUsers.UserID, zalneLix_CB_EmailSubscriptionsUsers.ClassificationID);
        }

        public void Delete(int ModuleID, int UserID)
        {
            DataProvider.Instance().ZalneLix_CB_EmailSubscriptionsUsersDelete(ModuleID, UserID);
        }
        public ArrayList GetByUsers(int ModuleID, int UserID)
        {
            ArrayList zalneLix_CB_EmailSubscriptionsUsers = null;
            IDataReader dr = null;

            try
            {
                dr = DataProvider.Instance().ZalneLix_CB_EmailSubscriptionsUsersByUsers(ModuleID, UserID);
                zalneLix_CB_EmailSubscriptionsUsers = CBO.FillCollection(dr, typeof(CB_EmailSubscriptionsUsersInfo));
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

            return zalneLix_CB_EmailSubscriptionsUsers;
        }

    }
    #endregion
}
