// Stand-in for DotNetNuke.Entities.Portals.PortalSettings (the DNN host): the one portal's
// settings, from web.config's appSettings (PortalId, PortalName, PortalEmail) and the
// request's alias. Its home folder is Portals/{PortalId}/ under the site.
using System.Configuration;
using System.IO;
using System.Web;
using DotNetNuke.Common;

namespace DotNetNuke.Entities.Portals
{
    public class PortalSettings
    {
        public PortalSettings()
        {
            int portalId;
            PortalId = int.TryParse(ConfigurationManager.AppSettings["PortalId"], out portalId) ? portalId : 0;
            PortalName = ConfigurationManager.AppSettings["PortalName"] ?? "My Website";
            Email = ConfigurationManager.AppSettings["PortalEmail"] ?? string.Empty;
            AdministratorRoleName = "Administrators";
            HomeDirectory = (HttpRuntime.AppDomainAppVirtualPath ?? "/").TrimEnd('/') + "/Portals/" + PortalId + "/";
            string alias = HttpContext.Current != null ? HttpContext.Current.Request.Url.Authority : null;
            PortalAlias = PortalAliasController.GetPortalAliasInfo(alias ?? string.Empty)
                          ?? new PortalAliasInfo { PortalID = PortalId, HTTPAlias = alias ?? "localhost" };
        }

        public int PortalId { get; set; }
        public string PortalName { get; set; }
        public string Email { get; set; }
        public string AdministratorRoleName { get; set; }
        public PortalAliasInfo PortalAlias { get; set; }
        public int ActiveTabId { get; set; }

        /// <summary>The portal's home folder as a URL path, ending in '/'.</summary>
        public string HomeDirectory { get; set; }

        /// <summary>The portal's home folder on disk, ending in a separator.</summary>
        public string HomeDirectoryMapPath
        {
            get { return Path.Combine(Globals.ApplicationMapPath, "Portals", PortalId.ToString()) + Path.DirectorySeparatorChar; }
        }
    }
}
