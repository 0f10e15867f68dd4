// Stand-in for the DNN host's membership of users (DotNetNuke.Entities.Users): a new user is
// added to the users the host holds in memory for the life of the site; logging a user in is
// the host's (its current user stays the one named in web.config).
using System.Linq;
using DotNetNuke.Security.Membership;

namespace DotNetNuke.Entities.Users
{
    public class UserMembership
    {
        public string Password { get; set; }
        public bool Approved { get; set; }
    }

    public partial class UserProfile
    {
        public string Telephone { get { return GetPropertyValue("Telephone"); } set { SetProfileProperty("Telephone", value); } }

        public void InitialiseProfile(int portalId)
        {
        }
    }

    public partial class UserInfo
    {
        private UserMembership _membership;

        public UserMembership Membership
        {
            get { return _membership ?? (_membership = new UserMembership()); }
            set { _membership = value; }
        }
    }

    public partial class UserController
    {
        public static UserCreateStatus CreateUser(ref UserInfo objUser)
        {
            if (string.IsNullOrEmpty(objUser.Username))
                return UserCreateStatus.InvalidUserName;
            if (string.IsNullOrEmpty(objUser.Membership.Password))
                return UserCreateStatus.InvalidPassword;
            lock (Users)
            {
                if (GetUserByName(objUser.PortalID, objUser.Username) != null)
                    return UserCreateStatus.DuplicateUserName;
                objUser.UserID = Users.Max(u => u.UserID) + 1;
                Users.Add(objUser);
            }
            return UserCreateStatus.Success;
        }

        public static string GetUserCreateStatus(UserCreateStatus UserRegistrationStatus)
        {
            return "The user could not be created: " + UserRegistrationStatus;
        }

        public static void UserLogin(int portalId, UserInfo user, string PortalName, string IP, bool CreatePersistentCookie)
        {
        }
    }
}
