// Stand-in for DotNetNuke.Entities.Tabs (the DNN host): each module instance is on its own page
// (tab) of the one portal, with the tab id the host gave it.
namespace DotNetNuke.Entities.Tabs
{
    public class TabInfo
    {
        public int TabID { get; set; }
        public int PortalID { get; set; }
    }

    public class TabController
    {
        public TabInfo GetTab(int TabId, int PortalId, bool ignoreCache)
        {
            return new TabInfo { TabID = TabId, PortalID = PortalId };
        }
    }
}
