// Stand-in for DotNetNuke.Entities.Portals.PortalController and PortalInfo (the DNN host): the
// one portal of the site, from its settings; its administrator is the first user in its
// administrators' role.
using System.Collections;
using System.Linq;
using DotNetNuke.Entities.Users;

namespace DotNetNuke.Entities.Portals
{
    public class PortalInfo
    {
        public int PortalId { get; set; }
        public string PortalName { get; set; }
        public int AdministratorId { get; set; }
    }

    public class PortalController
    {
        public ArrayList GetPortals()
        {
            return new ArrayList { GetPortal(new PortalSettings().PortalId) };
        }

        public PortalInfo GetPortal(int portalId)
        {
            var settings = new PortalSettings();
            if (portalId != settings.PortalId)
                return null;
            UserInfo admin = UserController.Users.FirstOrDefault(u => u.Roles.Contains(settings.AdministratorRoleName));
            return new PortalInfo { PortalId = settings.PortalId, PortalName = settings.PortalName, AdministratorId = admin == null ? -1 : admin.UserID };
        }
    }
}
