// Stand-in for the DNN host's users (DotNetNuke.Entities.Users). The portal's users live in
// memory, read from web.config's appSettings "Users": entries separated by ';', each
// "id|username|email|role,role", the first role "SuperUser" making a host user. The request's
// user is the one named by appSettings "CurrentUser" (none: anonymous).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using DotNetNuke.Security.Roles;

namespace DotNetNuke.Entities.Users
{
    public class UserProfile
    {
        private readonly Dictionary<string, string> _properties = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public string Unit { get { return GetPropertyValue("Unit"); } set { SetProfileProperty("Unit", value); } }
        public string Street { get { return GetPropertyValue("Street"); } set { SetProfileProperty("Street", value); } }
        public string City { get { return GetPropertyValue("City"); } set { SetProfileProperty("City", value); } }
        public string PostalCode { get { return GetPropertyValue("PostalCode"); } set { SetProfileProperty("PostalCode", value); } }
        public string Country { get { return GetPropertyValue("Country"); } set { SetProfileProperty("Country", value); } }

        public string GetPropertyValue(string propName)
        {
            string value;
            return _properties.TryGetValue(propName, out value) ? value : string.Empty;
        }

        public void SetProfileProperty(string propName, string propertyValue)
        {
            _properties[propName] = propertyValue;
        }
    }

    public class UserInfo
    {
        public UserInfo()
        {
            UserID = -1;
            Profile = new UserProfile();
            Roles = new string[0];
        }

        public int UserID { get; set; }
        public int PortalID { get; set; }
        public string Username { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string DisplayName { get; set; }
        public bool IsSuperUser { get; set; }
        public string[] Roles { get; set; }
        public UserProfile Profile { get; set; }

        public bool IsInRole(string role)
        {
            return IsSuperUser || Roles.Contains(role, StringComparer.OrdinalIgnoreCase);
        }
    }

    public class UserController
    {
        private static List<UserInfo> _users;

        internal static List<UserInfo> Users
        {
            get
            {
                if (_users == null)
                    _users = Load(ConfigurationManager.AppSettings["Users"] ?? string.Empty);
                return _users;
            }
        }

        private static List<UserInfo> Load(string setting)
        {
            var users = new List<UserInfo>();
            foreach (string entry in setting.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = entry.Trim().Split('|');
                var user = new UserInfo { UserID = int.Parse(parts[0]), Username = parts[1], DisplayName = parts[1], FirstName = parts[1], LastName = string.Empty };
                user.Email = parts.Length > 2 ? parts[2] : string.Empty;
                user.Roles = parts.Length > 3 ? parts[3].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries) : new string[0];
                user.IsSuperUser = user.Roles.Contains("SuperUser");
                users.Add(user);
            }
            return users;
        }

        public static UserInfo GetUserById(int portalId, int userId)
        {
            return Users.FirstOrDefault(u => u.UserID == userId);
        }

        public UserInfo GetUser(int portalId, int userId)
        {
            return GetUserById(portalId, userId);
        }

        public static UserInfo GetUserByName(int portalId, string username)
        {
            return Users.FirstOrDefault(u => string.Equals(u.Username, username, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The request's user; an anonymous user (UserID -1) when none is logged in.</summary>
        public static UserInfo GetCurrentUserInfo()
        {
            return GetUserByName(0, ConfigurationManager.AppSettings["CurrentUser"] ?? string.Empty) ?? new UserInfo();
        }
    }
}
