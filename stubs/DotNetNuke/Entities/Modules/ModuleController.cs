// Stand-in for the DNN host's module instances and settings (DotNetNuke.Entities.Modules). The
// host stand-in registers the module instances it serves; settings are kept in memory for the
// life of the site, per module and per tab-module, as the host keeps them per module instance.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DotNetNuke.Entities.Modules
{
    public class ModuleControlInfo
    {
        public string ControlKey { get; set; }
        public string ControlSrc { get; set; }
        public string ControlTitle { get; set; }
    }

    public class ModuleInfo
    {
        public ModuleInfo()
        {
            ModuleControl = new ModuleControlInfo();
        }

        public int ModuleID { get; set; }
        public int TabID { get; set; }
        public int TabModuleID { get; set; }
        public int PortalID { get; set; }
        public string ModuleTitle { get; set; }
        public bool IsDeleted { get; set; }

        /// <summary>The module definition's name, e.g. "ZalneLix.CB.FullView".</summary>
        public string FriendlyName { get; set; }

        /// <summary>The control shown for this request.</summary>
        public ModuleControlInfo ModuleControl { get; set; }
    }

    public class ModuleController
    {
        private static readonly List<ModuleInfo> Modules = new List<ModuleInfo>();
        private static readonly Dictionary<int, Hashtable> ModuleSettings = new Dictionary<int, Hashtable>();
        private static readonly Dictionary<int, Hashtable> TabModuleSettings = new Dictionary<int, Hashtable>();

        /// <summary>Registers a module instance with the host (the host stand-in does this).</summary>
        public int AddModule(ModuleInfo objModule)
        {
            lock (Modules)
            {
                Modules.RemoveAll(m => m.ModuleID == objModule.ModuleID);
                Modules.Add(objModule);
            }
            return objModule.ModuleID;
        }

        public ModuleInfo GetModule(int moduleID, int tabID)
        {
            lock (Modules)
                return Modules.FirstOrDefault(m => m.ModuleID == moduleID && (tabID == -1 || m.TabID == tabID))
                       ?? Modules.FirstOrDefault(m => m.ModuleID == moduleID);
        }

        public ModuleInfo GetModuleByDefinition(int portalId, string friendlyName)
        {
            lock (Modules)
                return Modules.FirstOrDefault(m => m.PortalID == portalId && m.FriendlyName == friendlyName);
        }

        public ArrayList GetModulesByDefinition(int portalID, string friendlyName)
        {
            lock (Modules)
                return new ArrayList(Modules.Where(m => m.PortalID == portalID && m.FriendlyName == friendlyName).ToList());
        }

        public void UpdateModule(ModuleInfo objModule)
        {
            AddModule(objModule);
        }

        public Hashtable GetModuleSettings(int ModuleId)
        {
            return Copy(ModuleSettings, ModuleId);
        }

        public Hashtable GetTabModuleSettings(int TabModuleId)
        {
            return Copy(TabModuleSettings, TabModuleId);
        }

        public void UpdateModuleSetting(int ModuleId, string SettingName, string SettingValue)
        {
            Update(ModuleSettings, ModuleId, SettingName, SettingValue);
        }

        public void UpdateTabModuleSetting(int TabModuleId, string SettingName, string SettingValue)
        {
            Update(TabModuleSettings, TabModuleId, SettingName, SettingValue);
        }

        public void DeleteModuleSetting(int ModuleId, string SettingName)
        {
            lock (ModuleSettings)
                if (ModuleSettings.ContainsKey(ModuleId))
                    ModuleSettings[ModuleId].Remove(SettingName);
        }

        private static Hashtable Copy(Dictionary<int, Hashtable> store, int id)
        {
            lock (store)
            {
                Hashtable settings;
                return store.TryGetValue(id, out settings) ? new Hashtable(settings) : new Hashtable();
            }
        }

        private static void Update(Dictionary<int, Hashtable> store, int id, string name, string value)
        {
            lock (store)
            {
                if (!store.ContainsKey(id))
                    store[id] = new Hashtable();
                store[id][name] = value;
            }
        }
    }
}
