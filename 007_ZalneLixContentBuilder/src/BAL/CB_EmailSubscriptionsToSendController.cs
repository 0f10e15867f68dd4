/*
 * Manages the queue of pending subscription e-mails for the scheduler, which calls FillData, then
 * GetAll to read every queued row as CB_EmailSubscriptionsToSendInfo objects, then Delete for each
 * portal, module and user once that recipient's message has been handled. GetAll releases its
 * reader in a finally block.
 */
using System.Collections;
using System.Data;
using System.Data.SqlTypes;
using DotNetNuke.Common.Utilities;
using ZalneLix.ContentBuilder;

namespace ZalneLix.ContentBuilder.BAL
{
	#region CB_EmailSubscriptionsToSendController class
	/// <summary>
	/// Cross Cutting business logic SYSTEM 
	/// </summary>

	public class CB_EmailSubscriptionsToSendController
	{
        public void Delete(int PortalID, int ModuleID, int UserID)
        {
            DataProvider.Instance().ZalneLix_CB_EmailSubscriptionsToSendDelete(PortalID, ModuleID, UserID);
        }

        public ArrayList GetAll()
        {
            ArrayList articles = null;
            IDataReader dr = null;

            try
            {
                dr = DataProvider.Instance().ZalneLix_CB_EmailSubscriptionsToSendGetAll();
                articles = CBO.FillCollection(dr, typeof(CB_EmailSubscriptionsToSendInfo));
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
            return articles;
        }

        public void FillData()
        {
            DataProvider.Instance().ZalneLix_CB_EmailSubscriptionsToSend_FillData();
        }
    }

	#endregion
}
