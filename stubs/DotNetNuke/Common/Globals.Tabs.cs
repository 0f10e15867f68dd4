// Stand-in for DotNetNuke.Common.Globals (the DNN host): a page's link, as the host writes it
// without friendly URLs (Default.aspx?tabid=T).
using DotNetNuke.Entities.Portals;
using DotNetNuke.Entities.Tabs;

namespace DotNetNuke.Common
{
    public sealed partial class Globals
    {
        public static string ApplicationURL(int TabID)
        {
            return "~/Default.aspx?tabid=" + TabID;
        }

        public static string FriendlyUrl(TabInfo tab, string path, PortalSettings settings)
        {
            return ResolveUrl(path);
        }
    }
}
