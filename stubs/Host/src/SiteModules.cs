// Stands in for DNN's installed modules: reads the module manifests (.dnn) found under the
// site's DesktopModules and gives each module definition one module instance on its own page
// (ModuleID = TabID = its 1-based place in the manifests), registered with ModuleController.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Xml.Linq;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Portals;

namespace ZalneLix.Host
{
    public class ManifestControl
    {
        public string Key;
        public string Src;
        public string Title;
        public string Type;
    }

    public class ModuleDefinition
    {
        public int ModuleId;
        public string FriendlyName;
        public string FolderName;
        public List<ManifestControl> Controls = new List<ManifestControl>();

        /// <summary>The module instance as the host hands it to its controls.</summary>
        public ModuleInfo NewModuleInfo(int portalId)
        {
            ManifestControl view = Find("");
            // ModuleID, TabID and TabModuleID are one number here, while in DNN each is its own
            // identity.
            return new ModuleInfo
            {
                ModuleID = ModuleId,
                TabID = ModuleId,
                TabModuleID = ModuleId,
                PortalID = portalId,
                FriendlyName = FriendlyName,
                ModuleTitle = view != null && !string.IsNullOrEmpty(view.Title) ? view.Title : FriendlyName,
            };
        }

        public ManifestControl Find(string key)
        {
            return Controls.FirstOrDefault(c => string.Equals(c.Key, key ?? "", StringComparison.OrdinalIgnoreCase));
        }
    }

    public static class SiteModules
    {
        private static List<ModuleDefinition> _definitions;

        public static List<ModuleDefinition> Definitions
        {
            get
            {
                lock (typeof(SiteModules))
                {
                    if (_definitions == null)
                        _definitions = Install();
                    return _definitions;
                }
            }
        }

        private static List<ModuleDefinition> Install()
        {
            var definitions = new List<ModuleDefinition>();
            string folder = Path.Combine(HttpRuntime.AppDomainAppPath, "DesktopModules");
            string[] manifests = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.dnn", SearchOption.AllDirectories) : new string[0];
            Array.Sort(manifests, StringComparer.Ordinal);
            foreach (string manifest in manifests)
            {
                XDocument doc = XDocument.Load(manifest);
                foreach (XElement desktopModule in doc.Descendants("desktopModule"))
                    foreach (XElement definition in desktopModule.Descendants("moduleDefinition"))
                    {
                        var def = new ModuleDefinition
                        {
                            ModuleId = definitions.Count + 1,
                            FriendlyName = (string)definition.Element("friendlyName"),
                            FolderName = (string)desktopModule.Element("foldername"),
                        };
                        foreach (XElement control in definition.Descendants("moduleControl"))
                            def.Controls.Add(new ManifestControl
                            {
                                Key = ((string)control.Element("controlKey") ?? "").Trim(),
                                Src = ((string)control.Element("controlSrc") ?? "").Trim(),
                                Title = ((string)control.Element("controlTitle") ?? "").Trim(),
                                Type = ((string)control.Element("controlType") ?? "").Trim(),
                            });
                        definitions.Add(def);
                    }
            }

            int portalId = new PortalSettings().PortalId;
            var controller = new ModuleController();
            foreach (ModuleDefinition def in definitions)
                controller.AddModule(def.NewModuleInfo(portalId));
            return definitions;
        }

        public static ModuleDefinition Find(int moduleId)
        {
            return Definitions.FirstOrDefault(d => d.ModuleId == moduleId);
        }
    }
}
