/*
 * Implements the data provider's stored-procedure calls against SQL Server through the Data Access
 * Application Block's SqlHelper. The constructor reads the default data provider's attributes from
 * DotNetNuke configuration once. Each call then prefixes the procedure name with the database
 * owner and object qualifier that the constructor normalised.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using DotNetNuke.Framework.Providers;
using DotNetNuke.Common.Utilities;

namespace ZalneLix.CB.Licensing
{
    public class SqlDataProvider : DataProvider
    {
		#region  Private Constants

		// user table column names
		private const string ColumnName_Users_Page = "page";
		private const string ColumnName_Users_Size = "size";
		private const string ColumnName_Users_RecordCount = "recordcount";

		private const string providerType = "data";

		#endregion

		#region  Instance Variable declarations

		private string mConnectionString;
		private string mProviderPath;
		private string mObjectQualifier;
		private string mDatabaseOwner;
		/// <summary>
		/// Field initialisers run before the constructor body, so the configuration is already
		/// loaded when the constructor reads from it.
		/// </summary>
		private ProviderConfiguration mProviderConfiguration = ProviderConfiguration.GetProviderConfiguration(providerType);

		#endregion

		#region  Constructors

		public SqlDataProvider()
		{
			// Read the configuration specific information for this provider
			Provider objProvider = ((Provider) (mProviderConfiguration.Providers[mProviderConfiguration.DefaultProvider]));

			// Read the attributes for this provider

			//Get Connection string from web.config
			mConnectionString = objProvider.Attributes["connectionString"];
			// A named entry in the configuration's connection strings, when given and non-empty,
			// replaces the inline connectionString attribute.
			if (objProvider.Attributes["connectionStringName"] != "" && ConfigurationManager.ConnectionStrings[objProvider.Attributes["connectionStringName"]].ConnectionString != "")
			{
				mConnectionString = ConfigurationManager.ConnectionStrings[objProvider.Attributes["connectionStringName"]].ConnectionString;
			}

			mProviderPath = objProvider.Attributes["providerPath"];
			mObjectQualifier = objProvider.Attributes["objectQualifier"];

			// Adds the separator so names join cleanly. For example, databaseOwner "dbo" and
			// objectQualifier "dnn" become "dbo." and "dnn_", giving
			// dbo.dnn_ZalneLix_CB_LicenseDomainsAdd; an empty qualifier stays empty, giving
			// dbo.ZalneLix_CB_LicenseDomainsAdd.
			if ((mObjectQualifier != "" & mObjectQualifier.EndsWith("_") == false))
			{
				mObjectQualifier += "_";
			}

			mDatabaseOwner = objProvider.Attributes["databaseOwner"];

			if ((mDatabaseOwner != "" & mDatabaseOwner.EndsWith(".") == false))
			{
				mDatabaseOwner += ".";
			}
		}

		#endregion

		#region  Properties

		public string ConnectionString
		{
			get { return mConnectionString; }
		}

		public string ProviderPath
		{
			get { return mProviderPath; }
		}

		public string ObjectQualifier
		{
			get { return mObjectQualifier; }
		}

		public string DatabaseOwner
		{
			get { return mDatabaseOwner; }
		}

		#endregion

        /// <summary>
        /// Uses DotNetNuke's Null helper to swap the framework's null-marker value for DBNull.Value
        /// before it is sent as a parameter.
        /// </summary>
        public object GetNull(object field)
		{
            return Null.GetNull(field, DBNull.Value);
		}

        /// <summary>
        /// Always returns null; the data methods below go through SqlHelper with the connection
        /// string rather than a SqlCommand.
        /// </summary>
        public override SqlCommand Command()
        {
		    return null;
        }

		public override Int32 ZalneLix_CB_LicenseDomainsAdd(string Domain, string LastCheck, string DomainStatus)
		{
            // When given parameter values, SqlHelper discovers the procedure's parameters and
            // assigns these values by position, so their order must match the procedure's
            // declaration. The first column of the first row is converted to Int32, and a null
            // result becomes 0.
            return Convert.ToInt32(SqlHelper.ExecuteScalar(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_LicenseDomainsAdd", Domain, LastCheck, DomainStatus));

		}
		public override void ZalneLix_CB_LicenseDomainsUpdate(int DomainLicId, string Domain, string LastCheck, string DomainStatus)
		{
            SqlHelper.ExecuteNonQuery(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_LicenseDomainsUpdate", DomainLicId, Domain, LastCheck, DomainStatus);

		}
		public override void ZalneLix_CB_LicenseDomainsDelete(int DomainLicId)
		{
            SqlHelper.ExecuteNonQuery(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_LicenseDomainsDelete", DomainLicId);

		}
        public override IDataReader ZalneLix_CB_LicenseDomainsGet(int DomainLicId)
		{
            // Returns an open reader whose connection stays open until the reader is closed, so
            // callers must dispose it, as the controller does with using.
            return SqlHelper.ExecuteReader(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_LicenseDomainsGet", DomainLicId);

		}

        public override int ZalneLix_CB_LicenseDomainsCountAll()
		{
            // An empty value array makes SqlHelper run the procedure without parameter discovery.
            return Convert.ToInt32(SqlHelper.ExecuteScalar(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_LicenseDomainsCountAll", new object[0]));
		}

        public override IDataReader ZalneLix_CB_LicenseDomainsGetAll()
        {
            return SqlHelper.ExecuteReader(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_LicenseDomainsGetAll", new object[0]);
        }
        public override void ZalneLix_CB_LicenseDomainsDeleteAll()
        {
            SqlHelper.ExecuteNonQuery(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_LicenseDomainsDeleteAll", new object[0]);
        }


        public override IDataReader ZalneLix_CB_GetDomainAliasByTabs()
        {
            return SqlHelper.ExecuteReader(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_GetDomainAliasByTabs", new object[0]);
        }
    }
}
