// Stand-in for the DNN host's roles (DotNetNuke.Security.Roles): the portal's roles live in
// memory, read from web.config's appSettings "Roles" ("id|name;..."); a user's roles are the
// names listed with the user (see UserController).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using DotNetNuke.Entities.Users;

namespace DotNetNuke.Security.Roles
{
    public class RoleInfo
    {
        public int RoleID { get; set; }
        public int PortalID { get; set; }
        public string RoleName { get; set; }
    }

    public class UserRoleInfo : RoleInfo
    {
        public int UserID { get; set; }
    }

    public partial class RoleController
    {
        private static List<RoleInfo> _roles;

        internal static List<RoleInfo> Roles
        {
            get
            {
                if (_roles == null)
                {
                    _roles = new List<RoleInfo>();
                    string setting = ConfigurationManager.AppSettings["Roles"] ?? string.Empty;
                    foreach (string entry in setting.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        string[] parts = entry.Trim().Split('|');
                        _roles.Add(new RoleInfo { RoleID = int.Parse(parts[0]), RoleName = parts[1] });
                    }
                }
                return _roles;
            }
        }

        public ArrayList GetPortalRoles(int portalId)
        {
            return new ArrayList(Roles);
        }

        public RoleInfo GetRoleByName(int portalId, string roleName)
        {
            return Roles.FirstOrDefault(r => string.Equals(r.RoleName, roleName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The user's membership of that role, or null.</summary>
        public UserRoleInfo GetUserRole(int portalId, int userId, int roleId)
        {
            UserInfo user = UserController.GetUserById(portalId, userId);
            RoleInfo role = Roles.FirstOrDefault(r => r.RoleID == roleId);
            if (user == null || role == null || !user.Roles.Contains(role.RoleName, StringComparer.OrdinalIgnoreCase))
                return null;
            return new UserRoleInfo { RoleID = role.RoleID, RoleName = role.RoleName, PortalID = portalId, UserID = userId };
        }

        /// <summary>The user's memberships, as UserRoleInfo items.</summary>
        public ArrayList GetUserRoles(int portalId, int userId)
        {
            var list = new ArrayList();
            foreach (RoleInfo role in Roles)
            {
                UserRoleInfo userRole = GetUserRole(portalId, userId, role.RoleID);
                if (userRole != null)
                    list.Add(userRole);
            }
            return list;
        }
    }
}
