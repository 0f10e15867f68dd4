// Stand-in for DotNetNuke.Framework.Providers (the DNN host): the provider sections of
// web.config (<dotnetnuke><data defaultProvider="..."><providers><add name="..." .../>).
using System.Collections;
using System.Collections.Specialized;
using System.Configuration;
using System.Xml;

namespace DotNetNuke.Framework.Providers
{
    public class Provider
    {
        private readonly NameValueCollection _attributes = new NameValueCollection();

        public Provider(XmlAttributeCollection attributes)
        {
            foreach (XmlAttribute attribute in attributes)
            {
                if (attribute.Name == "name") Name = attribute.Value;
                else if (attribute.Name == "type") Type = attribute.Value;
                else _attributes.Add(attribute.Name, attribute.Value);
            }
        }

        public string Name { get; private set; }
        public string Type { get; private set; }
        public NameValueCollection Attributes { get { return _attributes; } }
    }

    public class ProviderConfiguration
    {
        private readonly Hashtable _providers = new Hashtable();

        public string DefaultProvider { get; private set; }

        /// <summary>The providers of the section, by name.</summary>
        public Hashtable Providers { get { return _providers; } }

        public static ProviderConfiguration GetProviderConfiguration(string strProvider)
        {
            return (ProviderConfiguration)ConfigurationManager.GetSection("dotnetnuke/" + strProvider);
        }

        internal void LoadValuesFromConfigurationXml(XmlNode node)
        {
            XmlAttribute defaultProvider = node.Attributes["defaultProvider"];
            DefaultProvider = defaultProvider == null ? null : defaultProvider.Value;
            XmlNode providers = node.SelectSingleNode("providers");
            if (providers == null)
                return;
            foreach (XmlNode child in providers.ChildNodes)
            {
                if (child.Name == "add")
                {
                    Provider provider = new Provider(child.Attributes);
                    _providers[provider.Name] = provider;
                }
                else if (child.Name == "remove")
                    _providers.Remove(child.Attributes["name"].Value);
                else if (child.Name == "clear")
                    _providers.Clear();
            }
        }
    }

    /// <summary>Reads a provider section; named in web.config's configSections.</summary>
    public class ProviderConfigurationHandler : IConfigurationSectionHandler
    {
        public object Create(object parent, object context, XmlNode node)
        {
            ProviderConfiguration configuration = new ProviderConfiguration();
            configuration.LoadValuesFromConfigurationXml(node);
            return configuration;
        }
    }
}
