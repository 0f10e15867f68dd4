// Stand-in for DotNetNuke.Entities.Portals.PortalController and PortalInfo (the DNN host): the
// one portal, from web.config's appSettings (see PortalSettings); another id gives null.
namespace DotNetNuke.Entities.Portals
{
    public class PortalInfo
    {
        public int PortalID { get; set; }
        public string PortalName { get; set; }
        public string Email { get; set; }
    }

    public class PortalController
    {
        public PortalInfo GetPortal(int PortalId)
        {
            var settings = new PortalSettings();
            return settings.PortalId == PortalId ? new PortalInfo { PortalID = PortalId, PortalName = settings.PortalName, Email = settings.Email } : null;
        }
    }
}
