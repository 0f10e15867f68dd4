// Stand-in for DotNetNuke.Services.Localization (the DNN host): strings from the control's
// .resx resource file (LocalResourceFile + ".resx"); a key without a '.' is looked up as
// "key.Text". A missing file or key gives null.
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.Hosting;
using System.Xml;
using DotNetNuke.Common.Utilities;

namespace DotNetNuke.Services.Localization
{
    public partial class Localization
    {
        /// <summary>Whether missing resource keys are marked; they are not.</summary>
        public static bool ShowMissingKeys { get { return false; } }

        public static string GetString(string name, string ResourceFileRoot)
        {
            if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(ResourceFileRoot))
                return null;
            string key = name.Contains(".") ? name : name + ".Text";
            string value;
            return LoadResources(ResourceFileRoot).TryGetValue(key, out value) ? value : null;
        }

        private static Dictionary<string, string> LoadResources(string resourceFileRoot)
        {
            string file = resourceFileRoot.EndsWith(".resx") ? resourceFileRoot : resourceFileRoot + ".resx";
            string cacheKey = "Localization:" + file;
            var resources = DataCache.GetCache(cacheKey) as Dictionary<string, string>;
            if (resources != null)
                return resources;
            resources = new Dictionary<string, string>();
            string path = file.StartsWith("~") || file.StartsWith("/") ? (HostingEnvironment.IsHosted ? HostingEnvironment.MapPath(file) : null) : file;
            if (path != null && File.Exists(path))
            {
                var doc = new XmlDocument();
                doc.Load(path);
                foreach (XmlElement data in doc.SelectNodes("/root/data"))
                {
                    XmlNode value = data.SelectSingleNode("value");
                    resources[data.GetAttribute("name")] = value == null ? string.Empty : value.InnerText;
                }
            }
            DataCache.SetCache(cacheKey, resources);
            return resources;
        }
    }
}
