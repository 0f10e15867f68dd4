// Stand-in for DotNetNuke.Common.Globals (the DNN host): only the members the modules call.
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using DotNetNuke.Entities.Portals;

namespace DotNetNuke.Common
{
    public sealed partial class Globals
    {
        private Globals() { }

        /// <summary>The site's folder on disk, without a trailing separator.</summary>
        public static string ApplicationMapPath
        {
            get
            {
                string path = HttpRuntime.AppDomainAppPath ?? AppDomain.CurrentDomain.BaseDirectory;
                return path.TrimEnd('\\', '/');
            }
        }

        /// <summary>The site's path on the server: empty at the root, else "/name".</summary>
        public static string ApplicationPath
        {
            get { return (HttpRuntime.AppDomainAppVirtualPath ?? "/").TrimEnd('/'); }
        }

        /// <summary>The request's portal settings, kept in the request's items as the host does.</summary>
        public static PortalSettings GetPortalSettings()
        {
            HttpContext context = HttpContext.Current;
            if (context == null)
                return new PortalSettings();
            PortalSettings settings = context.Items["PortalSettings"] as PortalSettings;
            if (settings == null)
                context.Items["PortalSettings"] = settings = new PortalSettings();
            return settings;
        }

        /// <summary>A link to the current page.</summary>
        public static string NavigateURL()
        {
            return NavigateURL(GetPortalSettings().ActiveTabId, "");
        }

        public static string NavigateURL(int TabID)
        {
            return NavigateURL(TabID, "");
        }

        public static string NavigateURL(string ControlKey, params string[] AdditionalParameters)
        {
            return NavigateURL(GetPortalSettings().ActiveTabId, ControlKey, AdditionalParameters);
        }

        /// <summary>
        /// A link to a page of the portal: Default.aspx?tabid=T, then ctl=ControlKey, then each
        /// parameter, given either as "name=value" or as a name followed by its value. With the
        /// host's friendly URLs on, it is written in their form (see FriendlyUrl).
        /// </summary>
        public static string NavigateURL(int TabID, string ControlKey, params string[] AdditionalParameters)
        {
            var url = new System.Text.StringBuilder("~/Default.aspx?tabid=" + TabID);
            if (!string.IsNullOrEmpty(ControlKey))
                url.Append("&ctl=").Append(HttpUtility.UrlEncode(ControlKey));
            string[] parameters = AdditionalParameters ?? new string[0];
            for (int i = 0; i < parameters.Length; i++)
            {
                if (string.IsNullOrEmpty(parameters[i]))
                    continue;
                if (parameters[i].Contains("="))
                    url.Append('&').Append(parameters[i]);
                else if (i + 1 < parameters.Length)
                    url.Append('&').Append(parameters[i]).Append('=').Append(HttpUtility.UrlEncode(parameters[++i]));
            }
            return DotNetNuke.Entities.Host.Host.UseFriendlyUrls ? FriendlyUrl(null, url.ToString(), GetPortalSettings()) : FromRoot(url.ToString());
        }

        /// <summary>The files of a folder whose extension is in the comma-separated list (all when empty).</summary>
        public static ArrayList GetFileList(DirectoryInfo CurrentDirectory, string strExtensions, bool NoneSpecified)
        {
            ArrayList list = new ArrayList();
            if (NoneSpecified)
                list.Add(new FileItem("", "<None Specified>"));
            string[] extensions = strExtensions.ToLowerInvariant().Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (CurrentDirectory.Exists)
                foreach (FileInfo file in CurrentDirectory.GetFiles().OrderBy(f => f.Name))
                    if (extensions.Length == 0 || extensions.Contains(file.Extension.TrimStart('.').ToLowerInvariant()))
                        list.Add(new FileItem(file.Name, file.Name));
            return list;
        }

        /// <summary>The files of a folder of the portal's home directory.</summary>
        public static ArrayList GetFileList(int PortalId, string strExtensions, bool NoneSpecified, string Folder)
        {
            return GetFileList(new DirectoryInfo(Path.Combine(GetPortalSettings().HomeDirectoryMapPath, Folder ?? string.Empty)), strExtensions, NoneSpecified);
        }

        /// <summary>Reads the reader's current result into a table and closes the reader.</summary>
        public static DataTable ConvertDataReaderToDataTable(IDataReader reader)
        {
            DataTable table = new DataTable();
            using (reader)
                table.Load(reader);
            return table;
        }
    }
}
