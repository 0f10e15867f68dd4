// Stand-in for DotNetNuke.Security.Roles.RoleController (the DNN host): the members of a role.
using System.Collections;
using DotNetNuke.Entities.Users;

namespace DotNetNuke.Security.Roles
{
    public partial class RoleController
    {
        /// <summary>The role's members, as UserRoleInfo items.</summary>
        public ArrayList GetUsersByRoleName(int portalId, string roleName)
        {
            var members = new ArrayList();
            RoleInfo role = GetRoleByName(portalId, roleName);
            if (role != null)
                foreach (UserInfo user in UserController.Users)
                    if (GetUserRole(portalId, user.UserID, role.RoleID) != null)
                        members.Add(new UserRoleInfo { RoleID = role.RoleID, RoleName = role.RoleName, PortalID = portalId, UserID = user.UserID });
            return members;
        }
    }
}
