// Stand-in for DotNetNuke.Common.Globals (the DNN host): a page's link, as the host writes it
// without friendly URLs (Default.aspx?tabid=T), and in their form: each query pair whose name and
// value are plain (letters, digits, '-', '_') becomes a path pair before the page's name,
// tabid first (/tabid/T/ctl/KEY/mid/M/Default.aspx); the others stay in the query. The host reads
// the path pairs back as the query.
using System;
using System.Text.RegularExpressions;
using System.Web;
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
            int q = path.IndexOf('?');
            if (q < 0)
                return FromRoot(path);
            string page = path.Substring(0, q), folder = page.Substring(0, page.LastIndexOf('/') + 1);
            var pairs = new System.Text.StringBuilder();
            var query = new System.Text.StringBuilder();
            foreach (string pair in path.Substring(q + 1).Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] nameValue = pair.Split(new[] { '=' }, 2);
                if (nameValue.Length == 2 && Regex.IsMatch(nameValue[0], @"^[\w-]+$") && Regex.IsMatch(nameValue[1], @"^[\w-]+$"))
                    pairs.Insert(nameValue[0].Equals("tabid", StringComparison.OrdinalIgnoreCase) ? 0 : pairs.Length, nameValue[0] + "/" + nameValue[1] + "/");
                else
                    query.Append(query.Length == 0 ? "?" : "&").Append(pair);
            }
            return FromRoot(folder + pairs + page.Substring(folder.Length) + query);
        }

        /// <summary>An application-relative path ("~/...") from the site's root.</summary>
        private static string FromRoot(string path)
        {
            return path.StartsWith("~") ? (HttpRuntime.AppDomainAppVirtualPath ?? "/").TrimEnd('/') + path.Substring(1) : path;
        }
    }
}
