/*
 * Controller for permission rows, each keyed by a permission definition, a classification, a
 * portal and a role, with an IsAllowed flag. Most methods forward to DataProvider.Instance() and
 * map readers with CBO, closing them in finally blocks. GetGrantedForUser resolves one user's
 * rights for an article. A superuser gets a fully granted object at once. For anyone else it reads
 * the granted permission names into a list, closes the reader, and then sets the matching flag for
 * each name.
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
	/// ZalneLix_CB_Permissions controller
	/// </summary>
	public class ZalneLix_CB_PermissionsController
		{
		/// <summary>
		/// ZalneLix_CB_Permissions Add method
		/// </summary>
		/// <param name="zalneLix_CB_Permissions">ZalneLix_CB_PermissionsInfo object</param>
		public void Add(ZalneLix_CB_PermissionsInfo zalneLix_CB_Permissions)
			{
			// The key is sent in the order PermDefId, ClassificationID, PortalID, RoleId, followed
			// by IsAllowed; Delete and GetItem use the same key order.
			DataProvider.Instance().ZalneLix_CB_PermissionsAdd(zalneLix_CB_Permissions.PermDefId, zalneLix_CB_Permissions.ClassificationID, zalneLix_CB_Permissions.PortalID, zalneLix_CB_Permissions.RoleId, zalneLix_CB_Permissions.IsAllowed);
			}
		public void Delete(int PermDefId, int ClassificationID, int PortalID, int RoleId)
			{
			// All four key parts are needed to remove one role's row.
			DataProvider.Instance().ZalneLix_CB_PermissionsDelete(PermDefId, ClassificationID, PortalID, RoleId);
			}

        public void Delete_ByPermissionName(String PermissionName, int ClassificationID, int PortalID)
        {
            // Removes the rows of one permission by its name within a classification and portal,
            // across roles.
            DataProvider.Instance().ZalneLix_CB_PermissionsDelete_ByPermissionName(PermissionName, ClassificationID, PortalID);
        }
		/// <summary>
		/// ZalneLix_CB_Permissions Get method
		/// </summary>
		public ZalneLix_CB_PermissionsInfo GetItem(int PermDefId, int ClassificationID, int PortalID, int RoleId)
			{
			ZalneLix_CB_PermissionsInfo ZalneLix_CB_Permissions = null;
			IDataReader dr = null;
			try
				{
				dr = DataProvider.Instance().ZalneLix_CB_PermissionsGet(PermDefId, ClassificationID, PortalID, RoleId);
				ZalneLix_CB_Permissions = (ZalneLix_CB_PermissionsInfo)DotNetNuke.Common.Utilities.CBO.FillObject(dr, typeof(ZalneLix_CB_PermissionsInfo));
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
			return ZalneLix_CB_Permissions;
			}
		/// <summary>
		/// Returns every row for a permission name within a classification and portal, one per
		/// role.
		/// </summary>
		public ArrayList GetItemsByPermissionName(String PermissionName, int ClassificationID, int PortalID)
			{
			ArrayList arrResults = null;
			IDataReader dr = null;
			try
				{
				dr = DataProvider.Instance().ZalneLix_CB_PermissionsGet_ByPermissionName(PermissionName, ClassificationID, PortalID);
				arrResults = DotNetNuke.Common.Utilities.CBO.FillCollection(dr, typeof(ZalneLix_CB_PermissionsInfo));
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
			return arrResults;
			}

        public ArrayList GetItemsByUser(String PermissionName, int ClassificationID, int PortalID, int UserId)
        {
            ArrayList arrResults = null;
            IDataReader dr = null;
            try
            {
                // The provider gets the user ID along with the name, classification and portal,
                // and CBO maps the rows that come back.
                dr = DataProvider.Instance().ZalneLix_CB_PermissionsGet_ByUser(PermissionName, ClassificationID, PortalID, UserId);
                arrResults = DotNetNuke.Common.Utilities.CBO.FillCollection(dr, typeof(ZalneLix_CB_PermissionsInfo));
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
            return arrResults;
        }

		/// <summary>
		/// ZalneLix_CB_Permissions CountAll method
		/// </summary>
		public int CountAll()
			{
			// Returns the provider's count as an int; DBNull throws.
			return Convert.ToInt32(DataProvider.Instance().ZalneLix_CB_PermissionsCountAll());
			}
		/// <summary>
		/// ZalneLix_CB_Permissions GetAll method
		/// </summary>
		public ArrayList GetAll()
			{
			ArrayList arrResults = null;
			IDataReader dr = null;
			try
				{
				dr = DataProvider.Instance().ZalneLix_CB_PermissionsGetAll();
				arrResults = DotNetNuke.Common.Utilities.CBO.FillCollection(dr, typeof(ZalneLix_CB_PermissionsInfo));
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
			DataProvider.Instance().ZalneLix_CB_PermissionsDeleteAll();
			}
		/// <summary>
		/// ZalneLix_CB_Permissions Fill collection methods method based on ZalneLix_CB_Permissions_Definitions
		/// </summary>
		public ArrayList GetByZalneLix_CB_Permissions_Definitions(int PermDefId)
			{
			ArrayList arrResults = null;
			IDataReader dr = null;
			try
				{
				// Lists every row that uses one permission definition.
				dr = DataProvider.Instance().ZalneLix_CB_PermissionsByZalneLix_CB_Permissions_Definitions(PermDefId);
				arrResults = DotNetNuke.Common.Utilities.CBO.FillCollection(dr, typeof(ZalneLix_CB_PermissionsInfo));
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
		public ZalneLix_CB_PermissionsForUserInfo GetGrantedForUser(Int32 PortalID, Int32 UserID, Int32 ArticleID)
        {
            // A superuser skips the database query completely.
            if (Utils.UserIsSuperUser(PortalID, UserID))
            {
                return new ZalneLix_CB_PermissionsForUserInfo(true);
            }

            // Flags that no returned name matches keep whatever the false constructor gave them.
            ZalneLix_CB_PermissionsForUserInfo permissions = new ZalneLix_CB_PermissionsForUserInfo(false);

            ArrayList arrResults = new ArrayList();
            IDataReader dr = null;
            try
            {
                dr = DataProvider.Instance().ZalneLix_CB_PermissionsGetGrantedForUser(PortalID, UserID, ArticleID);
                // A closed reader leaves arrResults empty, so no flag is turned on.
                if (dr != null && ! dr.IsClosed)
                {
                    while (dr.Read())
                    {
                        // Only the first column of each row is read, as the permission name.
                        arrResults.Add(dr[0].ToString());                       
                    }
                }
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

            // Matching runs after the reader is closed, so the connection isn't held during it.
            // Unknown names are ignored, and repeated names do no harm, since flags are only set
            // to true. For example, the rows "C_PERM_RATING_ROLES" and "C_PERM_SHOW_RATINGS" turn
            // on only AllowRating and ShowRatings.
            foreach (string permissionName in arrResults)
            {
                // These literals must match the stored PermissionName values exactly, case
                // included.
                if (permissionName == "C_PERM_ADDNEWARTICLE_ROLES")
                {
                    permissions.AllowAddNewArticle = true;
                }
                else if (permissionName == "C_PERM_APPROVEARTICLES_ROLES")
                {
                    permissions.AllowApproveArticles = true;
                }
                else if (permissionName == "C_PERM_COMMENTS_ROLES")
                {
                    permissions.AllowComments = true;
                }
                else if (permissionName == "C_PERM_DELETEARTICLES_ROLES")
                {
                    permissions.AllowDeleteArticles = true;
                }
                else if (permissionName == "C_PERM_EDITARTICLES_ROLES")
                {
                    permissions.AllowEditArticles = true;
                }
                else if (permissionName == "C_PERM_PUBLISHARTICLES_ROLES")
                {
                    permissions.AllowPublishArticles = true;
                }
                else if (permissionName == "C_PERM_RATING_ROLES")
                {
                    permissions.AllowRating = true;
                }
                else if (permissionName == "C_PERM_SHOW_COMMENTS")
                {
                    permissions.ShowComments = true;
                }
                else if (permissionName == "C_PERM_SHOW_RATINGS")
                {
                    permissions.ShowRatings = true;
                }
                else if (permissionName == "C_PERM_VIEW_ARTICLES_ROLES")
                {
                    permissions.AllowViewArticles = true;
                }
                else if (permissionName == "C_PERM_VIEW_SUBSCRIBER_ROLES")
                {
                    permissions.AllowViewSubscriber = true;
                }
                else if (permissionName == "C_PERM_EDITING_COMMENTS_ROLES")
                {
                    permissions.AllowEditingComments = true;
                }
            }

            

            // The same object is returned whether or not any flag was set.
            return permissions;

        }

		}
}
