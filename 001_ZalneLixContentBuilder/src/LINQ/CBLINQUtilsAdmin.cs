/*
 * Finds the connection string that DotNetNuke's default data provider is configured with, so
 * callers can open the same database; CBLINQUtils exposes the same method under another class
 * name.
 */
namespace ZalneLix.ContentBuilder.LINQ
{
    using System.Data.Linq.Mapping;
    using System.Data.Linq;
    using System.Configuration;
    using System.Web.Configuration;
    using DotNetNuke.Framework.Providers;
    
    public class CBLINQUtilsAdmin
    {
        #region static methods
        /// <summary>
        /// Starts from the connectionString attribute and uses the named connectionStrings entry
        /// instead when connectionStringName and that entry are both non-empty. A name that is set
        /// must exist, because a missing entry returns null and the chained ConnectionString access
        /// throws.
        /// </summary>
        public static string ReturnCurrentConnectionString()
        {
            ProviderConfiguration objProviderConfiguration = ProviderConfiguration.GetProviderConfiguration("data");
            Provider objProvider = ((Provider)(objProviderConfiguration.Providers[objProviderConfiguration.DefaultProvider]));
            string _connectionString = objProvider.Attributes["connectionString"];
            if (objProvider.Attributes["connectionStringName"] != "" && (ConfigurationManager.ConnectionStrings[objProvider.Attributes["connectionStringName"]].ConnectionString != ""))
            {
                _connectionString = ConfigurationManager.ConnectionStrings[objProvider.Attributes["connectionStringName"]].ConnectionString;
            }
            return _connectionString;
        }
        #endregion
    }

    /// <summary>The name the module's other controls use for the same connection helper.</summary>
    public class CBLINQUtils : CBLINQUtilsAdmin
    {
    }
}
