/*
 * Picks the concrete data access class by reflection once per application domain, caches its
 * parameterless constructor in the DotNetNuke data cache, and exposes the one resulting instance
 * through Instance. The abstract members are the stored-procedure calls that SqlDataProvider
 * implements and that the domains controller calls.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;

using DotNetNuke;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Framework.Providers;

namespace ZalneLix.CB.Licensing
{
    public abstract class DataProvider
    {
        #region Private Members

        private const string MDATAPROVIDERTYPE = "data";
        private const string MDATANAMESPACE = "ZalneLix.CB.Licensing";
        private const string MDATAASSEMBLYNAME = "ZalneLix.CB.Licensing";

        /// <summary>
        /// Set only in the static constructor, so every Instance call returns the same object.
        /// </summary>
        private static DataProvider _objProvider;

        #endregion

        #region Constructors

        static DataProvider()
        {
            // If the cache already holds the constructor, the reflection lookup below is skipped.
            ConstructorInfo objConstructor = (ConstructorInfo) DataCache.GetCache(MDATANAMESPACE + ".dataprovider");

            if (objConstructor == null)
            {
                //create the provider and cache it
                ProviderConfiguration objProviderConfiguration = ProviderConfiguration.GetProviderConfiguration(MDATAPROVIDERTYPE);
                // Starts as null so the error message below can still be built if reading the
                // configuration fails before a name is assigned.
                string strProviderTypeName = null;
                try
                {
                    // Read the configuration specific information for the current Provider
                    strProviderTypeName = MDATANAMESPACE + "." + objProviderConfiguration.DefaultProvider + ", " + MDATAASSEMBLYNAME + "." + objProviderConfiguration.DefaultProvider;
                    // The type actually loaded is SqlDataProvider in this assembly, whatever
                    // default provider the configuration names.
                    strProviderTypeName = MDATANAMESPACE + "." + "SqlDataProvider, " + MDATAASSEMBLYNAME;

                    // With throwOnError set to true, an unknown type throws here and is wrapped
                    // below.
                    Type objProvider = Type.GetType(strProviderTypeName, true);
                    objConstructor = objProvider.GetConstructor(Type.EmptyTypes);

                    //cache the provider
                    DataCache.SetCache(MDATANAMESPACE + ".dataprovider", objConstructor);
                }
                catch (Exception ex)
                {
                    // A failure here escapes the static constructor, so every later use of
                    // DataProvider fails with a TypeInitializationException.
                    throw new ApplicationException("Could not load data provider " + strProviderTypeName, ex);
                }

            }
            //call the constructor to get the instance
            _objProvider = (DataProvider) objConstructor.Invoke(null);
        }

        #endregion

        #region Shared/Static Methods

        public static DataProvider Instance()
        {
            return _objProvider;
        }

        #endregion

        #region DAL methods

        public abstract SqlCommand Command();

        #endregion

        #region Abstract Base Methods

        public abstract Int32 ZalneLix_CB_LicenseDomainsAdd(string Domain, string LastCheck, string DomainStatus);
        public abstract void ZalneLix_CB_LicenseDomainsUpdate(int DomainLicId, string Domain, string LastCheck, string DomainStatus);
        public abstract void ZalneLix_CB_LicenseDomainsDelete(int DomainLicId);
        public abstract IDataReader ZalneLix_CB_LicenseDomainsGet(int DomainLicId);
        public abstract int ZalneLix_CB_LicenseDomainsCountAll();
        public abstract IDataReader ZalneLix_CB_LicenseDomainsGetAll();
        public abstract void ZalneLix_CB_LicenseDomainsDeleteAll();
        public abstract IDataReader ZalneLix_CB_GetDomainAliasByTabs();

        #endregion
    }
}
