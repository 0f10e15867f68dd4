// Stand-in for DotNetNuke.Security.Roles.RoleController (the DNN host): adding a user to a role
// adds the role to the user the host holds in memory; the host keeps no expiry date.
using System;
using System.Linq;
using DotNetNuke.Entities.Users;

namespace DotNetNuke.Security.Roles
{
    public partial class RoleController
    {
        public void AddUserRole(int PortalID, int UserId, int RoleId, DateTime ExpiryDate)
        {
            UserInfo user = UserController.GetUserById(PortalID, UserId);
            RoleInfo role = Roles.FirstOrDefault(r => r.RoleID == RoleId);
            if (user != null && role != null && !user.IsInRole(role.RoleName))
                user.Roles = user.Roles.Concat(new[] { role.RoleName }).ToArray();
        }
    }
}
