// Stand-in for DotNetNuke.Entities.Users.UserController (the DNN host): the portal's users as
// DNN's controller hands them out, by id or all of them.
using System.Collections;

namespace DotNetNuke.Entities.Users
{
    public partial class UserController
    {
        public UserInfo GetUser(int portalId, int userId)
        {
            return GetUserById(portalId, userId);
        }

        public static ArrayList GetUsers(int portalId)
        {
            return new ArrayList(Users);
        }
    }
}
