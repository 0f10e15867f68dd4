// Stand-in for DotNetNuke.Entities.Portals.PortalController and PortalInfo (the DNN host): the
// one portal of this host, as PortalSettings reads it from web.config; its administrator is
// the first user in its administrators' role.
using System.Collections;
using System.Linq;
using DotNetNuke.Entities.Users;
using DotNetNuke.Security.Roles;

namespace DotNetNuke.Entities.Portals
{
    public class PortalInfo
    {
        public int PortalID { get; set; }
        public int PortalId { get { return PortalID; } set { PortalID = value; } }
        public string PortalName { get; set; }
        public int AdministratorRoleId { get; set; }
        public int AdministratorId { get; set; }
        public string Email { get; set; }
        /// <summary>The portal's home folder under the site, as "Portals/{id}".</summary>
        public string HomeDirectory { get; set; }
    }

    public class PortalController
    {
        public PortalInfo GetPortal(int portalId)
        {
            var settings = new PortalSettings();
            if (portalId != settings.PortalId)
                return null;
            RoleInfo admins = new RoleController().GetRoleByName(portalId, settings.AdministratorRoleName);
            UserInfo admin = UserController.Users.FirstOrDefault(u => u.Roles.Contains(settings.AdministratorRoleName));
            return new PortalInfo
            {
                PortalID = portalId,
                PortalName = settings.PortalName,
                AdministratorRoleId = admins == null ? -1 : admins.RoleID,
                AdministratorId = admin == null ? -1 : admin.UserID,
                Email = settings.Email,
                HomeDirectory = "Portals/" + portalId
            };
        }

        public ArrayList GetPortals()
        {
            return new ArrayList { GetPortal(new PortalSettings().PortalId) };
        }

        public static PortalSettings GetCurrentPortalSettings()
        {
            return Common.Globals.GetPortalSettings();
        }
    }
}
