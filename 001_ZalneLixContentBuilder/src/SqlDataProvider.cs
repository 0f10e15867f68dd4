/*
 * Maps the content module's data operations onto SQL Server stored procedures, plus one inline
 * query, and hands back readers, a DataTable, scalars or nothing. The constructor reads the
 * DotNetNuke "data" provider settings once and normalises the owner and qualifier prefixes that
 * every procedure name is built from. One group of methods calls GetCommand, which stores a new
 * command and connection in the shared _command field, adds typed parameters by name, and opens
 * and closes the connection itself. The other group passes a positional value array to SqlHelper
 * with the ConnectionString property, so array order must follow each procedure's parameter order.
 * Returned readers keep their connection open until the caller closes them, and Command() exposes
 * whichever command GetCommand built last, so output values of the paged order searches must be
 * read through it before another call replaces it.
 */
using System;
using Microsoft.ApplicationBlocks.Data;
using System.Data.SqlClient;
using System.Data;
using DotNetNuke;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Controllers;
using DotNetNuke.Entities.Users;
using DotNetNuke.Security.Roles;
using DotNetNuke.Framework.Providers;
using System.Configuration;
using Framework=DotNetNuke.Framework;

namespace ZalneLix.ContentBuilder
{
	/// <summary>
	/// SQL Server implementation of DataProvider in which every override turns a base procedure
	/// name into DatabaseOwner + ObjectQualifier + name before calling it. An instance holds one
	/// _command at a time. A reader returned by an earlier call keeps its own command and is not
	/// affected when the field is replaced. Only Command() depends on which GetCommand-based call
	/// ran last on this instance.
	/// </summary>
	public class SqlDataProvider : DataProvider
	{
		private const string ColumnName_Users_Page = "page";
		private const string ColumnName_Users_Size = "size";
		private const string ColumnName_Users_RecordCount = "recordcount";
		#region Private Members		
		
		/// <summary>
		/// Key of the DotNetNuke provider configuration section read by the field initialiser
		/// below. The constructor uses that section's default provider entry.
		/// </summary>
		private const string providerType = "data";		
        /// <summary>
        /// Starts as the provider's connectionString attribute and is replaced by a named
        /// connection string when one is configured. Every SqlHelper call uses it, but GetCommand
        /// does not: GetCommand builds its connection from DotNetNuke's Config.GetConnectionString.
        /// The two groups of methods reach the same database only when both sources resolve to the
        /// same string.
        /// </summary>
        private string mConnectionString;		
        private string mProviderPath;
        /// <summary>
        /// After construction this is either empty or ends in an underscore, so it can be placed
        /// directly in front of a base procedure name without a separator.
        /// </summary>
        private string mObjectQualifier;
        /// <summary>
        /// After construction this is either empty or ends in a dot, so owner + qualifier + name
        /// forms a valid two-part or one-part procedure name.
        /// </summary>
        private string mDatabaseOwner;
        /// <summary>
        /// Replaced on every GetCommand call and returned by Command(). CommentsSelect and the two
        /// order searches declare a local with the same name, but the local gets the object
        /// GetCommand already stored here, so the field and the local refer to the same command.
        /// </summary>
        SqlCommand _command;
        /// <summary>
        /// Field initialisers run before the constructor body, so this configuration is already
        /// loaded when the constructor looks up the default provider in it.
        /// </summary>
        private Framework.Providers.ProviderConfiguration mProviderConfiguration = Framework.Providers.ProviderConfiguration.GetProviderConfiguration(providerType);
        #endregion
        
        #region Constructors
        
        /// <summary>
        /// Reads the default "data" provider entry and fills the four settings fields from its
        /// attributes. The connection string is chosen first, then the qualifier and owner are read
        /// and given their trailing separators. Nothing here opens a connection; the first database
        /// access happens only when a data method runs.
        /// </summary>
        public SqlDataProvider()
        {
            // Read the configuration specific information for this provider
            Framework.Providers.Provider objProvider = ((Framework.Providers.Provider)(mProviderConfiguration.Providers[mProviderConfiguration.DefaultProvider]));

            // Read the attributes for this provider
            //Get Connection string from web.config
            mConnectionString = objProvider.Attributes["connectionString"];


            //To support hosted providers, connectionStringName must be set
            if (objProvider.Attributes["connectionStringName"] != "")
            {
                // The named entry replaces the connectionString attribute only when its value is
                // non-empty. An empty named entry leaves the attribute's value in place.
                if (ConfigurationManager.ConnectionStrings[objProvider.Attributes["connectionStringName"]].ConnectionString != "")
                {
                    mConnectionString = ConfigurationManager.ConnectionStrings[objProvider.Attributes["connectionStringName"]].ConnectionString;
                }
            }

            // Read the attributes for this provider
            mProviderPath = objProvider.Attributes["providerPath"];
            // The qualifier is a table and procedure prefix shared by the whole installation.
            // Appending the underscore here means no method has to add one when it builds a name.
            mObjectQualifier = objProvider.Attributes["objectQualifier"];

            // For example "dnn" becomes "dnn_", while "dnn_" and "" stay as they are. An empty
            // qualifier means procedure names get no prefix at all, so "ZalneLix_CB_Authors_All"
            // is called by that plain name.
            if ((mObjectQualifier != "" & mObjectQualifier.EndsWith("_") == false))
            {
                mObjectQualifier += "_";
            }

            mDatabaseOwner = objProvider.Attributes["databaseOwner"];

            // Same rule as the qualifier, with "." as the separator. For example, "dbo" becomes
            // "dbo.". Together they give names such as "dbo.dnn_ZalneLix_CB_Articles_Insert".
            if ((mDatabaseOwner != "" & mDatabaseOwner.EndsWith(".") == false))
            {
                mDatabaseOwner += ".";
            }
        }
        
        #endregion

        #region Private Methods
        
        /// <summary>
        /// Convert the specified field to DBNull if null
        /// </summary>
        /// <param name="field">The field to check</param>
        /// <returns>The converted field</returns>
        public object GetNull(object field)
        {
            // Delegates to DotNetNuke's Null.GetNull with DBNull.Value as the replacement. A value
            // that the Null class treats as null comes back as DBNull.Value and is sent as SQL
            // NULL when used as a parameter value. Any other value is returned unchanged. The
            // Object-typed arguments of the GetCommand-based methods can take such a result.
            return Null.GetNull(field, DBNull.Value);
        }
        
        #endregion

