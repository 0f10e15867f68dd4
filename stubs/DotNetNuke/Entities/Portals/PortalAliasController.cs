// Stand-in for the DNN host's portal aliases: the one portal answers to the address the host
// serves it at (handed to the site's domain by the host process as "HostAlias", e.g.
// 127.0.0.1:8080) and to those listed in web.config (appSettings "PortalAliases", comma
// separated; "localhost" when not set).
using System;
using System.Collections;
using System.Configuration;

namespace DotNetNuke.Entities.Portals
{
    public class PortalAliasInfo
    {
        public int PortalAliasID { get; set; }
        public int PortalID { get; set; }
        public string HTTPAlias { get; set; }
    }

    /// <summary>Aliases keyed by their HTTP alias.</summary>
    public class PortalAliasCollection : DictionaryBase
    {
        public void Add(string key, PortalAliasInfo value) { Dictionary.Add(key, value); }
        public bool Contains(string key) { return Dictionary.Contains(key); }
    }

    public class PortalAliasController
    {
        public PortalAliasCollection GetPortalAliases()
        {
            PortalAliasCollection aliases = new PortalAliasCollection();
            string setting = AppDomain.CurrentDomain.GetData("HostAlias") + "," + (ConfigurationManager.AppSettings["PortalAliases"] ?? "localhost");
            int id = 0;
            foreach (string alias in setting.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                if (!aliases.Contains(alias.Trim()))
                    aliases.Add(alias.Trim(), new PortalAliasInfo { PortalAliasID = ++id, PortalID = 0, HTTPAlias = alias.Trim() });
            return aliases;
        }

        /// <summary>The alias of that name, or null when the portal has none.</summary>
        public static PortalAliasInfo GetPortalAliasInfo(string PortalAlias)
        {
            foreach (DictionaryEntry entry in new PortalAliasController().GetPortalAliases())
                if (string.Equals((string)entry.Key, PortalAlias, StringComparison.OrdinalIgnoreCase))
                    return (PortalAliasInfo)entry.Value;
            return null;
        }
    }
}
