// Stand-in for DotNetNuke.Common.Utilities.Config (the DNN host): the site's connection string.
using System.Configuration;
using DotNetNuke.Framework.Providers;

namespace DotNetNuke.Common.Utilities
{
    public partial class Config
    {
        /// <summary>The data provider's connection string (its connectionStringName, else its connectionString).</summary>
        public static string GetConnectionString()
        {
            ProviderConfiguration configuration = ProviderConfiguration.GetProviderConfiguration("data");
            Provider provider = (Provider)configuration.Providers[configuration.DefaultProvider];
            string name = provider.Attributes["connectionStringName"];
            if (!string.IsNullOrEmpty(name) && ConfigurationManager.ConnectionStrings[name] != null)
                return ConfigurationManager.ConnectionStrings[name].ConnectionString;
            return provider.Attributes["connectionString"];
        }
    }
}
