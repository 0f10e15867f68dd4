// Stand-in for DotNetNuke.Entities.Host.Host (the DNN host): host settings from web.config's
// appSettings.
using System;
using System.Configuration;

namespace DotNetNuke.Entities.Host
{
    public class Host
    {
        /// <summary>The installation's identity, set once per host ("GUID" in appSettings).</summary>
        public static string GUID
        {
            get { return ConfigurationManager.AppSettings["GUID"] ?? Guid.Empty.ToString(); }
        }

        /// <summary>Whether links are written as paths (tabid/1/...) rather than queries.</summary>
        public static bool UseFriendlyUrls
        {
            get { return ConfigurationManager.AppSettings["UseFriendlyUrls"] == "true"; }
        }
    }
}