        #region Public Properties
        /// <summary>
        /// Exposes the string chosen in the constructor. The SqlHelper-based methods pass it on
        /// every call, and ZalneLix_CB_ConnectionsAdd and ZalneLix_CB_ConnectionsUpdate reach it as
        /// this.ConnectionString because a parameter there has the same name.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                return mConnectionString;
            }
        }
        public string ProviderPath
        {
            get
            {
                return mProviderPath;
            }
        }
        /// <summary>
        /// Returned as normalised by the constructor: empty, or ending in an underscore.
        /// </summary>
        public string ObjectQualifier
        {
            get
            {
                return mObjectQualifier;
            }
        }
        /// <summary>
        /// Returned as normalised by the constructor: empty, or ending in a dot. It always precedes
        /// ObjectQualifier when names are built.
        /// </summary>
        public string DatabaseOwner
        {
            get
            {
                return mDatabaseOwner;
            }
        }
        #endregion

        #region Public Methods

        public override int ContentsAdd(String title, Object authorID, Object magazineID, Object categoryID, string description,
            String body, String bodyAuth, byte bodyHtml, string image, bool requiredAuth, int userID, Guid articleGuid, bool approved,
			DateTime CreatedDate, string EditorNote, bool IsFeatured, Object IsFeaturedExpiryDate, bool IsNew, Object IsNewExpiryDate,
			bool Published, Object StartPublishing, Object ArchiveOnDate, string SEOTitle, string SEODescription, string SEOKeywords,
			bool IsVideo, string ExternalUrl, string ExternalUrlText, bool ExternalUrlNewWindow, int templateID, bool isStoreItem,
			string contentType, bool commentsEnabled, bool IsCommentsExpanded, bool IsRelatedContentExpanded, bool VersionsEnabled, string DefaultLanguage) // *** 5.1.3 updated ***
        {
            _command = GetCommand("ZalneLix_CB_Articles_Insert");
            // The ten SqlParameter arguments are, in order, name, type, size, direction, nullable
            // flag, precision, scale, source column, source version and value. This one is the
            // only output parameter. It starts as DBNull and holds the new id after
            // ExecuteNonQuery returns.
            _command.Parameters.Add(new SqlParameter("@ArticleID", SqlDbType.Int, 4, ParameterDirection.Output, false, 0, 0, String.Empty, DataRowVersion.Proposed, DBNull.Value));
            // Size caps variable-length string parameters, so a title longer than 500 characters
            // is cut to 500 when sent rather than rejected.
            _command.Parameters.Add(new SqlParameter("@Title", SqlDbType.NVarChar, 500, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, title));
            _command.Parameters.Add(new SqlParameter("@AuthorID", SqlDbType.Int, 4, ParameterDirection.Input, true, 10, 0, String.Empty, DataRowVersion.Proposed, authorID));
            _command.Parameters.Add(new SqlParameter("@MagazineID", SqlDbType.Int, 4, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, magazineID));
            _command.Parameters.Add(new SqlParameter("@ClassificationID", SqlDbType.Int, 4, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, categoryID));
            _command.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, 2000, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, description));
            // A size of 0 lets SqlClient take the length from the value, so NText bodies of any
            // length are sent whole.
            _command.Parameters.Add(new SqlParameter("@Body", SqlDbType.NText, 0, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, body));
			_command.Parameters.Add(new SqlParameter("@BodyAuth", SqlDbType.NText, 0, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, bodyAuth));
            _command.Parameters.Add(new SqlParameter("@BodyHtml", SqlDbType.Bit, 0, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, bodyHtml));
            _command.Parameters.Add(new SqlParameter("@CreatedByUser", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, userID));
            // The image value is limited to 50 characters. A longer path or file name is cut at
            // that length when sent.
            _command.Parameters.Add(new SqlParameter("@Image", SqlDbType.NVarChar, 50, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, image));
            _command.Parameters.Add(new SqlParameter("@RequiredAuth", SqlDbType.Bit, 0, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, requiredAuth));
            _command.Parameters.Add(new SqlParameter("@ArticleGUID", SqlDbType.UniqueIdentifier, 0, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, articleGuid));
            _command.Parameters.Add(new SqlParameter("@Approved", SqlDbType.Bit, 0, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, approved));
			_command.Parameters.Add(new SqlParameter("@CreatedDate", SqlDbType.DateTime, 0, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, CreatedDate));
			_command.Parameters.Add(new SqlParameter("@EditorNote", SqlDbType.NText, 0, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, EditorNote));
			_command.Parameters.Add(new SqlParameter("@IsFeatured", SqlDbType.Bit, 0, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, IsFeatured));
			// Typed as Object so that "no expiry" can be sent as DBNull.Value. The same applies to
			// @IsNewExpiryDate, @StartPublishing and @ArchiveOnDate.
			_command.Parameters.Add(new SqlParameter("@IsFeaturedExpiryDate", SqlDbType.DateTime, 0, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, IsFeaturedExpiryDate));
			_command.Parameters.Add(new SqlParameter("@IsNew", SqlDbType.Bit, 0, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, IsNew));
			_command.Parameters.Add(new SqlParameter("@IsNewExpiryDate", SqlDbType.DateTime, 0, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, IsNewExpiryDate));
			_command.Parameters.Add(new SqlParameter("@Published", SqlDbType.Bit, 0, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, Published));
			_command.Parameters.Add(new SqlParameter("@StartPublishing", SqlDbType.DateTime, 0, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, StartPublishing));
			_command.Parameters.Add(new SqlParameter("@ArchiveOnDate", SqlDbType.DateTime, 0, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, ArchiveOnDate));
			_command.Parameters.Add(new SqlParameter("@SEOTitle", SqlDbType.NVarChar, 500, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, SEOTitle));
			_command.Parameters.Add(new SqlParameter("@SEODescription", SqlDbType.NVarChar, 2000, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, SEODescription));
			_command.Parameters.Add(new SqlParameter("@SEOKeywords", SqlDbType.NVarChar, 500, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, SEOKeywords));
			// The 500 passed as size has no effect on a Bit parameter, because size is ignored for
			// fixed-length types. The same holds for @ExternalUrlNewWindow.
			_command.Parameters.Add(new SqlParameter("@IsVideo", SqlDbType.Bit, 500, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, IsVideo));
			_command.Parameters.Add(new SqlParameter("@ExternalUrl", SqlDbType.NVarChar, 2500, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, ExternalUrl));
			_command.Parameters.Add(new SqlParameter("@ExternalUrlText", SqlDbType.NVarChar, 250, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, ExternalUrlText));
			_command.Parameters.Add(new SqlParameter("@ExternalUrlNewWindow", SqlDbType.Bit, 500, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, ExternalUrlNewWindow));
			_command.Parameters.Add(new SqlParameter("@TemplateId", SqlDbType.Int, 4, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, templateID));
			_command.Parameters.Add(new SqlParameter("@IsStoreItem", SqlDbType.Bit, 0, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, isStoreItem));
			// Content type strings are limited to 15 characters, and @DefaultLanguage to 20.
			_command.Parameters.Add(new SqlParameter("@ContentType", SqlDbType.NVarChar, 15, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, contentType));
			_command.Parameters.Add(new SqlParameter("@CommentsEnabled", SqlDbType.Bit, 0, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, commentsEnabled));
			_command.Parameters.Add(new SqlParameter("@IsCommentsExpanded", SqlDbType.Bit, 0, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, IsCommentsExpanded));
			_command.Parameters.Add(new SqlParameter("@IsRelatedContentExpanded", SqlDbType.Bit, 0, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, IsRelatedContentExpanded));
			_command.Parameters.Add(new SqlParameter("@VersionsEnabled", SqlDbType.Bit, 0, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, VersionsEnabled));
			_command.Parameters.Add(new SqlParameter("@DefaultLanguage", SqlDbType.NVarChar, 20, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, DefaultLanguage));

            // To fix SQL 2005 TEXT/NTEXT mixing problem
            SqlCommand command = new SqlCommand("SET ARITHABORT ON", _command.Connection);
            // The SET statement must run on the same open connection as the procedure, because
            // session options apply only to the connection they are issued on. That is why the
            // connection is opened first, the option is set, and the insert then runs on it before
            // the connection is closed.
            _command.Connection.Open();
            command.ExecuteNonQuery();
            
            try
            {
                _command.ExecuteNonQuery();			
                // Reads the id the procedure assigned. If the procedure leaves @ArticleID NULL,
                // the DBNull value cannot be unboxed to int and the call throws. The finally block
                // still closes the connection in that case.
                return ((int)(_command.Parameters["@ArticleID"].Value));
            }
            finally
            {
                _command.Connection.Close();
            }
        }
        
        public override void ContentsUpdate(int itemID, String title, Object authorID, Object magazineID, Object categoryID, string description,
            String body, String bodyAuth, byte bodyHtml, string image, bool requiredAuth, int userID, bool approved,
			DateTime CreatedDate, string EditorNote, bool IsFeatured, Object IsFeaturedExpiryDate, bool IsNew, Object IsNewExpiryDate,
			bool Published, Object StartPublishing, Object ArchiveOnDate, string SEOTitle, string SEODescription, string SEOKeywords,
			bool IsVideo, string ExternalUrl, string ExternalUrlText, bool ExternalUrlNewWindow, int templateID, bool isStoreItem,
			string contentType, bool commentsEnabled, bool IsCommentsExpanded, bool IsRelatedContentExpanded, bool VersionsEnabled, string DefaultLanguage) // *** 5.1.3 updated ***
        {
            _command = GetCommand("ZalneLix_CB_Articles_Update");
            // Here @ArticleID is an input identifying the article to change, not the output used
            // by the insert.
            _command.Parameters.Add(new SqlParameter("@ArticleID", SqlDbType.Int, 4, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, itemID));
            _command.Parameters.Add(new SqlParameter("@Title", SqlDbType.NVarChar, 500, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, title));
            _command.Parameters.Add(new SqlParameter("@AuthorID", SqlDbType.Int, 4, ParameterDirection.Input, true, 10, 0, String.Empty, DataRowVersion.Proposed, authorID));
            _command.Parameters.Add(new SqlParameter("@MagazineID", SqlDbType.Int, 4, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, magazineID));
            _command.Parameters.Add(new SqlParameter("@ClassificationID", SqlDbType.Int, 4, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, categoryID));
            _command.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, 2000, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, description));
            _command.Parameters.Add(new SqlParameter("@Body", SqlDbType.NText, 0, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, body));
			_command.Parameters.Add(new SqlParameter("@BodyAuth", SqlDbType.NText, 0, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, bodyAuth));
            _command.Parameters.Add(new SqlParameter("@BodyHtml", SqlDbType.Bit, 0, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, bodyHtml));
            _command.Parameters.Add(new SqlParameter("@UpdatedByUser", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, userID));
            _command.Parameters.Add(new SqlParameter("@Image", SqlDbType.NVarChar, 50, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, image));
            _command.Parameters.Add(new SqlParameter("@RequiredAuth", SqlDbType.Bit, 0, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, requiredAuth));
            _command.Parameters.Add(new SqlParameter("@Approved", SqlDbType.Bit, 0, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, approved));
			_command.Parameters.Add(new SqlParameter("@CreatedDate", SqlDbType.DateTime, 0, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, CreatedDate));
			_command.Parameters.Add(new SqlParameter("@EditorNote", SqlDbType.NText, 0, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, EditorNote));
			_command.Parameters.Add(new SqlParameter("@IsFeatured", SqlDbType.Bit, 0, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, IsFeatured));
			_command.Parameters.Add(new SqlParameter("@IsFeaturedExpiryDate", SqlDbType.DateTime, 0, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, IsFeaturedExpiryDate));
			_command.Parameters.Add(new SqlParameter("@IsNew", SqlDbType.Bit, 0, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, IsNew));
			_command.Parameters.Add(new SqlParameter("@IsNewExpiryDate", SqlDbType.DateTime, 0, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, IsNewExpiryDate));
			_command.Parameters.Add(new SqlParameter("@Published", SqlDbType.Bit, 0, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, Published));
			_command.Parameters.Add(new SqlParameter("@StartPublishing", SqlDbType.DateTime, 0, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, StartPublishing));
			_command.Parameters.Add(new SqlParameter("@ArchiveOnDate", SqlDbType.DateTime, 0, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, ArchiveOnDate));
			_command.Parameters.Add(new SqlParameter("@SEOTitle", SqlDbType.NVarChar, 500, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, SEOTitle));
			_command.Parameters.Add(new SqlParameter("@SEODescription", SqlDbType.NVarChar, 2000, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, SEODescription));
			_command.Parameters.Add(new SqlParameter("@SEOKeywords", SqlDbType.NVarChar, 500, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, SEOKeywords));
			_command.Parameters.Add(new SqlParameter("@IsVideo", SqlDbType.Bit, 500, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, IsVideo));
			_command.Parameters.Add(new SqlParameter("@ExternalUrl", SqlDbType.NVarChar, 2500, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, ExternalUrl));
			_command.Parameters.Add(new SqlParameter("@ExternalUrlText", SqlDbType.NVarChar, 250, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, ExternalUrlText));
			_command.Parameters.Add(new SqlParameter("@ExternalUrlNewWindow", SqlDbType.Bit, 500, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, ExternalUrlNewWindow));
			_command.Parameters.Add(new SqlParameter("@TemplateId", SqlDbType.Int, 4, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, templateID));
			_command.Parameters.Add(new SqlParameter("@IsStoreItem", SqlDbType.Bit, 0, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, isStoreItem));
			_command.Parameters.Add(new SqlParameter("@ContentType", SqlDbType.NVarChar, 15, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, contentType));
			_command.Parameters.Add(new SqlParameter("@CommentsEnabled", SqlDbType.Bit, 0, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, commentsEnabled));
			_command.Parameters.Add(new SqlParameter("@IsCommentsExpanded", SqlDbType.Bit, 0, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, IsCommentsExpanded));
			_command.Parameters.Add(new SqlParameter("@IsRelatedContentExpanded", SqlDbType.Bit, 0, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, IsRelatedContentExpanded));
			_command.Parameters.Add(new SqlParameter("@VersionsEnabled", SqlDbType.Bit, 0, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, VersionsEnabled));
			_command.Parameters.Add(new SqlParameter("@DefaultLanguage", SqlDbType.NVarChar, 20, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, DefaultLanguage));

            // To fix SQL 2005 TEXT/NTEXT mixing problem
            SqlCommand command = new SqlCommand("SET ARITHABORT ON", _command.Connection);
            // As in ContentsAdd, the connection is opened before the SET runs so that the option
            // is in force for the update on the same session.
            _command.Connection.Open();
            command.ExecuteNonQuery();
            
            try
            {
                _command.ExecuteNonQuery();				
            }
            finally
            {
                _command.Connection.Close();
            }
        }
        
        /// <summary>
        /// Deletes one article through ZalneLix_CB_Articles_Delete inside an explicit local
        /// transaction. The work is committed only if the procedure completes without an exception.
        /// </summary>
        public override void ContentsDelete(int itemID)
        {
            _command = GetCommand("ZalneLix_CB_Articles_Delete");
            _command.Parameters.Add(new SqlParameter("@ArticleID", SqlDbType.Int, 4, ParameterDirection.Input, false, 10, 0, String.Empty, DataRowVersion.Proposed, itemID));
            _command.Connection.Open();
            
            SqlTransaction trans;
            
            // The transaction is begun on the already opened connection. It covers everything the
            // procedure does in this session, not only a single statement.
            trans = _command.Connection.BeginTransaction();
            // SqlClient refuses to execute a command on a connection that has a pending local
            // transaction unless the command carries that transaction, so this assignment has to
            // come before ExecuteNonQuery.
            _command.Transaction = trans;
            try
            {
                _command.ExecuteNonQuery();
                trans.Commit();
            }
            catch(Exception ex)
            {
                // Any failure undoes the procedure's changes before the exception goes back to the
                // caller. The finally block then closes the connection whether the call committed
                // or rolled back.
                trans.Rollback();
                throw ex;
            }
            finally
            {
                _command.Connection.Close();
            }
        }
        
        /// <summary>
        /// Returns an open reader over the article row that the procedure selects for this id,
        /// version and language. CloseConnection ties the connection to the reader, so the caller
        /// must close or dispose the reader to free the connection.
        /// </summary>
        public override SqlDataReader ContentsSelectOne(int itemID, int VersionId, string Language)
        {
            _command = GetCommand("ZalneLix_CB_Articles_GetOne");
            _command.Parameters.Add(new SqlParameter("@ArticleID", SqlDbType.Int, 4, ParameterDirection.Input, false, 10, 0, String.Empty, DataRowVersion.Proposed, itemID));
			_command.Parameters.Add(new SqlParameter("@VersionId", SqlDbType.Int, 4, ParameterDirection.Input, false, 10, 0, String.Empty, DataRowVersion.Proposed, VersionId));
			_command.Parameters.Add(new SqlParameter("@Language", SqlDbType.NVarChar, 20, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, Language));
            _command.Connection.Open();
            return _command.ExecuteReader(CommandBehavior.CloseConnection);	
        }

        /// <summary>
        /// Passes the article and module ids to ZalneLix_CB_Articles_GetArticleTitle and returns
        /// its reader. The caller closes the reader, which also closes the connection.
        /// </summary>
        public override SqlDataReader ContentsSelectGetArticleTitle(int itemID, int moduleId)
        {
            _command = GetCommand("ZalneLix_CB_Articles_GetArticleTitle");
            _command.Parameters.Add(new SqlParameter("@ArticleID", SqlDbType.Int, 4, ParameterDirection.Input, false, 10, 0, String.Empty, DataRowVersion.Proposed, itemID));
            _command.Parameters.Add(new SqlParameter("@ModuleID", SqlDbType.Int, 4, ParameterDirection.Input, false, 10, 0, String.Empty, DataRowVersion.Proposed, moduleId));
            _command.Connection.Open();
            return _command.ExecuteReader(CommandBehavior.CloseConnection);	
        }

        public override SqlDataReader ArticlesSelectOneXML(int itemID, int moduleId, int VersionId, string Language)
        {
            _command = GetCommand("ZalneLix_CB_Articles_GetOne_XML");
            _command.Parameters.Add(new SqlParameter("@ArticleID", SqlDbType.Int, 4, ParameterDirection.Input, false, 10, 0, String.Empty, DataRowVersion.Proposed, itemID));
            _command.Parameters.Add(new SqlParameter("@ModuleID", SqlDbType.Int, 4, ParameterDirection.Input, false, 10, 0, String.Empty, DataRowVersion.Proposed, moduleId));
			_command.Parameters.Add(new SqlParameter("@VersionId", SqlDbType.Int, 4, ParameterDirection.Input, false, 10, 0, String.Empty, DataRowVersion.Proposed, VersionId));
			_command.Parameters.Add(new SqlParameter("@Language", SqlDbType.NVarChar, 20, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, Language));
            _command.Connection.Open();
            return _command.ExecuteReader(CommandBehavior.CloseConnection);	
        }
        
        /// <summary>
        /// Reads the first row of ZalneLix_CB_Articles_GetBody and builds the displayed text from
        /// its Body and BodyAuth columns. It returns null when the procedure yields no row. Access
        /// depends only on the canSeeSubscriberBody flag, while the overload below decides it from
        /// DotNetNuke users and roles.
        /// </summary>
        public override string ContentsSelectBody(int articleID, bool canSeeSubscriberBody, int VersionId, string Language)
        {
            _command = GetCommand("ZalneLix_CB_Articles_GetBody");
            _command.Parameters.Add(new SqlParameter("@ArticleID", SqlDbType.Int, 4, ParameterDirection.Input, false, 10, 0, String.Empty, DataRowVersion.Proposed, articleID));
			_command.Parameters.Add(new SqlParameter("@VersionId", SqlDbType.Int, 4, ParameterDirection.Input, false, 10, 0, String.Empty, DataRowVersion.Proposed, VersionId));
			_command.Parameters.Add(new SqlParameter("@Language", SqlDbType.NVarChar, 20, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, Language));
            _command.Connection.Open();
            SqlDataReader dr = _command.ExecuteReader(CommandBehavior.CloseConnection);
            
            if (dr != null)
            {
                try
                {
                    if (dr.Read())
                    {
                        // Example: with Body "Intro" and BodyAuth "More", a reader for whom
                        // canSeeSubscriberBody is true gets "Intro<br/><br/>More", and anyone else
                        // gets "Intro". A NULL column reads as an empty string through DBNull's
                        // ToString, so a NULL BodyAuth also yields Body alone.
                        if (canSeeSubscriberBody)
                        {
                            if (dr["BodyAuth"].ToString() != String.Empty)
                            {
                                return dr["Body"].ToString() + "<br/><br/>" + dr["BodyAuth"].ToString();
                            }
                            else
                            {
                                return dr["Body"].ToString();
                            }
                        }
                        else
                        {
                            return dr["Body"].ToString();
                        }
                    }
                    else
                    {
                        return null;
                    }
                }
                finally
                {
                    // Closing the reader also closes the connection because of CloseConnection.
                    // The state check that follows normally finds the connection already closed
                    // and does nothing.
                    dr.Close();
                    if (_command.Connection.State == ConnectionState.Open)
                    {
                        _command.Connection.Close();
                    }
                }
            }
            else
            {
                return null;
            }            
        }

        // returns the article body
        public override string ContentsSelectBody(int PortalID, int articleID, string RoleName, string UserName, int VersionId, string Language)
        {
            // This overload decides access from DotNetNuke data instead of a flag. RoleName is a
            // ';'-separated list of role names, and the subscriber text is appended when the named
            // user belongs to at least one of those roles or is a superuser.
            _command = GetCommand("ZalneLix_CB_Articles_GetBody");
            _command.Parameters.Add(new SqlParameter("@ArticleID", SqlDbType.Int, 4, ParameterDirection.Input, false, 10, 0, String.Empty, DataRowVersion.Proposed, articleID));
			_command.Parameters.Add(new SqlParameter("@VersionId", SqlDbType.Int, 4, ParameterDirection.Input, false, 10, 0, String.Empty, DataRowVersion.Proposed, VersionId));
			_command.Parameters.Add(new SqlParameter("@Language", SqlDbType.NVarChar, 20, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, Language));
            _command.Connection.Open();
            SqlDataReader dr = _command.ExecuteReader(CommandBehavior.CloseConnection);
            
            if (dr != null)
            {
                try
                {
                    if (dr.Read())
                    {
                        // With no role list or no user name there is nothing to check, so every
                        // reader gets Body alone.
                        if ((RoleName != String.Empty) && (UserName != String.Empty))
                        {
                            // Example: "Editors;;Subscribers" splits into "Editors", "" and
                            // "Subscribers". The empty entry is skipped inside the loop, so
                            // trailing or doubled separators do no harm.
                            string[] RolesList = RoleName.Split(";".ToCharArray());
                            bool Authorized = false;
                            RoleController RoleControl = new RoleController();

                            //Get User Info
                            UserInfo UserData = UserController.GetUserByName(PortalID, UserName);

                            // if the user is found
                            if (UserData != null)
                            {
                                // Role names are checked in list order. Each name costs one role
                                // lookup and at most one user-role lookup against the portal.
                                for (int i = 0; i < RolesList.Length; i++)
                                {
                                    if (RolesList[i] != String.Empty)
                                    {
                                        // A name with no matching role in the portal leaves
                                        // Authorized as it was, and the loop moves on to the next
                                        // name.
                                        RoleInfo RoleData = RoleControl.GetRoleByName(PortalID, RolesList[i]);

                                        if (RoleData != null)
                                        {
                                            // Authorized becomes true when a user-role link exists
                                            // for this user and role. The break below stops at the
                                            // first such role, so the remaining names are not
                                            // looked up.
                                            Authorized = (RoleControl.GetUserRole(PortalID, UserData.UserID, RoleData.RoleID)==null)?false:true;
                                        }
                                        if (Authorized)
                                            break;
                                    }
                                }
                            }
                            
                            if (UserData != null)
                            {
                                // Superusers get the full text even if they hold none of the
                                // listed roles. Example: a superuser with an empty role match
                                // still receives Body plus "<br/><br/>" plus BodyAuth when
                                // BodyAuth is non-empty.
                                if (Authorized || UserData.IsSuperUser) //super users have access to whatever
                                {
                                    if (dr["BodyAuth"].ToString() != String.Empty)
                                    {
                                        return dr["Body"].ToString() + "<br/><br/>" + dr["BodyAuth"].ToString();
                                    }
                                    else
                                    {
                                        return dr["Body"].ToString();
                                    }
                                }
                                else
                                {
                                    return dr["Body"].ToString();
                                }
                            }
                            // Reached only when the user name matches no user in the portal. The
                            // caller then gets null even though the article row exists.
                            return null;
                        }
                        else
                        {
                            return dr["Body"].ToString();
                        }
                    }
                    else
                    {
                        return null;
                    }
                }
                finally
                {
                    // Closing the reader closes the connection through CloseConnection, so this
                    // overload needs no separate connection check.
                    dr.Close();
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns a reader over ZalneLix_CB_Articles_GetAll. Filters other than title are Object
        /// so that callers can send DBNull.Value for any they do not use. The classification filter
        /// is sent as text of up to 50 characters, while magazine, author and the count limit go as
        /// int, and visited and marked as bit.
        /// </summary>
        public override SqlDataReader ContentsSelectAll(string title, Object magazineID, Object classification, Object authorID, Object maxNumber, Object visited, Object marked)
        {
            _command = GetCommand("ZalneLix_CB_Articles_GetAll");
            _command.Parameters.Add(new SqlParameter("@Title", SqlDbType.NVarChar, 100, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, title));
            _command.Parameters.Add(new SqlParameter("@MagazineID", SqlDbType.Int, 4, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, magazineID));
            _command.Parameters.Add(new SqlParameter("@Classification", SqlDbType.NVarChar, 50, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, classification));
            _command.Parameters.Add(new SqlParameter("@AuthorID", SqlDbType.Int, 4, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, authorID));
            _command.Parameters.Add(new SqlParameter("@MaxNumber", SqlDbType.Int, 4, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, maxNumber));
            _command.Parameters.Add(new SqlParameter("@Visited", SqlDbType.Bit, 1, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, visited));
            _command.Parameters.Add(new SqlParameter("@Marked", SqlDbType.Bit, 1, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, marked));
            _command.Connection.Open();
            return _command.ExecuteReader(CommandBehavior.CloseConnection);	
        }

        /// <summary>
        /// Binds eleven values for ZalneLix_CB_Articles_GetAll_XML and returns its reader. Keyword
        /// matching, paging, sorting and role filtering all happen in the procedure. SortBy and
        /// UserRoleIds are VarChar(100) and Language is VarChar(20), so longer values are cut and
        /// characters outside the database code page may not survive the non-Unicode type.
        /// </summary>
        public override SqlDataReader ContentsSelectAllXML(string keywords, bool searchBody,int moduleID, Object searchID, 
        int pageSize, int pageIndex, string sortBy, Object approved, int portalID,  string UserRoleIds, string Language)
        {
            _command = GetCommand("ZalneLix_CB_Articles_GetAll_XML");
            _command.Parameters.Add(new SqlParameter("@Keywords", SqlDbType.NVarChar, 500, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, keywords));
            _command.Parameters.Add(new SqlParameter("@SearchBody", SqlDbType.Bit, 0, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, searchBody));
            _command.Parameters.Add(new SqlParameter("@ModuleID", SqlDbType.Int, 0, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, moduleID));
            // searchID is Object so that DBNull.Value can be sent when there is no stored search.
            // Otherwise it must hold a Guid for the UniqueIdentifier type.
            _command.Parameters.Add(new SqlParameter("@SearchID", SqlDbType.UniqueIdentifier, 0, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, searchID));
            _command.Parameters.Add(new SqlParameter("@PageSize", SqlDbType.Int, 0, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, pageSize));
            _command.Parameters.Add(new SqlParameter("@PageIndex", SqlDbType.Int, 0, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, pageIndex));
            _command.Parameters.Add(new SqlParameter("@SortBy", SqlDbType.VarChar, 100, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, sortBy));
            _command.Parameters.Add(new SqlParameter("@Approved", SqlDbType.Bit, 0, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, approved));
            _command.Parameters.Add(new SqlParameter("@PortalID", SqlDbType.Int, 0, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, portalID));
            _command.Parameters.Add(new SqlParameter("@UserRoleIds", SqlDbType.VarChar, 100, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, UserRoleIds));
			_command.Parameters.Add(new SqlParameter("@Language", SqlDbType.VarChar, 20, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, Language));
            _command.Connection.Open();
            return _command.ExecuteReader(CommandBehavior.CloseConnection);	
        }

        /// <summary>
        /// Same parameters as ContentsSelectAllXML without the role ids and language, sent to
        /// ZalneLix_CB_Articles_GetAll_Search. The returned reader must be closed by the caller.
        /// </summary>
        public override SqlDataReader ContentsSelectAllSearch(string keywords, bool searchBody,int moduleID, Object searchID, 
            int pageSize, int pageIndex, string sortBy, Object approved, int portalID)
        {
            _command = GetCommand("ZalneLix_CB_Articles_GetAll_Search");
            _command.Parameters.Add(new SqlParameter("@Keywords", SqlDbType.NVarChar, 500, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, keywords));
            _command.Parameters.Add(new SqlParameter("@SearchBody", SqlDbType.Bit, 0, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, searchBody));
            _command.Parameters.Add(new SqlParameter("@ModuleID", SqlDbType.Int, 0, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, moduleID));
            _command.Parameters.Add(new SqlParameter("@SearchID", SqlDbType.UniqueIdentifier, 0, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, searchID));
            _command.Parameters.Add(new SqlParameter("@PageSize", SqlDbType.Int, 0, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, pageSize));
            _command.Parameters.Add(new SqlParameter("@PageIndex", SqlDbType.Int, 0, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, pageIndex));
            _command.Parameters.Add(new SqlParameter("@SortBy", SqlDbType.VarChar, 100, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, sortBy));
            _command.Parameters.Add(new SqlParameter("@Approved", SqlDbType.Bit, 0, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, approved));
            _command.Parameters.Add(new SqlParameter("@PortalID", SqlDbType.Int, 0, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, portalID));
            _command.Connection.Open();
            return _command.ExecuteReader(CommandBehavior.CloseConnection);	
        }

        /// <summary>
        /// Returns the reader from ZalneLix_CB_Rating_Get for one article. What the rows contain is
        /// defined by the procedure, and the caller must close the reader.
        /// </summary>
        public override SqlDataReader ContentsSelectRating(int articleID)
        {
            _command = GetCommand("ZalneLix_CB_Rating_Get");
            _command.Parameters.Add(new SqlParameter("@ArticleID", SqlDbType.Int, 4, ParameterDirection.Input, false, 10, 0, String.Empty, DataRowVersion.Proposed, articleID));
            _command.Connection.Open();
            return _command.ExecuteReader(CommandBehavior.CloseConnection);	
        }

        /// <summary>
        /// Sends a single rating value for the article. How it is stored is left to
        /// ZalneLix_CB_Rating_Set.
        /// </summary>
        public override void ContentsSetRating(int articleID, int rate)
        {
            _command = GetCommand("ZalneLix_CB_Rating_Set");
            _command.Parameters.Add(new SqlParameter("@ArticleID", SqlDbType.Int, 4, ParameterDirection.Input, false, 10, 0, String.Empty, DataRowVersion.Proposed, articleID));
            _command.Parameters.Add(new SqlParameter("@Rate", SqlDbType.Int, 4, ParameterDirection.Input, false, 10, 0, String.Empty, DataRowVersion.Proposed, rate));

            _command.Connection.Open();
            _command.ExecuteNonQuery();
            _command.Connection.Close();
        }


        #region Articles

        /// <summary>
        /// The classification ids travel as one NVarChar(100) string. How that list is separated
        /// and parsed is left to ZalneLix_CB_Articles_List_By_Category, and anything past 100
        /// characters is cut before the procedure sees it.
        /// </summary>
        public override SqlDataReader ZalneLix_CB_ArticlesListByCategory(string ClassificationsIDs,
                                                                        bool NoLinks,
                                                                        int PortalID,
                                                                        int UserId)
        {
            _command = GetCommand("ZalneLix_CB_Articles_List_By_Category");
            _command.Parameters.Add(new SqlParameter("@ClassificationIDs", SqlDbType.NVarChar, 100, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, ClassificationsIDs));
            _command.Parameters.Add(new SqlParameter("@NoLinks", SqlDbType.Bit, 1, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, NoLinks));
            _command.Parameters.Add(new SqlParameter("@PortalID", SqlDbType.Int, 4, ParameterDirection.Input, false, 10, 0, String.Empty, DataRowVersion.Proposed, PortalID));
            _command.Parameters.Add(new SqlParameter("@UserId", SqlDbType.Int, 4, ParameterDirection.Input, false, 10, 0, String.Empty, DataRowVersion.Proposed, UserId));
            _command.Connection.Open();
            return _command.ExecuteReader(CommandBehavior.CloseConnection);	
        }
        #endregion
        /// <summary>
        /// Calls the same procedure, with the same single parameter, as
        /// ArticlesClassificationsGetByArticle. The two methods return the same rows.
        /// </summary>
        public override SqlDataReader ZalneLix_CB_ArticlesClassifications_ByArticle(int ArticleID)
        {
            _command = GetCommand("ZalneLix_CB_ArticlesClassifications_ByArticle");
            _command.Parameters.Add(new SqlParameter("@ArticleID", SqlDbType.Int, 4, ParameterDirection.Input, false, 10, 0, String.Empty, DataRowVersion.Proposed, ArticleID));
            _command.Connection.Open();
            return _command.ExecuteReader(CommandBehavior.CloseConnection);        
        }

        // **** from 4.1

        public override DataTable CommentsSelect(int articleID, bool all, int PageIndex, int PageSize, out int totalRows)
        {
            // An out parameter must be assigned before the method can use it, and this 0 is also
            // the value sent into the InputOutput @totalRows.
            totalRows = 0;

            // This local shadows the field, but GetCommand has already stored the same command in
            // the field, so Command() returns it as well.
            SqlCommand _command = GetCommand("ZalneLix_CB_Comments_Get");
            _command.Parameters.Add(new SqlParameter("@ArticleID", SqlDbType.Int, 4, ParameterDirection.Input, false, 10, 0, String.Empty, DataRowVersion.Proposed, articleID));
            _command.Parameters.Add(new SqlParameter("@all", SqlDbType.Bit, 1, ParameterDirection.Input, false, 10, 0, String.Empty, DataRowVersion.Proposed, all));

            // The sizes of 100 on these int parameters have no effect, because size is ignored for
            // fixed-length types.
            _command.Parameters.Add(new SqlParameter("@PageIndex", SqlDbType.Int, 100, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, PageIndex));
            _command.Parameters.Add(new SqlParameter("@PageSize", SqlDbType.Int, 100, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, PageSize));
            _command.Parameters.Add(new SqlParameter("@totalRows", SqlDbType.Int, 100, ParameterDirection.InputOutput, false, 0, 0, String.Empty, DataRowVersion.Proposed, totalRows));
            // 600 seconds is ten minutes, twenty times the 30-second default of SqlCommand.
            _command.CommandTimeout = 600;

            _command.Connection.Open();
            SqlDataReader dr = _command.ExecuteReader(CommandBehavior.CloseConnection);
            // Copies every row into a DataTable, so the caller gets disconnected data and does not
            // hold the connection.
            DataTable dt = DotNetNuke.Common.Globals.ConvertDataReaderToDataTable(dr);
            // Output parameter values are filled in only after the reader is closed, so this step
            // must come before @totalRows is read. Closing the reader also closes the connection
            // because of CloseConnection.
            if (dr != null) dr.Close();
            // Example: a procedure that reports 37 matching comments leaves totalRows at 37,
            // whichever page of rows the table holds. The procedure must set @totalRows, because a
            // NULL there makes the cast to Int32 throw.
            totalRows = (Int32)_command.Parameters["@totalRows"].Value;
            return dt;
        }

        /// <summary>
        /// Sends one comment id to ZalneLix_CB_Comments_Hide and closes the connection in the
        /// finally block even if the procedure fails.
        /// </summary>
        public override void CommentsHide(int commentId)
        {
            _command = GetCommand("ZalneLix_CB_Comments_Hide");
            _command.Parameters.Add(new SqlParameter("@CommentID", SqlDbType.Int, 4, ParameterDirection.Input, false, 10, 0, String.Empty, DataRowVersion.Proposed, commentId));
            _command.Connection.Open();

            try
            {
                _command.ExecuteNonQuery();
            }
            finally
            {
                _command.Connection.Close();
            }
        }

        /// <summary>
        /// Returns the reader from ZalneLix_CB_Comments_Insert, so the caller can read back what
        /// the procedure selects after inserting. Body is sent as Text, not NText, so characters
        /// outside the database code page may be lost.
        /// </summary>
        public override SqlDataReader CommentsInsert(int articleID, int authorID, string authorName, string title, string body, string ip)
        {
            _command = GetCommand("ZalneLix_CB_Comments_Insert");
            _command.Parameters.Add(new SqlParameter("@ArticleID", SqlDbType.Int, 4, ParameterDirection.Input, false, 10, 0, String.Empty, DataRowVersion.Proposed, articleID));
            _command.Parameters.Add(new SqlParameter("@Author", SqlDbType.Int, 4, ParameterDirection.Input, false, 10, 0, String.Empty, DataRowVersion.Proposed, authorID));
            _command.Parameters.Add(new SqlParameter("@AuthorName", SqlDbType.VarChar, 100, ParameterDirection.Input, false, 10, 0, String.Empty, DataRowVersion.Proposed, authorName));
            _command.Parameters.Add(new SqlParameter("@Title", SqlDbType.VarChar, 150, ParameterDirection.Input, false, 10, 0, String.Empty, DataRowVersion.Proposed, title));
            _command.Parameters.Add(new SqlParameter("@Body", SqlDbType.Text, 0, ParameterDirection.Input, false, 10, 0, String.Empty, DataRowVersion.Proposed, body));
            _command.Parameters.Add(new SqlParameter("@IP", SqlDbType.VarChar, 100, ParameterDirection.Input, false, 10, 0, String.Empty, DataRowVersion.Proposed, ip));
            _command.Connection.Open();
            return _command.ExecuteReader(CommandBehavior.CloseConnection);
        }


        /// <summary>
        /// Sends title, number and year to ZalneLix_CB_Magazines_Insert. It returns -1 whatever row
        /// the procedure creates, because no id is read back, so the result cannot serve as a key.
        /// </summary>
        public override int MagazinesAdd(String title, int number, int year)
        {
            _command = GetCommand("ZalneLix_CB_Magazines_Insert");
            _command.Parameters.Add(new SqlParameter("@Title", SqlDbType.NVarChar, 100, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, title));
            _command.Parameters.Add(new SqlParameter("@Number", SqlDbType.Int, 4, ParameterDirection.Input, true, 10, 0, String.Empty, DataRowVersion.Proposed, number));
            _command.Parameters.Add(new SqlParameter("@Year", SqlDbType.Int, 4, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, year));
            _command.Connection.Open();
            
            try
            {
                _command.ExecuteNonQuery();
                return -1;
            }
            finally
            {
                _command.Connection.Close();
            }
        }
        
        public override void MagazinesUpdate(int itemID, String title, int number, int year)
        {
            _command = GetCommand("ZalneLix_CB_Magazines_Update");
            _command.Parameters.Add(new SqlParameter("@MagazineID", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, itemID));
            _command.Parameters.Add(new SqlParameter("@Title", SqlDbType.NVarChar, 100, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, title));
            _command.Parameters.Add(new SqlParameter("@Number", SqlDbType.Int, 4, ParameterDirection.Input, true, 10, 0, String.Empty, DataRowVersion.Proposed, number));
            _command.Parameters.Add(new SqlParameter("@Year", SqlDbType.Int, 4, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, year));
            _command.Connection.Open();
            
            try
            {
                _command.ExecuteNonQuery();
            }
            finally
            {
                _command.Connection.Close();
            }
        }
        
        /// <summary>
        /// Sends one magazine id to ZalneLix_CB_Magazines_Delete. Any related rows are handled, or
        /// not, by the procedure.
        /// </summary>
        public override void MagazinesDelete(int itemID)
        {
            _command = GetCommand("ZalneLix_CB_Magazines_Delete");
            _command.Parameters.Add(new SqlParameter("@MagazineID", SqlDbType.Int, 4, ParameterDirection.Input, false, 10, 0, String.Empty, DataRowVersion.Proposed, itemID));
            _command.Connection.Open();
            
            try
            {
                _command.ExecuteNonQuery();			
            }
            finally
            {
                _command.Connection.Close();
            }
        }

        /// <summary>
        /// Returns the reader for one magazine. The caller must close it to release the connection.
        /// </summary>
        public override SqlDataReader MagazinesSelectOne(int magazineID)
        {
            _command = GetCommand("ZalneLix_CB_Magazines_SelectOne");
            _command.Parameters.Add(new SqlParameter("@MagazineID", SqlDbType.Int, 4, ParameterDirection.Input, true, 10, 0, String.Empty, DataRowVersion.Proposed, magazineID));
            _command.Connection.Open();
            return _command.ExecuteReader(CommandBehavior.CloseConnection);	
        }

        public override SqlDataReader MagazinesSelectAll()
        {
            // Sends "%" as the title and DBNull.Value for number and year. What these values mean
            // as filters is defined by ZalneLix_CB_Magazines_All.
            return MagazinesSelectAll("%",DBNull.Value,DBNull.Value);
        }

        /// <summary>
        /// Binds the three filters to ZalneLix_CB_Magazines_All and returns the open reader. number
        /// and year are Object so that DBNull.Value can be passed for either.
        /// </summary>
        public override SqlDataReader MagazinesSelectAll(string title, object number, object year)
        {
            _command = GetCommand("ZalneLix_CB_Magazines_All");
            _command.Parameters.Add(new SqlParameter("@Title", SqlDbType.NVarChar, 100, ParameterDirection.Input, false, 10, 0, String.Empty, DataRowVersion.Proposed, title));
            _command.Parameters.Add(new SqlParameter("@Number", SqlDbType.Int, 4, ParameterDirection.Input, true, 10, 0, String.Empty, DataRowVersion.Proposed, number));
            _command.Parameters.Add(new SqlParameter("@Year", SqlDbType.Int, 4, ParameterDirection.Input, true, 10, 0, String.Empty, DataRowVersion.Proposed, year));
            _command.Connection.Open();
            return _command.ExecuteReader(CommandBehavior.CloseConnection);	
        }

        /// <summary>
        /// Sends first name, last name and email to ZalneLix_CB_Authors_Insert. As with
        /// MagazinesAdd, the result is always -1 and no id is read back.
        /// </summary>
        public override int AuthorsAdd(string firstName, string lastName, string email)
        {
            _command = GetCommand("ZalneLix_CB_Authors_Insert");
            _command.Parameters.Add(new SqlParameter("@FirstName", SqlDbType.NVarChar, 50, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, firstName));
            _command.Parameters.Add(new SqlParameter("@LastName", SqlDbType.NVarChar, 50, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, lastName));
            // Email is limited to 30 characters, and longer addresses are cut when sent.
            _command.Parameters.Add(new SqlParameter("@Email", SqlDbType.NVarChar, 30, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, email));
            _command.Connection.Open();
            
            try
            {
                _command.ExecuteNonQuery();
                return -1;
            }
            finally
            {
                _command.Connection.Close();
            }
        }
        
        public override void AuthorsUpdate(int itemID, string firstName, string lastName, string email)
        {
            _command = GetCommand("ZalneLix_CB_Authors_Update");
            _command.Parameters.Add(new SqlParameter("@AuthorID", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, itemID));
            _command.Parameters.Add(new SqlParameter("@FirstName", SqlDbType.NVarChar, 50, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, firstName));
            _command.Parameters.Add(new SqlParameter("@LastName", SqlDbType.NVarChar, 50, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, lastName));
            _command.Parameters.Add(new SqlParameter("@Email", SqlDbType.NVarChar, 30, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, email));

            _command.Connection.Open();
            
            try
            {
                _command.ExecuteNonQuery();
            }
            finally
            {
                _command.Connection.Close();
            }
        }
        
        /// <summary>
        /// Sends one author id to ZalneLix_CB_Authors_Delete and closes the connection in the
        /// finally block.
        /// </summary>
        public override void AuthorsDelete(int itemID)
        {
            _command = GetCommand("ZalneLix_CB_Authors_Delete");
            _command.Parameters.Add(new SqlParameter("@AuthorID", SqlDbType.Int, 4, ParameterDirection.Input, false, 10, 0, String.Empty, DataRowVersion.Proposed, itemID));
            _command.Connection.Open();
            
            try
            {
                _command.ExecuteNonQuery();			
            }
            finally
            {
                _command.Connection.Close();
            }
        }

        public override SqlDataReader AuthorsSelectAll()
        {
            // Passes "%" for both names. What the procedure does with that value is defined in
            // ZalneLix_CB_Authors_All.
            return AuthorsSelectAll("%", "%");
        }

        /// <summary>
        /// Binds the two name filters to ZalneLix_CB_Authors_All and returns its reader. The names
        /// are limited to 50 characters each.
        /// </summary>
        public override SqlDataReader AuthorsSelectAll(string firstName, string lastName)
        {
            _command = GetCommand("ZalneLix_CB_Authors_All");
            _command.Parameters.Add(new SqlParameter("@FirstName", SqlDbType.NVarChar, 50, ParameterDirection.Input, false, 10, 0, String.Empty, DataRowVersion.Proposed, firstName));
            _command.Parameters.Add(new SqlParameter("@LastName", SqlDbType.NVarChar, 50, ParameterDirection.Input, false, 10, 0, String.Empty, DataRowVersion.Proposed, lastName));
            _command.Connection.Open();
            return _command.ExecuteReader(CommandBehavior.CloseConnection);	
        }

        /// <summary>
        /// Returns the reader for one author. Closing it closes the connection through
        /// CloseConnection.
        /// </summary>
        public override SqlDataReader AuthorsSelectOne(int authorID)
        {
            _command = GetCommand("ZalneLix_CB_Authors_SelectOne");
            _command.Parameters.Add(new SqlParameter("@AuthorID", SqlDbType.Int, 4, ParameterDirection.Input, false, 10, 0, String.Empty, DataRowVersion.Proposed, authorID));
            _command.Connection.Open();
            return _command.ExecuteReader(CommandBehavior.CloseConnection);	
        }
        
        /// <summary>
        /// Three name/value/operator search terms combined by mainOperator. Operators are up to 4
        /// characters and mainOperator up to 3. How they are applied is decided by
        /// ZalneLix_CB_Authors_Search.
        /// </summary>
        public override SqlDataReader AuthorsSearch(string search1Name, string search1Val, string search1Operator, string search2Name, string search2Val, string search2Operator, string search3Name, string search3Val, string search3Operator, string mainOperator)
        {
            _command = GetCommand("ZalneLix_CB_Authors_Search");
            // Names, values and operators are bound by name, so adding them grouped by kind rather
            // than by search term makes no difference to the procedure.
            _command.Parameters.Add(new SqlParameter("@search1name", SqlDbType.NVarChar, 50, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, search1Name));
            _command.Parameters.Add(new SqlParameter("@search2name", SqlDbType.NVarChar, 50, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, search2Name));
            _command.Parameters.Add(new SqlParameter("@search3name", SqlDbType.NVarChar, 50, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, search3Name));
            _command.Parameters.Add(new SqlParameter("@search1val", SqlDbType.NVarChar, 50, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, search1Val));
            _command.Parameters.Add(new SqlParameter("@search2val", SqlDbType.NVarChar, 50, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, search2Val));
            _command.Parameters.Add(new SqlParameter("@search3val", SqlDbType.NVarChar, 50, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, search3Val));
            _command.Parameters.Add(new SqlParameter("@search1operator", SqlDbType.NVarChar, 4, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, search1Operator));
            _command.Parameters.Add(new SqlParameter("@search2operator", SqlDbType.NVarChar, 4, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, search2Operator));
            _command.Parameters.Add(new SqlParameter("@search3operator", SqlDbType.NVarChar, 4, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, search3Operator));
            _command.Parameters.Add(new SqlParameter("@mainoperator", SqlDbType.NVarChar, 3, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, mainOperator));
            _command.Connection.Open();
            return _command.ExecuteReader(CommandBehavior.CloseConnection);	
        }
        
        public override int ClassificationsAdd(Object parentID, string className, string imageLink, string Details)
        {
            _command = GetCommand("ZalneLix_CB_Classifications_Insert");
            _command.Parameters.Add(new SqlParameter("@ClassificationID", SqlDbType.Int, 4, ParameterDirection.Output, false, 0, 0, String.Empty, DataRowVersion.Proposed, DBNull.Value));
            _command.Parameters.Add(new SqlParameter("@ParentID", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, parentID));
            _command.Parameters.Add(new SqlParameter("@Name", SqlDbType.NVarChar, 50, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, className));
            _command.Parameters.Add(new SqlParameter("@ImageLink", SqlDbType.NVarChar, 30, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, imageLink));
            _command.Parameters.Add(new SqlParameter("@Details", SqlDbType.NVarChar, 200, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, Details));

            // To fix SQL 2005 TEXT/NTEXT mixing problem
            SqlCommand command = new SqlCommand("SET ARITHABORT ON", _command.Connection);
            _command.Connection.Open();
            command.ExecuteNonQuery();
            
            try
            {
                _command.ExecuteNonQuery();
                // Parameters[0] is @ClassificationID only because it is added first. Adding a
                // parameter before it would make this line read a different value.
                return ((int)(_command.Parameters[0].Value));
            }
            finally
            {
                _command.Connection.Close();
            }
        }
        
        /// <summary>
        /// Updates name, details and image link of one classification. It runs after the same
        /// ARITHABORT setting on the same open connection as the insert.
        /// </summary>
        public override void ClassificationsUpdate(int itemID, string className, string details, string imageLink)
        {
            _command = GetCommand("ZalneLix_CB_Classifications_Update");
            _command.Parameters.Add(new SqlParameter("@ClassificationID", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, itemID));
            _command.Parameters.Add(new SqlParameter("@Name", SqlDbType.NVarChar, 50, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, className));
            _command.Parameters.Add(new SqlParameter("@Details", SqlDbType.NVarChar, 200, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, details));
            _command.Parameters.Add(new SqlParameter("@ImageLink", SqlDbType.NVarChar, 30, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, imageLink));

            // To fix SQL 2005 TEXT/NTEXT mixing problem
            SqlCommand command = new SqlCommand("SET ARITHABORT ON", _command.Connection);
            _command.Connection.Open();
            command.ExecuteNonQuery();
            
            try
            {
                _command.ExecuteNonQuery();
            }
            finally
            {
                _command.Connection.Close();
            }
        }
        
        /// <summary>
        /// Sends one classification id to ZalneLix_CB_Classifications_Delete. As in the other
        /// classification writes, ARITHABORT is set on the session first.
        /// </summary>
        public override void ClassificationsDelete(int itemID)
        {
            _command = GetCommand("ZalneLix_CB_Classifications_Delete");
            _command.Parameters.Add(new SqlParameter("@ClassificationID", SqlDbType.Int, 4, ParameterDirection.Input, false, 10, 0, String.Empty, DataRowVersion.Proposed, itemID));
            
            // To fix SQL 2005 TEXT/NTEXT mixing problem
            SqlCommand command = new SqlCommand("SET ARITHABORT ON", _command.Connection);
            _command.Connection.Open();
            command.ExecuteNonQuery();
            
            try
            {
                _command.ExecuteNonQuery();			
            }
            finally
            {
                _command.Connection.Close();
            }
        }
        
        public override SqlDataReader ClassificationsSelectAll()
        {
            _command = GetCommand("ZalneLix_CB_Classifications_All");
            _command.Connection.Open();
            return _command.ExecuteReader(CommandBehavior.CloseConnection);	
        }

        /// <summary>
        /// Same procedure as the parameterless overload, here with an article id and a root id
        /// supplied. The reader must be closed by the caller.
        /// </summary>
        public override SqlDataReader ClassificationsSelectAll(int articleID, int rootID)
        {
            _command = GetCommand("ZalneLix_CB_Classifications_All");
            _command.Parameters.Add(new SqlParameter("@ArticleID", SqlDbType.Int, 4, ParameterDirection.Input, false, 10, 0, String.Empty, DataRowVersion.Proposed, articleID));
            _command.Parameters.Add(new SqlParameter("@ParentID", SqlDbType.Int, 4, ParameterDirection.Input, false, 10, 0, String.Empty, DataRowVersion.Proposed, rootID));
            _command.Connection.Open();
            return _command.ExecuteReader(CommandBehavior.CloseConnection);	
        }

        /// <summary>
        /// UserCategories is one VarChar(200) string, cut beyond 200 characters.
        /// SelectUserCategories is passed as a bit for the procedure to act on.
        /// </summary>
        public override SqlDataReader ClassificationsSelectRoots(string UserCategories, bool SelectUserCategories)
        {
            _command = GetCommand("ZalneLix_CB_Classifications_GetRoots");
            _command.Parameters.Add(new SqlParameter("@UserCategories", SqlDbType.VarChar, 200, ParameterDirection.Input, false, 10, 0, String.Empty, DataRowVersion.Proposed, UserCategories));
            _command.Parameters.Add(new SqlParameter("@SelectUserCategories", SqlDbType.Bit, 1, ParameterDirection.Input, false, 10, 0, String.Empty, DataRowVersion.Proposed, SelectUserCategories));
            _command.Connection.Open();
            return _command.ExecuteReader(CommandBehavior.CloseConnection);	
        }

        /// <summary>
        /// classification is Object and sent as NVarChar(50). A non-string value is converted to
        /// text by SqlClient when sent.
        /// </summary>
        public override SqlDataReader ClassificationsSelectByParent(Object classification)
        {
            _command = GetCommand("ZalneLix_CB_Classifications_ByParent");
            _command.Parameters.Add(new SqlParameter("@Classification", SqlDbType.NVarChar, 50, ParameterDirection.Input, false, 10, 0, String.Empty, DataRowVersion.Proposed, classification));

            _command.Connection.Open();
            return _command.ExecuteReader(CommandBehavior.CloseConnection);	
        }

        /// <summary>
        /// Passes one parent id to ZalneLix_CB_Classifications_ByParentID and returns its reader.
        /// </summary>
        public override SqlDataReader ClassificationsSelectByParentID(int classID)
        {
            _command = GetCommand("ZalneLix_CB_Classifications_ByParentID");
            _command.Parameters.Add(new SqlParameter("@ClassificationID", SqlDbType.Int, 4, ParameterDirection.Input, false, 10, 0, String.Empty, DataRowVersion.Proposed, classID));

            _command.Connection.Open();
            return _command.ExecuteReader(CommandBehavior.CloseConnection);	
        }

        /// <summary>
        /// classID is Object but typed Int here, so it must hold an int value or DBNull.Value.
        /// </summary>
        public override SqlDataReader ClassificationsSelectOne(Object classID)
        {
            _command = GetCommand("ZalneLix_CB_Classifications_SelectOne");
            _command.Parameters.Add(new SqlParameter("@ClassificationID", SqlDbType.Int, 4, ParameterDirection.Input, false, 10, 0, String.Empty, DataRowVersion.Proposed, classID));

            _command.Connection.Open();
            return _command.ExecuteReader(CommandBehavior.CloseConnection);	
        }

        /// <summary>
        /// No parameters. Returns the reader from ZalneLix_CB_Classifications_ForArticles, to be
        /// closed by the caller.
        /// </summary>
        public override SqlDataReader ClassificationsSelectForArticles()
        {
            _command = GetCommand("ZalneLix_CB_Classifications_ForArticles");
            _command.Connection.Open();
            return _command.ExecuteReader(CommandBehavior.CloseConnection);	
        }
        
        public override string ClassificationsSelectNameForID(int classID)
        {
            _command = GetCommand("ZalneLix_CB_Classifications_GetNameForID");
            _command.Parameters.Add(new SqlParameter("@ClassificationID", SqlDbType.Int, 4, ParameterDirection.Input, false, 10, 0, String.Empty, DataRowVersion.Proposed, classID));
            _command.Connection.Open();
            
            try
            {
                // ExecuteScalar returns null when the procedure yields no row, and the cast then
                // gives a null string. A NULL in the first column arrives as DBNull.Value instead,
                // and the cast to string throws.
                return (string)_command.ExecuteScalar();			
            }
            finally
            {
                _command.Connection.Close();
            }
        }
        
        /// <summary>
        /// Links one article to one classification through ZalneLix_CB_ArticlesClassifications_Add.
        /// The ARITHABORT setting is issued on the same open connection first.
        /// </summary>
        public override void ArticlesClassificationsAdd(int articleID, int classID)
        {
            _command = GetCommand("ZalneLix_CB_ArticlesClassifications_Add");
            _command.Parameters.Add(new SqlParameter("@ArticleID", SqlDbType.Int, 4, ParameterDirection.Input, false, 10, 0, String.Empty, DataRowVersion.Proposed, articleID));
            _command.Parameters.Add(new SqlParameter("@ClassificationID", SqlDbType.Int, 4, ParameterDirection.Input, false, 10, 0, String.Empty, DataRowVersion.Proposed, classID));
            
            // To fix SQL 2005 TEXT/NTEXT mixing problem
            SqlCommand command = new SqlCommand("SET ARITHABORT ON", _command.Connection);
            _command.Connection.Open();
            command.ExecuteNonQuery();
            
            try
            {
                _command.ExecuteNonQuery();			
            }
            finally
            {
                _command.Connection.Close();
            }
        }
        
        /// <summary>
        /// Removes the link between one article and one classification. It uses the same open, SET
        /// and execute order as the add.
        /// </summary>
        public override void ArticlesClassificationsRemove(int articleID, int classID)
        {
            _command = GetCommand("ZalneLix_CB_ArticlesClassifications_Remove");
            _command.Parameters.Add(new SqlParameter("@ArticleID", SqlDbType.Int, 4, ParameterDirection.Input, false, 10, 0, String.Empty, DataRowVersion.Proposed, articleID));
            _command.Parameters.Add(new SqlParameter("@ClassificationID", SqlDbType.Int, 4, ParameterDirection.Input, false, 10, 0, String.Empty, DataRowVersion.Proposed, classID));
            
            // To fix SQL 2005 TEXT/NTEXT mixing problem
            SqlCommand command = new SqlCommand("SET ARITHABORT ON", _command.Connection);
            _command.Connection.Open();
            command.ExecuteNonQuery();
            
            try
            {
                _command.ExecuteNonQuery();			
            }
            finally
            {
                _command.Connection.Close();
            }
        }
        
        /// <summary>
        /// Returns the classifications linked to one article. The caller closes the reader.
        /// </summary>
        public override SqlDataReader ArticlesClassificationsGetByArticle(int articleID)
        {
            _command = GetCommand("ZalneLix_CB_ArticlesClassifications_ByArticle");
            _command.Parameters.Add(new SqlParameter("@ArticleID", SqlDbType.Int, 4, ParameterDirection.Input, false, 10, 0, String.Empty, DataRowVersion.Proposed, articleID));
            _command.Connection.Open();
            return _command.ExecuteReader(CommandBehavior.CloseConnection);
        }
        
        /// <summary>
        /// Returns the reader from ZalneLix_CB_ArticlesClassifications_WithoutArticle for one
        /// article. What "without" covers is defined by that procedure.
        /// </summary>
        public override SqlDataReader ArticlesClassificationsGetWithoutArticle(int articleID)
        {
            _command = GetCommand("ZalneLix_CB_ArticlesClassifications_WithoutArticle");
            _command.Parameters.Add(new SqlParameter("@ArticleID", SqlDbType.Int, 4, ParameterDirection.Input, false, 10, 0, String.Empty, DataRowVersion.Proposed, articleID));
            _command.Connection.Open();
            return _command.ExecuteReader(CommandBehavior.CloseConnection);
        }

        /// <summary>
        /// Stores a search value under a search id and returns the procedure's reader. The caller
        /// must close it even if it reads nothing, because the reader owns the connection.
        /// </summary>
        public override SqlDataReader SearchAdd(Guid searchId, string searchValue)
        {            
            _command = GetCommand("ZalneLix_CB_SearchAdd");
            _command.Parameters.Add(new SqlParameter("@SearchId", SqlDbType.UniqueIdentifier, 0, ParameterDirection.Input, true, 10, 0, String.Empty, DataRowVersion.Proposed, searchId));
            _command.Parameters.Add(new SqlParameter("@SearchValue", SqlDbType.VarChar, 500, ParameterDirection.Input, true, 10, 0, String.Empty, DataRowVersion.Proposed, searchValue));
            _command.Connection.Open();
            return _command.ExecuteReader(CommandBehavior.CloseConnection);
        }

        /// <summary>
        /// Every method in the first group starts here. The name combines owner, qualifier and base
        /// name, for example "dbo." + "" + "ZalneLix_CB_Authors_All" gives
        /// "dbo.ZalneLix_CB_Authors_All". The new connection is not opened here, so callers open
        /// it, and its string comes from DotNetNuke's Config.GetConnectionString rather than
        /// ConnectionString.
        /// </summary>
        public override SqlCommand GetCommand(string procedureName)
        {
            _command = new SqlCommand
            {
                CommandText = DatabaseOwner + ObjectQualifier + procedureName,
                CommandType = CommandType.StoredProcedure,
                Connection = new SqlConnection(DotNetNuke.Common.Utilities.Config.GetConnectionString())
            };
            // The same object is stored in _command and returned. Command() therefore yields it
            // until the next GetCommand call.
            return _command;
        }


        //"ZalneLix_CB_ModuleSettingsDelete"
        public override void DeleteCategoriesPreConfigs(int ModuleId)
        {
            // Removes only the setting named FULL_LIST_PRECONF_FILTERS for the given module. No
            // other setting name is sent to ZalneLix_CB_ModuleSettingsDelete.
            _command = GetCommand("ZalneLix_CB_ModuleSettingsDelete");
            _command.Parameters.Add(new SqlParameter("@ModuleID", SqlDbType.Int, 4, ParameterDirection.Input, false, 10, 0, String.Empty, DataRowVersion.Proposed, ModuleId));
            _command.Parameters.Add(new SqlParameter("@SettingName", SqlDbType.NVarChar, 50, ParameterDirection.Input, false, 10, 0, String.Empty, DataRowVersion.Proposed, "FULL_LIST_PRECONF_FILTERS"));
            _command.Connection.Open();
            try
            {
                _command.ExecuteNonQuery();
            }
            finally
            {
                _command.Connection.Close();
            }
        }

        public override int GetRoleByName(int PortalId, string RoleName)
        {

            // -1 stands for "no role id". It is kept when the procedure yields nothing usable and
            // is also returned for any failure.
            int result=-1;
            _command = GetCommand("ZalneLix_CB_GetRoleByName");
            try
            {
                try
                {
                    _command.Parameters.Add(new SqlParameter("@PortalID",SqlDbType.Int,  4, ParameterDirection.Input, false, 10, 0, String.Empty, DataRowVersion.Proposed, PortalId));
                    _command.Parameters.Add(new SqlParameter("@RoleName", SqlDbType.NVarChar, 50, ParameterDirection.Input, false, 10, 0, String.Empty, DataRowVersion.Proposed, RoleName));
                    _command.Connection.Open();
                    // The unboxing cast needs an int result. No row gives null, a NULL gives
                    // DBNull, and both throw, which the catch turns into -1. Example: a procedure
                    // that selects 12 makes the method return 12.
                    result = (int)_command.ExecuteScalar();
                }
                catch
                {
                    result = -1;
                }
            }
            finally
            {
                // Close does nothing on a connection that is not open, so this also runs without
                // error when Open itself failed.
                _command.Connection.Close();
            }
            return result;
        }
        #endregion
        
        #region NONE


        public void OperationDB()
        {

        }

        public void OperationXML()
        {

        }

        public void Logs()
        {

        }

        public void Emailing()
        {

        }

        public void MultiLanguage()
        {

        }
        

        #endregion
        #region ArticlesPortals

        public override void ZalneLix_CB_ArticlesPortalsAdd(int PortalId,int ArticleId)
        {
            // SqlHelper discovers the procedure's parameters from the database, caches them, and
            // assigns the array values to them by position. PortalId must therefore stay first and
            // ArticleId second, matching the procedure's own order.
            SqlHelper.ExecuteNonQuery (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ArticlesPortalsAdd", new Object[]{PortalId, ArticleId});
        }

        public override void ZalneLix_CB_ArticlesPortalsDelete(int PortalId,int ArticleId)
        {
            SqlHelper.ExecuteNonQuery (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ArticlesPortalsDelete", new Object[]{PortalId, ArticleId});
        }

        public override IDataReader ZalneLix_CB_ArticlesPortalsGet(int PortalId,int ArticleId)
        {
            // SqlHelper opens its own connection from ConnectionString and returns a reader that
            // closes that connection when the reader is closed, so callers must close it.
            return SqlHelper.ExecuteReader (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ArticlesPortalsGet", new Object[]{PortalId, ArticleId});
        }

        public override int ZalneLix_CB_ArticlesPortalsCountAll()
        {
            // Convert.ToInt32 turns a missing result (no row, so null) into 0 but throws on a NULL
            // column value (DBNull). This conversion applies to every scalar-returning SqlHelper
            // method in this class.
            return Convert.ToInt32(SqlHelper.ExecuteScalar (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ArticlesPortalsCountAll", new Object[]{}));
        }

        public override IDataReader ZalneLix_CB_ArticlesPortalsGetAll()
        {
            return SqlHelper.ExecuteReader (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ArticlesPortalsGetAll", new Object[]{});
        }

        public override void ZalneLix_CB_ArticlesPortalsDeleteAll()
        {
            // Takes no arguments. An empty value array makes SqlHelper run the procedure without
            // parameters, and what it removes is defined by the procedure.
            SqlHelper.ExecuteNonQuery (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ArticlesPortalsDeleteAll", new Object[]{});
        }

        #endregion

        #region AuthorInfo

        public override int ZalneLix_CB_AuthorInfoAdd(string FirstName,string LastName,string PhotoFilePath,string Description,string HomePage,string Email,string ShortBiography,int UserId)
        {
            // Eight values in the procedure's order, from FirstName to UserId. The first column of
            // the first result row is returned as int.
            return Convert.ToInt32(SqlHelper.ExecuteScalar (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_AuthorInfoAdd", new Object[]{FirstName, LastName, PhotoFilePath, Description, HomePage, Email, ShortBiography, UserId}));
        }

        public override void ZalneLix_CB_AuthorInfoUpdate(int AuthorID,string FirstName,string LastName,string PhotoFilePath,string Description,string HomePage,string Email,string ShortBiography,int UserId)
        {
            // AuthorID comes first and selects the record, followed by the same eight values as
            // the add, in the same order.
            SqlHelper.ExecuteNonQuery (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_AuthorInfoUpdate", new Object[]{AuthorID, FirstName, LastName, PhotoFilePath, Description, HomePage, Email, ShortBiography, UserId});
        }

        public override void ZalneLix_CB_AuthorInfoDelete(int AuthorID)
        {
            SqlHelper.ExecuteNonQuery (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_AuthorInfoDelete", new Object[]{AuthorID});
        }

        public override IDataReader ZalneLix_CB_AuthorInfoGet(int AuthorID)
        {
            return SqlHelper.ExecuteReader (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_AuthorInfoGet", new Object[]{AuthorID});
        }

        public override IDataReader ZalneLix_CB_AuthorInfoGetByFirstNameLastName(string FirstName,string LastName)
        {
            // Both names are passed as given. Whether the procedure matches them exactly or by
            // pattern is defined by ZalneLix_CB_AuthorInfoGetByFirstNameLastName.
            return SqlHelper.ExecuteReader (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_AuthorInfoGetByFirstNameLastName", new Object[]{FirstName, LastName});
        }

        public override int ZalneLix_CB_AuthorInfoCountAll()
        {
            return Convert.ToInt32(SqlHelper.ExecuteScalar (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_AuthorInfoCountAll", new Object[]{}));
        }

        public override IDataReader ZalneLix_CB_AuthorInfoGetAll()
        {
            return SqlHelper.ExecuteReader (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_AuthorInfoGetAll", new Object[]{});
        }

        public override void ZalneLix_CB_AuthorInfoDeleteAll()
        {
            SqlHelper.ExecuteNonQuery (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_AuthorInfoDeleteAll", new Object[]{});
        }

        public override IDataReader ZalneLix_CB_AuthorInfoByZalneLix_CB_Classifications(int AuthorID)
        {
            // The procedure name here differs from the method name: it reads
            // ZalneLix_CB_AuthorInfoBydnn_ZalneLix_CB_Classifications and still gets the owner and
            // qualifier prefixes in front.
            return SqlHelper.ExecuteReader (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_AuthorInfoBydnn_ZalneLix_CB_Classifications", new Object[]{AuthorID});
        }

        public override IDataReader ZalneLix_CB_AuthorInfo_GetByUserId(int UserId)
        {
            // Looks up author info by DotNetNuke user id. The caller must close the reader.
            return SqlHelper.ExecuteReader (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_AuthorInfo_GetByUserId", new Object[]{UserId});
        }

        #endregion

        #region Contents
        /// <summary>
        /// Inserts through ZalneLix_CB_ArticlesAdd and returns the scalar it selects, converted to
        /// int. A NULL result becomes 0.
        /// </summary>
        public override int ZalneLix_CB_ArticlesAdd(int MagazineID,string Title,int Visited,string Description,string Body,string BodyAuth,bool BodyHtml,string Image,bool RequiredAuth,int CreatedByUser,DateTime LastUpdated,int UpdatedByUser,int AuthorID,Guid ArticleGUID,int Rate1,int Rate2,int Rate3,int Rate4,int Rate5,bool Approved)
        {
            // Twenty positional values. Rate1 to Rate5 sit between ArticleGUID and Approved, so
            // inserting a value anywhere in the array shifts every later one onto the wrong
            // procedure parameter.
            return Convert.ToInt32(SqlHelper.ExecuteScalar (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ArticlesAdd", new Object[]{MagazineID, Title, Visited, Description, Body, BodyAuth, BodyHtml, Image, RequiredAuth, CreatedByUser, LastUpdated, UpdatedByUser, AuthorID, ArticleGUID, Rate1, Rate2, Rate3, Rate4, Rate5, Approved}));
        }

        public override void ZalneLix_CB_ArticlesUpdate(int ArticleID,int MagazineID,string Title,int Visited,string Description,string Body,string BodyAuth,bool BodyHtml,string Image,bool RequiredAuth,int CreatedByUser,DateTime LastUpdated,int UpdatedByUser,int AuthorID,Guid ArticleGUID,int Rate1,int Rate2,int Rate3,int Rate4,int Rate5,bool Approved)
        {
            // ArticleID comes first, followed by the same twenty values as the add in the same
            // order.
            SqlHelper.ExecuteNonQuery (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ArticlesUpdate", new Object[]{ArticleID, MagazineID, Title, Visited, Description, Body, BodyAuth, BodyHtml, Image, RequiredAuth, CreatedByUser, LastUpdated, UpdatedByUser, AuthorID, ArticleGUID, Rate1, Rate2, Rate3, Rate4, Rate5, Approved});
        }

        public override void ZalneLix_CB_ArticlesDelete(int ArticleID)
        {
            SqlHelper.ExecuteNonQuery (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ArticlesDelete", new Object[]{ArticleID});
        }

        public override int ZalneLix_CB_ArticlesCountAll()
        {
            return Convert.ToInt32(SqlHelper.ExecuteScalar (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ArticlesCountAll", new Object[]{}));
        }

        public override IDataReader ZalneLix_CB_ArticlesGetAll()
        {
            return SqlHelper.ExecuteReader (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ArticlesGetAll", new Object[]{});
        }

        public override void ZalneLix_CB_ArticlesDeleteAll()
        {
            SqlHelper.ExecuteNonQuery (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ArticlesDeleteAll", new Object[]{});
        }

        #endregion

        #region ArticlesAuthors

        public override void ZalneLix_CB_ArticlesAuthorsAdd(int ArticleID,int AuthorID)
        {
            // ArticleID first, AuthorID second. Both are int, so a swap here would not be caught
            // by a type mismatch and would link the wrong rows.
            SqlHelper.ExecuteNonQuery (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ArticlesAuthorsAdd", new Object[]{ArticleID, AuthorID});
        }

        public override void ZalneLix_CB_ArticlesAuthorsDelete(int ArticleID,int AuthorID)
        {
            SqlHelper.ExecuteNonQuery (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ArticlesAuthorsDelete", new Object[]{ArticleID, AuthorID});
        }
        //"ZalneLix_CB_ArticlesAuthorsGet"
        public override IDataReader ZalneLix_CB_ArticlesAuthorsGet(int ArticleID,int AuthorID)
        {
            // Takes the same two ids in the same order as the add and returns the procedure's
            // reader.
            return SqlHelper.ExecuteReader (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ArticlesAuthorsGet", new Object[]{ArticleID, AuthorID});
        }

        public override int ZalneLix_CB_ArticlesAuthorsCountAll()
        {
            return Convert.ToInt32(SqlHelper.ExecuteScalar (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ArticlesAuthorsCountAll", new Object[]{}));
        }

        public override IDataReader ZalneLix_CB_ArticlesAuthorsGetAll()
        {
            return SqlHelper.ExecuteReader (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ArticlesAuthorsGetAll", new Object[]{});
        }

        public override void ZalneLix_CB_ArticlesAuthorsDeleteAll()
        {
            SqlHelper.ExecuteNonQuery (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ArticlesAuthorsDeleteAll", new Object[]{});
        }

        public override IDataReader ZalneLix_CB_ArticlesAuthorsByZalneLix_CB_Articles(int ArticleID)
        {
            // Returns the author links for one article. The caller closes the reader.
            return SqlHelper.ExecuteReader (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ArticlesAuthorsByZalneLix_CB_Articles", new Object[]{ArticleID});
        }

        public override IDataReader ZalneLix_CB_ArticlesAuthorsByZalneLix_CB_AuthorInfo(int AuthorID)
        {
            // Returns the article links for one author. This is the counterpart of the method
            // above, keyed by AuthorID.
            return SqlHelper.ExecuteReader (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ArticlesAuthorsByZalneLix_CB_AuthorInfo", new Object[]{AuthorID});
        }

        #endregion

        #region OTHERS

        public override void CopyContentFromCBLite()
        {
            // No arguments and no result. All work happens in the procedure, which runs under the
            // default 30-second command timeout because SqlHelper is given no other value.
            SqlHelper.ExecuteNonQuery(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_CopyContentFromCBLite", new Object[] { });
        }

        public override void MoveCBLiteModulesToCB()
        {
            // Like the copy above, this is a single parameterless procedure call whose effect is
            // defined entirely in ZalneLix_CB_MoveCBLiteModulesToCB.
            SqlHelper.ExecuteNonQuery(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_MoveCBLiteModulesToCB", new Object[] { });           
        }

        public override IDataReader ZalneLix_CB_Articles_Ticker_GetX(int NumberOfArts, string TypeOfDisplay, int ModuleId)
        {
            // NumberOfArts, TypeOfDisplay and ModuleId are passed in that order. The procedure
            // decides how many rows and which kind to return.
            return SqlHelper.ExecuteReader(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_Articles_Ticker_GetX", new Object[] {NumberOfArts, TypeOfDisplay, ModuleId});
        }

        #region ADMIN_FULLVIEW

        public override IDataReader ZalneLix_CB_Admin_FullView_GetByClassifications(int ClassificationID)
        {
            // Returns the reader for one classification id from the admin full-view procedure.
            return SqlHelper.ExecuteReader(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_Admin_FullView_GetByClassifications", new Object[] { ClassificationID });
        }

        public override void ZalneLix_CB_Admin_FullView_AddDelete_Module(int ClassificationID, int ModuleID)
        {
            // A single procedure adds or deletes the module link for a classification. Which of
            // the two happens is decided inside ZalneLix_CB_Admin_FullView_AddDelete_Module, since
            // the method only passes two ids.
            SqlHelper.ExecuteNonQuery(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_Admin_FullView_AddDelete_Module", new Object[] { ClassificationID, ModuleID });
        }

        public override IDataReader ZalneLix_CB_Admin_FullView_GetTabId(int ArticleID)
        {
            // Returns a reader from which callers read the tab for an article. The column layout
            // is defined by the procedure.
            return SqlHelper.ExecuteReader(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_Admin_FullView_GetTabId", new Object[] { ArticleID });
        }
        #endregion

        #endregion

        #region External Articles

        #region ExernalArticlesExternalSources

        /// <summary>
        /// Adds a new ZalneLix_CB_ArticlesExternalSources record.
        /// </summary>
        public override void ZalneLix_CB_ArticlesExternalSourcesAdd(int ExternalSourceID, int ArticleID)
        {
            // ExternalSourceID first, ArticleID second, matching the procedure's parameter order.
            SqlHelper.ExecuteNonQuery(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ArticlesExternalSourcesAdd", new Object[] { ExternalSourceID, ArticleID });
        }

        /// <summary>
        /// Deletes a ZalneLix_CB_ArticlesExternalSources record.
        /// </summary>
        public override void ZalneLix_CB_ArticlesExternalSourcesDelete(int ExternalSourceID, int ArticleID)
        {
            SqlHelper.ExecuteNonQuery(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ArticlesExternalSourcesDelete", new Object[] { ExternalSourceID, ArticleID })
			;
        }

        /// <summary>
        /// Gets a single ZalneLix_CB_ArticlesExternalSources record.
        /// </summary>
        public override IDataReader ZalneLix_CB_ArticlesExternalSourcesGet(int ExternalSourceID, int ArticleID)
        {
            return SqlHelper.ExecuteReader(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ArticlesExternalSourcesGet", new Object[] { ExternalSourceID, ArticleID });
        }

        /// <summary>
        /// Selects the count of all ZalneLix_CB_ArticlesExternalSources records.
        /// </summary>
        public override int ZalneLix_CB_ArticlesExternalSourcesCountAll()
        {
            // This SqlHelper overload takes no value array and runs the procedure without
            // parameters. The scalar is converted as described for the other count methods.
            return Convert.ToInt32(SqlHelper.ExecuteScalar(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ArticlesExternalSourcesCountAll"));
        }

        /// <summary>
        /// Gets all ZalneLix_CB_ArticlesExternalSources records.
        /// </summary>
        public override IDataReader ZalneLix_CB_ArticlesExternalSourcesGetAll()
        {
            return SqlHelper.ExecuteReader(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ArticlesExternalSourcesGetAll");
        }

        /// <summary>
        /// Deletes all ZalneLix_CB_ArticlesExternalSources records.
        /// </summary>
        public override void ZalneLix_CB_ArticlesExternalSourcesDeleteAll()
        {
            SqlHelper.ExecuteNonQuery(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ArticlesExternalSourcesDeleteAll");
        }

        /// <summary>
        /// Gets the ZalneLix_CB_ArticlesExternalSources records.
        /// </summary>
        public override IDataReader ZalneLix_CB_ArticlesExternalSourcesByZalneLix_CB_Articles(int ArticleID)
        {
            // Returns the external-source links for one article. The caller must close the reader.
            return SqlHelper.ExecuteReader(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ArticlesExternalSourcesByZalneLix_CB_Articles", new Object[] { ArticleID });
        }

        /// <summary>
        /// Gets the ZalneLix_CB_ArticlesExternalSources records.
        /// </summary>
        public override IDataReader ZalneLix_CB_ArticlesExternalSourcesByZalneLix_CB_ExternalSources(int ExternalSourceID)
        {
            // Returns the article links for one external source, the counterpart of the method
            // above.
            return SqlHelper.ExecuteReader(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ArticlesExternalSourcesByZalneLix_CB_ExternalSources", new Object[] { ExternalSourceID });
        }

        #endregion

        #region ExternalSources

        /// <summary>
        /// Adds a new ZalneLix_CB_ExternalSources record.
        /// </summary>
        public override int ZalneLix_CB_ExternalSourcesAdd(string SourceName, string SourceDescription, string SourceDefinition, int ConnectionID)
        {
            object pConnectionID = DBNull.Value;
            // Example: a ConnectionID of 0 or -1 sends NULL, and 5 sends 5. Both operands of & are
            // evaluated, which changes nothing here because both are plain comparisons.
            if ((ConnectionID != 0) & (ConnectionID != -1))
                pConnectionID = ConnectionID;
            
            // Four positional values, with the possibly NULL connection id last. The returned
            // scalar is converted to int.
            return Convert.ToInt32(SqlHelper.ExecuteScalar(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ExternalSourcesAdd", new Object[] { SourceName, SourceDescription, SourceDefinition, pConnectionID }));
        }

        /// <summary>
        /// Updates a ZalneLix_CB_ExternalSources record.
        /// </summary>
        public override void ZalneLix_CB_ExternalSourcesUpdate(int ExternalSourceID, string SourceName, string SourceDescription, string SourceDefinition, int ConnectionID)
        {
            // Unlike the add, ConnectionID is passed as given, so 0 or -1 reach the procedure as
            // numbers rather than NULL.
            SqlHelper.ExecuteNonQuery(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ExternalSourcesUpdate", new Object[] { ExternalSourceID, SourceName, SourceDescription, SourceDefinition, ConnectionID });
        }

        /// <summary>
        /// Deletes a ZalneLix_CB_ExternalSources record.
        /// </summary>
        public override void ZalneLix_CB_ExternalSourcesDelete(int ExternalSourceID)
        {
            SqlHelper.ExecuteNonQuery(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ExternalSourcesDelete", new Object[] { ExternalSourceID });
        }

        /// <summary>
        /// Gets a single ZalneLix_CB_ExternalSources record.
        /// </summary>
        public override IDataReader ZalneLix_CB_ExternalSourcesGet(int ExternalSourceID)
        {
            return SqlHelper.ExecuteReader(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ExternalSourcesGet", new Object[] { ExternalSourceID });
        }

        /// <summary>
        /// Selects the count of all ZalneLix_CB_ExternalSources records.
        /// </summary>
        public override int ZalneLix_CB_ExternalSourcesCountAll()
        {
            return Convert.ToInt32(SqlHelper.ExecuteScalar(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ExternalSourcesCountAll"));
        }

        /// <summary>
        /// Gets all ZalneLix_CB_ExternalSources records.
        /// </summary>
        public override IDataReader ZalneLix_CB_ExternalSourcesGetAll()
        {
            return SqlHelper.ExecuteReader(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ExternalSourcesGetAll");
        }

        /// <summary>
        /// Deletes all ZalneLix_CB_ExternalSources records.
        /// </summary>
        public override void ZalneLix_CB_ExternalSourcesDeleteAll()
        {
            SqlHelper.ExecuteNonQuery(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ExternalSourcesDeleteAll");
        }

        /// <summary>
        /// Gets all ZalneLix_CB_ExternalSources Tables records.
        /// </summary>
        public override IDataReader ZalneLix_CB_ExternalSources_GetTablesList()
        {
            return SqlHelper.ExecuteReader(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ExternalSources_GetTablesList");
        }

        /// <summary>
        /// Gets ZalneLix_CB_ExternalSources Thoses records fields.
        /// </summary>
        public override IDataReader ZalneLix_CB_ExternalSources_GetTableColumnsList(int ID)
        {
            // Sends a single id and returns the column list the procedure produces for it.
            return SqlHelper.ExecuteReader(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ExternalSources_GetTableColumnsList", new Object[] { ID });
        }

        #endregion

        #region Connections

        /// <summary>
        /// Adds a new ZalneLix_CB_Connections record.
        /// </summary>
        public override int ZalneLix_CB_ConnectionsAdd(string ConnectionName, string ConnectionString, bool Local)
        {
            // The parameter ConnectionString hides the property here. this.ConnectionString is the
            // provider's own database, while the bare ConnectionString in the array is the value
            // to be stored in the record.
            return Convert.ToInt32(SqlHelper.ExecuteScalar(this.ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ConnectionsAdd", new Object[] { ConnectionName, ConnectionString, Local }));
        }

        /// <summary>
        /// Updates a ZalneLix_CB_Connections record.
        /// </summary>
        public override void ZalneLix_CB_ConnectionsUpdate(int ConnectionID, string ConnectionName, string ConnectionString, bool Local)
        {
            // Same distinction as in the add: this.ConnectionString opens the provider's database,
            // and the argument named ConnectionString is the stored value.
            SqlHelper.ExecuteNonQuery(this.ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ConnectionsUpdate", new Object[] { ConnectionID, ConnectionName, ConnectionString, Local });
        }

        /// <summary>
        /// Deletes a ZalneLix_CB_Connections record.
        /// </summary>
        public override void ZalneLix_CB_ConnectionsDelete(int ConnectionID)
        {
            // No parameter named ConnectionString exists in this method, so the bare name refers
            // to the provider property.
            SqlHelper.ExecuteNonQuery(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ConnectionsDelete", new Object[] { ConnectionID });
        }

        /// <summary>
        /// Gets a single ZalneLix_CB_Connections record.
        /// </summary>
        public override IDataReader ZalneLix_CB_ConnectionsGet(int ConnectionID)
        {
            return SqlHelper.ExecuteReader(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ConnectionsGet", new Object[] { ConnectionID });
        }

        /// <summary>
        /// Selects the count of all ZalneLix_CB_Connections records.
        /// </summary>
        public override int ZalneLix_CB_ConnectionsCountAll()
        {
            return Convert.ToInt32(SqlHelper.ExecuteScalar(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ConnectionsCountAll"));
        }

        /// <summary>
        /// Gets all ZalneLix_CB_Connections records.
        /// </summary>
        public override IDataReader ZalneLix_CB_ConnectionsGetAll()
        {
            return SqlHelper.ExecuteReader(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ConnectionsGetAll");
        }

        /// <summary>
        /// Deletes all ZalneLix_CB_Connections records.
        /// </summary>
        public override void ZalneLix_CB_ConnectionsDeleteAll()
        {
            SqlHelper.ExecuteNonQuery(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ConnectionsDeleteAll");
        }

        #endregion

        #endregion
        #region EmailSubscriptionsUsers

        public override void ZalneLix_CB_EmailSubscriptionsUsersAdd(int PortalID, int ModuleID, int UserID, int ClassificationID)
        {
            // Four positional ints: portal, module, user, classification. All are int, so a
            // swapped argument would still be accepted and would store wrong links.
            SqlHelper.ExecuteNonQuery (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_EmailSubscriptionsUsersAdd", new Object[]{PortalID, ModuleID, UserID, ClassificationID});
        }

        public override void ZalneLix_CB_EmailSubscriptionsUsersDelete(int ModuleID, int UserID)
        {
            // Deletes by module and user only. No classification is passed, so the procedure
            // decides how many subscription rows of that user in that module go.
            SqlHelper.ExecuteNonQuery (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_EmailSubscriptionsUsersDelete", new Object[]{ModuleID, UserID});
        }

        public override IDataReader ZalneLix_CB_EmailSubscriptionsUsersByUsers(int ModuleID, int UserID)
        {
            // Returns the subscriptions of one user in one module. The caller must close the
            // reader.
            return SqlHelper.ExecuteReader (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_EmailSubscriptionsUsersByUsers", new Object[]{ModuleID, UserID});
        }

        #endregion
        #region UserSettings

        public override void ZalneLix_CB_UserSettingsAdd(int UserID,string EmailFormat)
        {
            // UserID first, then EmailFormat. The add and update procedures take the same two
            // values in the same order.
            SqlHelper.ExecuteNonQuery (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_UserSettingsAdd", new Object[]{UserID, EmailFormat});
        }

        public override void ZalneLix_CB_UserSettingsUpdate(int UserID,string EmailFormat)
        {
            SqlHelper.ExecuteNonQuery (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_UserSettingsUpdate", new Object[]{UserID, EmailFormat});
        }

        public override IDataReader ZalneLix_CB_UserSettingsGet(int UserID)
        {
            // Returns the stored settings row or rows for one user id.
            return SqlHelper.ExecuteReader (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_UserSettingsGet", new Object[]{UserID});
        }
        #endregion

        #region EmailSubscriptionsTemplates

        public override int ZalneLix_CB_EmailSubscriptionsTemplatesAdd(string TemplateName,string Subject,string Body,string ArticleInfo)
        {
            // Four strings in procedure order. The returned scalar is converted to int, and a NULL
            // result throws.
            return Convert.ToInt32(SqlHelper.ExecuteScalar (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_EmailSubscriptionsTemplatesAdd", new Object[]{TemplateName, Subject, Body, ArticleInfo}));
        }

        public override void ZalneLix_CB_EmailSubscriptionsTemplatesUpdate(int TemplateID,string TemplateName,string Subject,string Body,string ArticleInfo)
        {
            // TemplateID first, followed by the four values of the add.
            SqlHelper.ExecuteNonQuery (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_EmailSubscriptionsTemplatesUpdate", new Object[]{TemplateID, TemplateName, Subject, Body, ArticleInfo});
        }

        public override IDataReader ZalneLix_CB_EmailSubscriptionsTemplatesGet(int TemplateID)
        {
            return SqlHelper.ExecuteReader (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_EmailSubscriptionsTemplatesGet", new Object[]{TemplateID});
        }

        public override void ZalneLix_CB_EmailSubscriptionsTemplatesDelete(int TemplateID)
        {
            SqlHelper.ExecuteNonQuery (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_EmailSubscriptionsTemplatesDelete", new Object[]{TemplateID});
        }

        public override IDataReader ZalneLix_CB_EmailSubscriptionsTemplatesGetAll()
        {
            return SqlHelper.ExecuteReader (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_EmailSubscriptionsTemplatesGetAll", new Object[]{});
        }

        #endregion

        #region EmailSubscriptionsToSend

        public override void ZalneLix_CB_EmailSubscriptionsToSendDelete(int PortalID,int ModuleID,int UserID)
        {
            // Deletes queued items matching portal, module and user, passed in that order.
            SqlHelper.ExecuteNonQuery (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_EmailSubscriptionsToSendDelete", new Object[]{PortalID, ModuleID, UserID});
        }

        public override IDataReader ZalneLix_CB_EmailSubscriptionsToSendGetAll()
        {
            // Returns every queued item. Closing the reader releases the connection SqlHelper
            // opened.
            return SqlHelper.ExecuteReader (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_EmailSubscriptionsToSendGetAll", new Object[]{});
        }

        public override IDataReader ZalneLix_CB_EmailSubscriptionsGetArticle(int articleID, int portalID)
        {
            // articleID first, then portalID.
            return SqlHelper.ExecuteReader (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_EmailSubscriptionsGetArticle", new Object[]{articleID, portalID});
        }

        public override void ZalneLix_CB_EmailSubscriptionsToSend_FillData()
        {
            // Parameterless. The procedure itself decides which queued rows it creates.
            SqlHelper.ExecuteNonQuery (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_EmailSubscriptionsToSend_FillData", new Object[]{});
        }

        #endregion

        #region GlobalSettings

        public override void ZalneLix_CB_GlobalSettingsAdd(string SettingName,string SettingValue)
        {
            // Settings are keyed by SettingName. Add and update both send name first and value
            // second.
            SqlHelper.ExecuteNonQuery (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_GlobalSettingsAdd", new Object[]{SettingName, SettingValue});
        }

        public override void ZalneLix_CB_GlobalSettingsUpdate(string SettingName,string SettingValue)
        {
            SqlHelper.ExecuteNonQuery (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_GlobalSettingsUpdate", new Object[]{SettingName, SettingValue});
        }

        public override void ZalneLix_CB_GlobalSettingsDelete(string SettingName)
        {
            SqlHelper.ExecuteNonQuery (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_GlobalSettingsDelete", new Object[]{SettingName});
        }

        public override IDataReader ZalneLix_CB_GlobalSettingsGet(string SettingName)
        {
            // Returns the reader for one setting name. A name with no record gives a reader with
            // no rows rather than an exception.
            return SqlHelper.ExecuteReader (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_GlobalSettingsGet", new Object[]{SettingName});
        }

        public override int ZalneLix_CB_GlobalSettingsCountAll()
        {
            return Convert.ToInt32(SqlHelper.ExecuteScalar (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_GlobalSettingsCountAll", new Object[]{}));
        }

        public override IDataReader ZalneLix_CB_GlobalSettingsGetAll()
        {
            return SqlHelper.ExecuteReader (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_GlobalSettingsGetAll", new Object[]{});
        }

        public override void ZalneLix_CB_GlobalSettingsDeleteAll()
        {
            SqlHelper.ExecuteNonQuery (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_GlobalSettingsDeleteAll", new Object[]{});
        }

        #endregion

        #region Permissions

        public override void ZalneLix_CB_PermissionsAdd(int PermDefId, int ClassificationID, int PortalID, int RoleId, bool IsAllowed)
        {
            // Five positional values ending with IsAllowed. The first four ints identify the
            // permission row, so their order must match the procedure.
            SqlHelper.ExecuteNonQuery (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_PermissionsAdd", new Object[]{PermDefId, ClassificationID, PortalID, RoleId, IsAllowed});
        }

        public override void ZalneLix_CB_PermissionsDelete(int PermDefId, int ClassificationID, int PortalID, int RoleId)
        {
            // Uses the same four identifying ints, in the same order, as the add.
            SqlHelper.ExecuteNonQuery (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_PermissionsDelete", new Object[]{PermDefId, ClassificationID, PortalID, RoleId});
        }

        public override IDataReader ZalneLix_CB_PermissionsGet(int PermDefId, int ClassificationID, int PortalID, int RoleId)
        {
            return SqlHelper.ExecuteReader (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_PermissionsGet", new Object[]{PermDefId, ClassificationID, PortalID, RoleId});
        }

        public override IDataReader ZalneLix_CB_PermissionsGet_ByPermissionName(string PermissionName, int ClassificationID, int PortalID)
        {
            // Filters by permission name rather than definition id, with classification and portal
            // following.
            return SqlHelper.ExecuteReader (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_PermissionsGet_ByPermissionName", new Object[]{PermissionName, ClassificationID, PortalID});
        }

        public override IDataReader ZalneLix_CB_PermissionsGet_ByUser(string PermissionName, int ClassificationID, int PortalID, int UserId)
        {
            // Same as the method above plus UserId last. How user roles are resolved happens in
            // the procedure.
            return SqlHelper.ExecuteReader (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_PermissionsGet_ByUser", new Object[]{PermissionName, ClassificationID, PortalID, UserId});
        }

        public override void ZalneLix_CB_PermissionsDelete_ByPermissionName(string PermissionName, int ClassificationID, int PortalID)
        {
            // Deletes by permission name, classification and portal, in that order.
            SqlHelper.ExecuteNonQuery (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_PermissionsDelete_ByPermissionName", new Object[]{PermissionName, ClassificationID, PortalID});
        }

        public override int ZalneLix_CB_PermissionsCountAll()
        {
            return Convert.ToInt32(SqlHelper.ExecuteScalar (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_PermissionsCountAll", new Object[]{}));
        }

        public override IDataReader ZalneLix_CB_PermissionsGetAll()
        {
            return SqlHelper.ExecuteReader (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_PermissionsGetAll", new Object[]{});
        }

        public override void ZalneLix_CB_PermissionsDeleteAll()
        {
            SqlHelper.ExecuteNonQuery (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_PermissionsDeleteAll", new Object[]{});
        }

        public override IDataReader ZalneLix_CB_PermissionsByZalneLix_CB_Permissions_Definitions(int PermDefId)
        {
            // Returns the permissions belonging to one permission definition.
            return SqlHelper.ExecuteReader (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_PermissionsByZalneLix_CB_Permissions_Definitions", new Object[]{PermDefId});
        }

        #endregion
        #region Permissions_Definitions

        public override int ZalneLix_CB_Permissions_DefinitionsAdd(string PermissionName)
        {
            // Returns the scalar the procedure selects after adding the name, converted to int.
            return Convert.ToInt32(SqlHelper.ExecuteScalar (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_Permissions_DefinitionsAdd", new Object[]{PermissionName}));
        }

        public override void ZalneLix_CB_Permissions_DefinitionsUpdate(int PermDefId, string PermissionName)
        {
            SqlHelper.ExecuteNonQuery (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_Permissions_DefinitionsUpdate", new Object[]{PermDefId, PermissionName});
        }

        public override void ZalneLix_CB_Permissions_DefinitionsDelete(int PermDefId)
        {
            SqlHelper.ExecuteNonQuery (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_Permissions_DefinitionsDelete", new Object[]{PermDefId});
        }

        public override IDataReader ZalneLix_CB_Permissions_DefinitionsGet(int PermDefId)
        {
            return SqlHelper.ExecuteReader (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_Permissions_DefinitionsGet", new Object[]{PermDefId});
        }

        public override int ZalneLix_CB_Permissions_DefinitionsCountAll()
        {
            return Convert.ToInt32(SqlHelper.ExecuteScalar (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_Permissions_DefinitionsCountAll", new Object[]{}));
        }

        public override IDataReader ZalneLix_CB_Permissions_DefinitionsGetAll()
        {
            return SqlHelper.ExecuteReader (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_Permissions_DefinitionsGetAll", new Object[]{});
        }

        public override void ZalneLix_CB_Permissions_DefinitionsDeleteAll()
        {
            SqlHelper.ExecuteNonQuery (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_Permissions_DefinitionsDeleteAll", new Object[]{});
        }

        public override int ZalneLix_CB_Permissions_DefinitionsGet_ByName(string PermissionName)
        {
            // Returns 0 when the procedure yields no row, because Convert.ToInt32(null) is 0, so
            // callers cannot tell a missing name from an id of 0.
            return Convert.ToInt32(SqlHelper.ExecuteScalar (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_Permissions_DefinitionsGet_ByName", new Object[]{PermissionName}));
        }

        #endregion

        #region Custom Stored procedures

        public override IDataReader ZalneLix_CB_PermissionsGetGrantedForUser(int PortalID, int UserID, int ArticleID)
        {
            // Portal, user and article ids, in that order, go to the custom procedure that returns
            // the granted permissions.
            return SqlHelper.ExecuteReader (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_PermissionsGetGrantedForUser", new Object[]{PortalID, UserID, ArticleID});
        }

        #endregion

        //"ZalneLix_CB_ArticlesBrowserSEttings_ColumnList"
        public override IDataReader ZalneLix_CB_ArticlesBrowserSEttings_ColumnList()
        {
            // Parameterless reader over the browser column list. The caller must close it.
            return SqlHelper.ExecuteReader(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ArticlesBrowserSEttings_ColumnList");
        }

        #region TemplateColumns

        public override void ZalneLix_CB_TemplateColumnsAdd(string ColumnName, bool IsEnabled, string ColumnType, int Width, int Height)
        {
            // Columns are keyed by ColumnName. Add and update send the same five values in the
            // same order.
            SqlHelper.ExecuteNonQuery (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_TemplateColumnsAdd", new Object[]{ColumnName, IsEnabled, ColumnType, Width, Height});
        }

        public override void ZalneLix_CB_TemplateColumnsUpdate(string ColumnName, bool IsEnabled, string ColumnType, int Width, int Height)
        {
            SqlHelper.ExecuteNonQuery (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_TemplateColumnsUpdate", new Object[]{ColumnName, IsEnabled, ColumnType, Width, Height});
        }

        public override void ZalneLix_CB_TemplateColumnsDelete(string ColumnName)
        {
            SqlHelper.ExecuteNonQuery (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_TemplateColumnsDelete", new Object[]{ColumnName});
        }

        public override IDataReader ZalneLix_CB_TemplateColumnsGet(string ColumnName)
        {
            // Returns the record for one column name.
            return SqlHelper.ExecuteReader (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_TemplateColumnsGet", new Object[]{ColumnName});
        }

        public override int ZalneLix_CB_TemplateColumnsCountAll()
        {
            return Convert.ToInt32(SqlHelper.ExecuteScalar (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_TemplateColumnsCountAll", new Object[]{}));
        }

        public override IDataReader ZalneLix_CB_TemplateColumnsGetAll()
        {
            return SqlHelper.ExecuteReader (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_TemplateColumnsGetAll", new Object[]{});
        }

        public override void ZalneLix_CB_TemplateColumnsDeleteAll()
        {
            SqlHelper.ExecuteNonQuery (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_TemplateColumnsDeleteAll", new Object[]{});
        }
        #endregion

        #region TEMPLATES

        public override int ZalneLix_CB_TemplatesAdd(string TemplateName, string TemplateDescription, string TemplateBody)
        {
            // Three strings in procedure order. The returned scalar is converted to int.
            return Convert.ToInt32(SqlHelper.ExecuteScalar (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_TemplatesAdd", new Object[]{TemplateName, TemplateDescription, TemplateBody}));
        }

        public override void ZalneLix_CB_TemplatesUpdate(int TemplateID, string TemplateName, string TemplateDescription, string TemplateBody)
        {
            // TemplateID first, followed by the three values of the add.
            SqlHelper.ExecuteNonQuery (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_TemplatesUpdate", new Object[]{TemplateID, TemplateName, TemplateDescription, TemplateBody});
        }

        public override void ZalneLix_CB_TemplatesDelete(int TemplateID)
        {
            SqlHelper.ExecuteNonQuery (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_TemplatesDelete", new Object[]{TemplateID});
        }

        public override IDataReader ZalneLix_CB_TemplatesGet(int TemplateID)
        {
            return SqlHelper.ExecuteReader (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_TemplatesGet", new Object[]{TemplateID});
        }

        public override int ZalneLix_CB_TemplatesCountAll()
        {
            return Convert.ToInt32(SqlHelper.ExecuteScalar (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_TemplatesCountAll", new Object[]{}));
        }

        public override IDataReader ZalneLix_CB_TemplatesGetAll()
        {
            return SqlHelper.ExecuteReader (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_TemplatesGetAll", new Object[]{});
        }

        public override void ZalneLix_CB_TemplatesDeleteAll()
        {
            SqlHelper.ExecuteNonQuery (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_TemplatesDeleteAll", new Object[]{});
        }

        public override int ZalneLix_CB_TemplatesGet_ByPosts(int TemplateID)
        {
            // Returns the procedure's scalar for one template as int, with 0 when no row comes
            // back.
            return Convert.ToInt32(SqlHelper.ExecuteScalar (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_TemplatesGet_ByPosts", new Object[]{TemplateID}));
        }

        #endregion
		#region STORE

        public override IDataReader ZalneLix_CB_Store_Order_Search(int orderStatus, int page, int size, ref int recordcount)
        {
            // Local command over ZalneLix_CB_Store_Order_Search. It is the same object GetCommand
            // stored in the field, which is how @recordcount can be reached afterwards.
            SqlCommand _command = GetCommand("ZalneLix_CB_Store_Order_Search");
            _command.Parameters.Add(new SqlParameter("@StatusId", SqlDbType.Int, 100, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, orderStatus));
            _command.Parameters.Add(new SqlParameter("@page", SqlDbType.Int, 100, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, page));
            _command.Parameters.Add(new SqlParameter("@size", SqlDbType.Int, 100, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, size));
            // InputOutput starting as DBNull. The procedure's value becomes readable only after
            // the returned reader is closed.
            _command.Parameters.Add(new SqlParameter("@recordcount", SqlDbType.Int, 100, ParameterDirection.InputOutput, false, 0, 0, String.Empty, DataRowVersion.Proposed, DBNull.Value));
            
            // Ten-minute timeout instead of the default 30 seconds.
            _command.CommandTimeout = 600;

            _command.Connection.Open();
            // The reader owns the connection. After the caller closes it, @recordcount can be read
            // through Command(), as long as no other GetCommand-based call on this instance has
            // replaced _command in the meantime.
            SqlDataReader dr = _command.ExecuteReader(CommandBehavior.CloseConnection);
            
            return dr;
        }

        /// <summary>
        /// Gets the ZalneLix_CB_ShoppingCart records.
        /// </summary>
        public override IDataReader ZalneLix_CB_ShoppingCart_GetBy_OrderId(int orderId)
        {
            // Returns the cart rows for one order id.
            return SqlHelper.ExecuteReader(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ShoppingCart_GetBy_OrderId", new Object[] { orderId });
        }

        public override SqlCommand Command()
        {
            // Returns the command most recently built by GetCommand, not a new one. Its connection
            // may already be closed, but its output parameter values remain readable.
            return _command;
        }

        public override IDataReader ZalneLix_CB_Products_GetByCategory(string categoryId)
        {
            return SqlHelper.ExecuteReader(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_Products_GetByCategory", new Object[] { categoryId });
        }

        public override void ZalneLix_CB_Product_Add(int PostId, string ProductSKU, decimal ProductPrice, decimal ProductSalePrice, string IconUrl, string ImageUrl, Object pLM_ApplicationGuid)
        {
            // A null reference is replaced with DBNull.Value so that the procedure receives SQL
            // NULL for the last value.
            if (pLM_ApplicationGuid == null) pLM_ApplicationGuid = DBNull.Value;

            // Seven positional values, product id first and the possibly NULL value last.
            SqlHelper.ExecuteNonQuery(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_Product_Add", new Object[] { PostId, ProductSKU, ProductPrice, ProductSalePrice, IconUrl, ImageUrl, pLM_ApplicationGuid });
        }

        public override void ZalneLix_CB_Posts_Visited_Up(int itemId)
        {
            // Sends one item id to ZalneLix_CB_Posts_Visited_Up. The count change itself happens
            // in the procedure.
            SqlHelper.ExecuteNonQuery(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_Posts_Visited_Up", new Object[] { itemId });
        }

        public override IDataReader ZalneLix_CB_ProductRoles_GetByArticleId(int articleId, int portalId)
        {
            // articleId first, then portalId.
            return SqlHelper.ExecuteReader(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ProductRoles_GetByArticleId", new Object[] { articleId, portalId });
        }

        public override IDataReader ZalneLix_CB_Store_Order_SearchByUserId(int orderStatus, int page, int size, int userid, ref int recordcount)
        {
            // Same as the order search above, with @userid added. Read @recordcount through
            // Command() after closing the returned reader.
            SqlCommand _command = GetCommand("ZalneLix_CB_Store_Order_SearchByUserId");
            _command.Parameters.Add(new SqlParameter("@StatusId", SqlDbType.Int, 100, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Proposed, orderStatus));
            _command.Parameters.Add(new SqlParameter("@page", SqlDbType.Int, 100, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, page));
            _command.Parameters.Add(new SqlParameter("@size", SqlDbType.Int, 100, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, size));
            _command.Parameters.Add(new SqlParameter("@userid", SqlDbType.Int, 100, ParameterDirection.Input, false, 0, 0, String.Empty, DataRowVersion.Proposed, userid));
            // Starts as DBNull, and its value becomes available once the reader is closed.
            _command.Parameters.Add(new SqlParameter("@recordcount", SqlDbType.Int, 100, ParameterDirection.InputOutput, false, 0, 0, String.Empty, DataRowVersion.Proposed, DBNull.Value));

            _command.CommandTimeout = 600;

            _command.Connection.Open();
            SqlDataReader dr = _command.ExecuteReader(CommandBehavior.CloseConnection);

            return dr;
        }

        public override IDataReader ZalneLix_CB_OptionRoles_GetByOptionId(int optionId, int portalId)
        {
            // optionId first, then portalId.
            return SqlHelper.ExecuteReader(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_OptionRoles_GetByOptionId", new Object[] { optionId, portalId });
        }

        public override IDataReader ZalneLix_CB_ProductsDiscounts_GetByProductId(int productId)
        {
            // Returns the discount rows for one product id.
            return SqlHelper.ExecuteReader(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ProductsDiscounts_GetByProductId", new Object[] { productId });
        }
		#endregion

        #region Relatd Articles

        public override IDataReader ZalneLix_CB_GetSingleViewTab_ByPortalIdAndArticleId()
        {
            // The owner and qualifier prefixes are applied to the core tables as well. For
            // example, owner "dbo." and an empty qualifier give "dbo.modulesettings ms".
            string query = "select tb.TabID, tb.PortalID, SettingValue as ArticleId from ";
            query += DatabaseOwner + ObjectQualifier + "modulesettings ms ";
            query += " join ";
            query += DatabaseOwner + ObjectQualifier + "tabmodules tm on tm.ModuleID = ms.ModuleID ";
            query += " join ";
            query += DatabaseOwner + ObjectQualifier + "tabs tb on tb.TabId = tm.TabId ";
            // Only module settings named SETTING_SINGLE_VIEW are returned. Each row gives the tab,
            // its portal, and the setting value renamed ArticleId.
            query += " where ms.settingname = 'SETTING_SINGLE_VIEW' ";

            // Runs as plain text with no parameters on the provider connection string. The query
            // text depends only on the two prefixes.
            return  SqlHelper.ExecuteReader(ConnectionString, CommandType.Text, query);
        }

        /// <summary>
        /// Returns the scalar from ZalneLix_CB_RelatedArticlesAdd as an int. NULL becomes 0.
        /// </summary>
        public override int ZalneLix_CB_RelatedArticlesAdd(int MainArticleId, int ChildArticleId)
        {
            return Convert.ToInt32(SqlHelper.ExecuteScalar(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_RelatedArticlesAdd", new Object[] { MainArticleId, ChildArticleId }));
        }

        public override void ZalneLix_CB_RelatedArticlesUpdate(int RelatedId, int MainArticleId, int ChildArticleId)
        {
            // RelatedId first, then the main and child article ids.
            SqlHelper.ExecuteNonQuery(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_RelatedArticlesUpdate", new Object[] { RelatedId, MainArticleId, ChildArticleId });
        }

        public override void ZalneLix_CB_RelatedArticlesDelete(int RelatedId)
        {
            SqlHelper.ExecuteNonQuery(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_RelatedArticlesDelete", new Object[] { RelatedId });
        }

        public override IDataReader ZalneLix_CB_RelatedArticlesGet(int RelatedId)
        {
            return SqlHelper.ExecuteReader(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_RelatedArticlesGet", new Object[] { RelatedId });
        }

        public override int ZalneLix_CB_RelatedArticlesCountAll()
        {
            return Convert.ToInt32(SqlHelper.ExecuteScalar(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_RelatedArticlesCountAll"));
        }

        public override IDataReader ZalneLix_CB_RelatedArticlesGetAll()
        {
            return SqlHelper.ExecuteReader(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_RelatedArticlesGetAll");
        }

        public override void ZalneLix_CB_RelatedArticlesDeleteAll()
        {
            SqlHelper.ExecuteNonQuery(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_RelatedArticlesDeleteAll");
        }

        public override IDataReader ZalneLix_CB_RelatedArticlesGet_ByMainAndChildArt(int pMainArticleId, int pChildArticleId)
        {
            // Looks up a relation by the main and child ids, in that order.
            return SqlHelper.ExecuteReader(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_RelatedArticlesGet_ByMainAndChildArt", new Object[] { pMainArticleId, pChildArticleId });
        }

        public override IDataReader ZalneLix_CB_Articles_List_By_Related(string pClassificationIDs)
        {
            // The classification ids travel as one string. The procedure parses them.
            return SqlHelper.ExecuteReader(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_Articles_List_By_Related", new Object[] { pClassificationIDs });
        }

        public override IDataReader ZalneLix_CB_RelatedArticles_GetByMain(int pMainArticleId)
        {
            return SqlHelper.ExecuteReader(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_RelatedArticles_GetByMain", new Object[] { pMainArticleId });
        }

        public override int ZalneLix_CB_ExternalRelatedArticlesAdd(int MainArticleId, string Image, string Title, string Description, string Url)
        {
            // Five values in procedure order, main article first. The scalar returned by the
            // procedure becomes the int result.
            return Convert.ToInt32(SqlHelper.ExecuteScalar(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ExternalRelatedArticlesAdd", new Object[] {MainArticleId, Image, Title, Description, Url}));
        }

        public override void ZalneLix_CB_ExternalRelatedArticlesUpdate(int ExternalRelatedId, int MainArticleId, string Image, string Title, string Description, string Url)
        {
            // ExternalRelatedId first, then the five values of the add.
            SqlHelper.ExecuteNonQuery(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ExternalRelatedArticlesUpdate", new Object[] {ExternalRelatedId, MainArticleId, Image, Title, Description, Url});
        }

        public override void ZalneLix_CB_ExternalRelatedArticlesDelete(int ExternalRelatedId)
        {
            SqlHelper.ExecuteNonQuery(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ExternalRelatedArticlesDelete", new Object[] {ExternalRelatedId});
        }

        public override IDataReader ZalneLix_CB_ExternalRelatedArticlesGet(int ExternalRelatedId)
        {
            return SqlHelper.ExecuteReader(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ExternalRelatedArticlesGet", new Object[] {ExternalRelatedId});
        }

        public override int ZalneLix_CB_ExternalRelatedArticlesCountAll()
        {
            return Convert.ToInt32(SqlHelper.ExecuteScalar(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ExternalRelatedArticlesCountAll"));
        }

        public override IDataReader ZalneLix_CB_ExternalRelatedArticlesGetAll()
        {
            return SqlHelper.ExecuteReader(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ExternalRelatedArticlesGetAll");
        }

        public override void ZalneLix_CB_ExternalRelatedArticlesDeleteAll()
        {
            SqlHelper.ExecuteNonQuery(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ExternalRelatedArticlesDeleteAll");
        }

        public override IDataReader ZalneLix_CB_ExternalRelatedArticlesGet_ByMainArticle(int pMainArticleId)
        {
            // Returns the external related entries of one main article.
            return SqlHelper.ExecuteReader(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ExternalRelatedArticlesGet_ByMainArticle", new Object[] {pMainArticleId});
        }
        
        // *** 5.1.2 ***
        public override void ZalneLix_CB_Articles_SetCommentsEnabled(int pArticleId, bool isCommentsEnabled, bool IsCommentsExpanded, bool IsRelatedContentExpanded)
        {
            // Four positional values: article id, then the three flags in the order the procedure
            // expects.
            SqlHelper.ExecuteNonQuery(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_Articles_SetCommentsEnabled", new Object[] { pArticleId, isCommentsEnabled, IsCommentsExpanded, IsRelatedContentExpanded });
        }
        #endregion

        #region LicManager Procedures
	
		public override IDataReader ZalneLix_CB_LM_ApplicationsGet()
		{
			// Parameterless reader. The caller must close it to free SqlHelper's connection.
			return SqlHelper.ExecuteReader(ConnectionString,DatabaseOwner + ObjectQualifier + "ZalneLix_CB_LM_ApplicationsGet",new Object[] { });
		}

		public override IDataReader ZalneLix_CB_LM_GetProductsByOrder(int orderID)
		{
			// Returns the products for one order id.
			return SqlHelper.ExecuteReader(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_LM_GetProductsByOrder", new object[] { orderID});
		}
        #endregion

        #region PUBLISHING

        #region LicenseDomains
        
        /// <summary>
        /// Adds a new LicenseDomains record.
        /// </summary>
        public override int ZalneLix_CB_LicenseDomainsAdd(string Domain, string LastCheck, string DomainStatus)
        {
            // LastCheck is passed as a string, not a date, so its format is whatever the caller
            // supplies and the procedure accepts.
            return Convert.ToInt32(SqlHelper.ExecuteScalar (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_LicenseDomainsAdd", new Object[]{Domain, LastCheck, DomainStatus}));
        }

        /// <summary>
        /// Updates a LicenseDomains record.
        /// </summary>
        public override void ZalneLix_CB_LicenseDomainsUpdate(int DomainLicId, string Domain, string LastCheck, string DomainStatus)
        {
            // DomainLicId first, then the three values of the add.
            SqlHelper.ExecuteNonQuery (ConnectionString, DatabaseOwner +ObjectQualifier+ "ZalneLix_CB_LicenseDomainsUpdate", new Object[]{DomainLicId, Domain, LastCheck, DomainStatus});
        }
        
        /// <summary>
        /// Deletes a LicenseDomains record.
        /// </summary>
        public override void ZalneLix_CB_LicenseDomainsDelete(int DomainLicId)
        {
            SqlHelper.ExecuteNonQuery (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_LicenseDomainsDelete", new Object[]{DomainLicId});
        }
        
        /// <summary>
        /// Gets a single LicenseDomains record.
        /// </summary>
        public override IDataReader ZalneLix_CB_LicenseDomainsGet(int DomainLicId)
        {
            return SqlHelper.ExecuteReader (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_LicenseDomainsGet", new Object[]{DomainLicId});
        }
        
        /// <summary>
        /// Selects the count of all LicenseDomains records.
        /// </summary>
        public override int ZalneLix_CB_LicenseDomainsCountAll()
        {
            return Convert.ToInt32(SqlHelper.ExecuteScalar (ConnectionString, DatabaseOwner +ObjectQualifier+ "ZalneLix_CB_LicenseDomainsCountAll"));
        }
        
        /// <summary>
        /// Gets all LicenseDomains records.
        /// </summary>
        public override IDataReader ZalneLix_CB_LicenseDomainsGetAll()
        {
            return SqlHelper.ExecuteReader (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_LicenseDomainsGetAll");
        }
        
        /// <summary>
        /// Deletes all LicenseDomains records.
        /// </summary>
        public override void ZalneLix_CB_LicenseDomainsDeleteAll()
        {
            SqlHelper.ExecuteNonQuery (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_LicenseDomainsDeleteAll");
        }
        
        #endregion
        #region Contents_Publishing

        public override IDataReader ZalneLix_CB_GetDomainAliasByTabs()
        {
            // Parameterless reader over domain aliases by tab. The caller closes it.
            return SqlHelper.ExecuteReader(ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_GetDomainAliasByTabs");
        }

        #endregion
        #endregion

        #region VERSIONS
        /// <summary>
        /// Adds a new ArticlesVersions record.
        /// </summary>
        public override int ZalneLix_CB_ArticlesVersionsAdd(int ArticleID, int Version, string Title, string Description, string Body, string BodyAuth, int CreatedByUser, DateTime LastUpdated, int UpdatedByUser, string CultureCode)
        {
            // Returns the scalar from ZalneLix_CB_ArticlesVersionsAdd as an int. NULL becomes 0.
            return Convert.ToInt32(SqlHelper.ExecuteScalar (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ArticlesVersionsAdd", new Object[]{ArticleID, Version, Title, Description, Body, BodyAuth, CreatedByUser, LastUpdated, UpdatedByUser, CultureCode}));
        }

        /// <summary>
        /// Updates a ArticlesVersions record.
        /// </summary>
        public override void ZalneLix_CB_ArticlesVersionsUpdate(int VersionId, int ArticleID, int Version, string Title, string Description, string Body, string BodyAuth, int CreatedByUser, DateTime LastUpdated, int UpdatedByUser, string CultureCode)
        {
            // VersionId first, then the ten values of ZalneLix_CB_ArticlesVersionsAdd in the same
            // order.
            SqlHelper.ExecuteNonQuery (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ArticlesVersionsUpdate", new Object[]{VersionId, ArticleID, Version, Title, Description, Body, BodyAuth, CreatedByUser, LastUpdated, UpdatedByUser, CultureCode});
        }

        /// <summary>
        /// Deletes a ArticlesVersions record.
        /// </summary>
        public override void ZalneLix_CB_ArticlesVersionsDelete(int VersionId)
        {
            SqlHelper.ExecuteNonQuery (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ArticlesVersionsDelete", new Object[]{VersionId});
        }

        /// <summary>
        /// Gets a single ArticlesVersions record.
        /// </summary>
        public override IDataReader ZalneLix_CB_ArticlesVersionsGet(int VersionId)
        {
            return SqlHelper.ExecuteReader (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ArticlesVersionsGet", new Object[]{VersionId});
        }

        /// <summary>
        /// Selects the count of all ArticlesVersions records.
        /// </summary>
        public override int ZalneLix_CB_ArticlesVersionsCountAll()
        {
            return Convert.ToInt32(SqlHelper.ExecuteScalar (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ArticlesVersionsCountAll"));
        }

        /// <summary>
        /// Gets all ArticlesVersions records.
        /// </summary>
        public override IDataReader ZalneLix_CB_ArticlesVersionsGetAll()
        {
            return SqlHelper.ExecuteReader (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ArticlesVersionsGetAll");
        }

        /// <summary>
        /// Deletes all ArticlesVersions records.
        /// </summary>
        public override void ZalneLix_CB_ArticlesVersionsDeleteAll()
        {
            SqlHelper.ExecuteNonQuery (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ArticlesVersionsDeleteAll");
        }

        /// <summary>
        /// Gets all ArticlesVersions records.
        /// </summary>
        public override IDataReader ZalneLix_CB_ArticlesVersionsGetAll_ByArticleID(int ArticleID, string CultureCode)
        {
            // ArticleID then CultureCode. The procedure narrows the article's versions to that
            // culture.
            return SqlHelper.ExecuteReader (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ArticlesVersionsGetAll_ByArticleID", new Object[]{ArticleID, CultureCode});
        }

        /// <summary>
        /// rollbacks articles to a pEVIOUS VERSION
        /// </summary>
        public override void ZalneLix_CB_ArticlesVersions_Rollback(int VersionToRollbackId, int ArticleID)
        {
            // VersionToRollbackId first, then ArticleID. Both are int, so a swap would not be
            // caught by type and would roll back the wrong rows.
            SqlHelper.ExecuteNonQuery (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_ArticlesVersions_Rollback", new Object[] {VersionToRollbackId, ArticleID });
        }

        #endregion
		
        #region VIDEOS

        /// <summary>
        /// Adds a new Videos record.
        /// </summary>
        public override int ZalneLix_CB_VideosAdd(int ListingId, int UserId, DateTime DateUploaded, int VideoLength, string SourceType, string ThumbFilename, string VideoUrl)
        {
            // Seven positional values, listing id first. The scalar result becomes the int return
            // value.
            return Convert.ToInt32(SqlHelper.ExecuteScalar (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_VideosAdd", new Object[]{ListingId, UserId, DateUploaded, VideoLength, SourceType, ThumbFilename, VideoUrl}));
        }

        /// <summary>
        /// Updates a Videos record.
        /// </summary>
        public override void ZalneLix_CB_VideosUpdate(int VideoId, int ListingId, int UserId, DateTime DateUploaded, int VideoLength, string SourceType, string ThumbFilename, string VideoUrl)
        {
            // VideoId first, followed by the seven values of the add in the same order.
            SqlHelper.ExecuteNonQuery (ConnectionString, DatabaseOwner +ObjectQualifier+ "ZalneLix_CB_VideosUpdate", new Object[]{VideoId, ListingId, UserId, DateUploaded, VideoLength, SourceType, ThumbFilename, VideoUrl});
        }
        
        /// <summary>
        /// Deletes a Videos record.
        /// </summary>
        public override void ZalneLix_CB_VideosDelete(int VideoId)
        {
            SqlHelper.ExecuteNonQuery (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_VideosDelete", new Object[]{VideoId});
        }
        
        /// <summary>
        /// Gets a single Videos record.
        /// </summary>
        public override IDataReader ZalneLix_CB_VideosGet(int VideoId)
        {
            return SqlHelper.ExecuteReader (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_VideosGet", new Object[]{VideoId});
        }
        
        /// <summary>
        /// Selects the count of all Videos records.
        /// </summary>
        public override int ZalneLix_CB_VideosCountAll()
        {
            return Convert.ToInt32(SqlHelper.ExecuteScalar (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_VideosCountAll"));
        }
        
        /// <summary>
        /// Gets all Videos records.
        /// </summary>
        public override IDataReader ZalneLix_CB_VideosGetAll()
        {
            return SqlHelper.ExecuteReader (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_VideosGetAll");
        }
        
        /// <summary>
        /// Deletes all Videos records.
        /// </summary>
        public override void ZalneLix_CB_VideosDeleteAll()
        {
            SqlHelper.ExecuteNonQuery (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_VideosDeleteAll");
        }
        
        /// <summary>
        /// Gets the Videos records.
        /// </summary>
        public override IDataReader ZalneLix_CB_VideosByZalneLix_CB_Listings(int ListingId)
        {
            // Returns the videos of one listing id.
            return SqlHelper.ExecuteReader (ConnectionString, DatabaseOwner +ObjectQualifier+ "ZalneLix_CB_VideosByZalneLix_CB_Listings", new Object[]{ListingId});
        }
        
        #endregion
		
        #region FILES

        /// <summary>
        /// Adds a new Files record.
        /// </summary>
        public override int ZalneLix_CB_FilesAdd(int ArticleId, int UserId, string Filename, DateTime DateAdded, DateTime DateUpdated, int ViewCount, string Title, string Description, int ContentLength, bool IsApproved, int CreatedBy)
        {
            // Returns the scalar from ZalneLix_CB_FilesAdd as an int. NULL becomes 0.
            return Convert.ToInt32(SqlHelper.ExecuteScalar (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_FilesAdd", new Object[]{ArticleId, UserId, Filename, DateAdded, DateUpdated, ViewCount, Title, Description, ContentLength, IsApproved, CreatedBy}));
        }

        /// <summary>
        /// Updates a Files record.
        /// </summary>
        public override void ZalneLix_CB_FilesUpdate(int FileId, int ArticleId, int UserId, string Filename, DateTime DateAdded, DateTime DateUpdated, int ViewCount, string Title, string Description, int ContentLength, bool IsApproved, int CreatedBy)
        {
            // FileId first, then the eleven values of ZalneLix_CB_FilesAdd. The order must match
            // the procedure because SqlHelper binds by position.
            SqlHelper.ExecuteNonQuery (ConnectionString, DatabaseOwner +ObjectQualifier+ "ZalneLix_CB_FilesUpdate", new Object[]{FileId, ArticleId, UserId, Filename, DateAdded, DateUpdated, ViewCount, Title, Description, ContentLength, IsApproved, CreatedBy});
        }
        
        /// <summary>
        /// Deletes a Files record.
        /// </summary>
        public override void ZalneLix_CB_FilesDelete(int FileId)
        {
            SqlHelper.ExecuteNonQuery (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_FilesDelete", new Object[]{FileId});
        }
        
        /// <summary>
        /// Gets a single Files record.
        /// </summary>
        public override IDataReader ZalneLix_CB_FilesGet(int FileId)
        {
            return SqlHelper.ExecuteReader (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_FilesGet", new Object[]{FileId});
        }
        
        /// <summary>
        /// Selects the count of all Files records.
        /// </summary>
        public override int ZalneLix_CB_FilesCountAll()
        {
            return Convert.ToInt32(SqlHelper.ExecuteScalar (ConnectionString, DatabaseOwner +ObjectQualifier+ "ZalneLix_CB_FilesCountAll"));
        }
        
        /// <summary>
        /// Gets all Files records.
        /// </summary>
        public override IDataReader ZalneLix_CB_FilesGetAll()
        {
            return SqlHelper.ExecuteReader (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_FilesGetAll");
        }
        
        /// <summary>
        /// Deletes all Files records.
        /// </summary>
        public override void ZalneLix_CB_FilesDeleteAll()
        {
            SqlHelper.ExecuteNonQuery (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_FilesDeleteAll");
        }
        
        /// <summary>
        /// Gets all Files records bY ARTICLE.
        /// </summary>
        public override IDataReader ZalneLix_CB_FilesGetAll_ByArticle(int ArticleId)
        {
            // Returns the file rows for one article. The caller must close the reader.
            return SqlHelper.ExecuteReader (ConnectionString, DatabaseOwner + ObjectQualifier + "ZalneLix_CB_FilesGetAll_ByArticle", new Object[] { ArticleId });
        }
        #endregion
    }
}
