// Stand-in for DotNetNuke.Security.Membership (the DNN host): a login checks the user name and
// password against the users the host holds (see UserController).
using DotNetNuke.Entities.Users;

namespace DotNetNuke.Security.Membership
{
    public enum UserLoginStatus
    {
        LOGIN_FAILURE,
        LOGIN_SUCCESS,
        LOGIN_SUPERUSER
    }

    public enum UserCreateStatus
    {
        Success,
        DuplicateUserName,
        InvalidUserName,
        InvalidPassword
    }

    public class MembershipProvider
    {
        private static readonly MembershipProvider _instance = new MembershipProvider();

        public static MembershipProvider Instance()
        {
            return _instance;
        }

        public UserInfo UserLogin(int portalId, string username, string password, string verificationCode, ref UserLoginStatus loginStatus)
        {
            UserInfo user = UserController.GetUserByName(portalId, username);
            // This stub ignores verificationCode and the user's approval. DNN also refuses logins
            // of unapproved or locked-out users.
            if (user == null || user.Membership.Password != password)
            {
                loginStatus = UserLoginStatus.LOGIN_FAILURE;
                return null;
            }
            loginStatus = user.IsSuperUser ? UserLoginStatus.LOGIN_SUPERUSER : UserLoginStatus.LOGIN_SUCCESS;
            return user;
        }
    }
}
