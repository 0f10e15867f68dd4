// Stand-in for the DNN host's module instances and settings (DotNetNuke.Entities.Modules). The
// host stand-in registers the module instances it serves; settings are kept in memory per module
// and per tab-module, as the host keeps them per module instance. They are held by the host
// process (a SettingsStore it hands to each application domain of the site, under its type's
// name), so they last until the program stops, over application restarts.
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
        private static readonly SettingsStore Store = AppDomain.CurrentDomain.GetData(typeof(SettingsStore).FullName) as SettingsStore ?? new SettingsStore();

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
            return Store.Get("Module", ModuleId);
        }

        public Hashtable GetTabModuleSettings(int TabModuleId)
        {
            return Store.Get("TabModule", TabModuleId);
        }

        public void UpdateModuleSetting(int ModuleId, string SettingName, string SettingValue)
        {
            Store.Update("Module", ModuleId, SettingName, SettingValue);
        }

        public void UpdateTabModuleSetting(int TabModuleId, string SettingName, string SettingValue)
        {
            Store.Update("TabModule", TabModuleId, SettingName, SettingValue);
        }

        public void DeleteModuleSetting(int ModuleId, string SettingName)
        {
            Store.Delete("Module", ModuleId, SettingName);
        }
    }

    /// <summary>Module and tab-module settings, by kind and id; made in the host process and used across domains.</summary>
    public class SettingsStore : MarshalByRefObject
    {
        private readonly Dictionary<string, Hashtable> _settings = new Dictionary<string, Hashtable>();

        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>A copy of the settings.</summary>
        public Hashtable Get(string kind, int id)
        {
            lock (_settings)
            {
                Hashtable settings;
                return _settings.TryGetValue(kind + id, out settings) ? new Hashtable(settings) : new Hashtable();
            }
        }

        public void Update(string kind, int id, string name, string value)
        {
            lock (_settings)
            {
                if (!_settings.ContainsKey(kind + id))
                    _settings[kind + id] = new Hashtable();
                _settings[kind + id][name] = value;
            }
        }

        public void Delete(string kind, int id, string name)
        {
            lock (_settings)
                if (_settings.ContainsKey(kind + id))
                    _settings[kind + id].Remove(name);
        }
    }
}
