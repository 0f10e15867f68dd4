// Stand-in for DotNetNuke.Common.Globals (the DNN host): an application-relative URL ("~/...")
// as a URL from the site's root.
using System.Web;

namespace DotNetNuke.Common
{
    public sealed partial class Globals
    {
        public static string ResolveUrl(string url)
        {
            return url.StartsWith("~") ? VirtualPathUtility.ToAbsolute(url) : url;
        }
    }
}
