// Stand-in for DotNetNuke.Entities.Portals.PortalController (the DNN host): the one portal of
// this host, as PortalSettings reads it from web.config.
using System.Collections;
using DotNetNuke.Security.Roles;

namespace DotNetNuke.Entities.Portals
{
    public class PortalInfo
    {
        public int PortalID { get; set; }
        public string PortalName { get; set; }
        public int AdministratorRoleId { get; set; }
    }

    public class PortalController
    {
        public PortalInfo GetPortal(int portalId)
        {
            var settings = new PortalSettings();
            if (portalId != settings.PortalId)
                return null;
            RoleInfo admins = new RoleController().GetRoleByName(portalId, settings.AdministratorRoleName);
            return new PortalInfo { PortalID = portalId, PortalName = settings.PortalName, AdministratorRoleId = admins == null ? -1 : admins.RoleID };
        }

        public ArrayList GetPortals()
        {
            return new ArrayList { GetPortal(new PortalSettings().PortalId) };
        }
    }
}
