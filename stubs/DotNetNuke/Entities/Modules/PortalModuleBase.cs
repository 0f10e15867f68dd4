// Stand-in for DotNetNuke.Entities.Modules.PortalModuleBase (the DNN host): the base of module
// controls. The host hands each control its module configuration; the rest is read from it,
// from the request's portal and user, and from the control's own path.
using System.Collections;
using System.Collections.Generic;
using System.Web.UI;
using DotNetNuke.Common;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Entities.Users;

namespace DotNetNuke.Entities.Modules
{
    public partial class PortalModuleBase : UserControl
    {
        private ModuleInfo _configuration;
        private Hashtable _settings;

        public ModuleInfo ModuleConfiguration
        {
            get { return _configuration ?? (_configuration = new ModuleInfo { ModuleID = -1, TabID = -1, TabModuleID = -1, PortalID = PortalSettings.PortalId }); }
            set { _configuration = value; _settings = null; }
        }

        public int ModuleId { get { return ModuleConfiguration.ModuleID; } set { ModuleConfiguration.ModuleID = value; } }
        public int TabId { get { return ModuleConfiguration.TabID; } }
        public int TabModuleId { get { return ModuleConfiguration.TabModuleID; } }
        public int PortalId { get { return PortalSettings.PortalId; } }

        public PortalSettings PortalSettings { get { return Globals.GetPortalSettings(); } }
        public string PortalAlias { get { return PortalSettings.PortalAlias.HTTPAlias; } }

        public UserInfo UserInfo { get { return UserController.GetCurrentUserInfo(); } }
        public int UserId { get { return UserInfo.UserID; } }

        /// <summary>Whether the user may edit the module: host and administrators may.</summary>
        public bool IsEditable
        {
            get { return UserInfo.IsSuperUser || UserInfo.IsInRole(PortalSettings.AdministratorRoleName); }
        }

        /// <summary>The module's settings with its tab-module settings over them.</summary>
        public Hashtable Settings
        {
            get
            {
                if (_settings == null)
                {
                    ModuleController controller = new ModuleController();
                    _settings = controller.GetModuleSettings(ModuleId);
                    foreach (DictionaryEntry entry in controller.GetTabModuleSettings(TabModuleId))
                        _settings[entry.Key] = entry.Value;
                }
                return _settings;
            }
        }

        /// <summary>The control's folder as an application path, ending in '/'.</summary>
        public string ControlPath { get { return TemplateSourceDirectory + "/"; } }

        private string _localResourceFile;

        public string LocalResourceFile
        {
            get { return _localResourceFile ?? ControlPath + "App_LocalResources/" + System.IO.Path.GetFileName(AppRelativeVirtualPath ?? ID ?? string.Empty); }
            set { _localResourceFile = value; }
        }

        public string EditUrl()
        {
            return EditUrl("", "", "Edit");
        }

        public string EditUrl(string ControlKey)
        {
            return EditUrl("", "", ControlKey);
        }

        public string EditUrl(string KeyName, string KeyValue)
        {
            return EditUrl(KeyName, KeyValue, "Edit");
        }

        public string EditUrl(string KeyName, string KeyValue, string ControlKey)
        {
            return EditUrl(KeyName, KeyValue, ControlKey, new string[0]);
        }

        /// <summary>A link to one of this module's controls on this page, as the host builds it.</summary>
        public string EditUrl(string KeyName, string KeyValue, string ControlKey, params string[] AdditionalParameters)
        {
            var parameters = new List<string> { "mid=" + ModuleId };
            if (!string.IsNullOrEmpty(KeyName) && !string.IsNullOrEmpty(KeyValue))
                parameters.Add(KeyName + "=" + KeyValue);
            parameters.AddRange(AdditionalParameters);
            return Globals.NavigateURL(TabId, ControlKey, parameters.ToArray());
        }
    }
}
