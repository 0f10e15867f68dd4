/*
 * Defines the abstract data-access contract for the content builder and supplies the single
 * concrete object behind it at run time. The static constructor calls CreateProvider, which builds
 * an assembly-qualified type name, resolves it by reflection, caches the parameterless constructor
 * it finds in the DotNetNuke DataCache, and invokes it. The resulting object is kept in the static
 * objProvider field. Callers reach every operation through Instance() followed by one of the
 * abstract methods, so all of them share that object. Any failure during loading happens inside
 * type initialization, before any member of DataProvider can run.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;

using DotNetNuke;
using DotNetNuke.Framework.Providers;
using DotNetNuke.Common.Utilities;


namespace ZalneLix.ContentBuilder {

    /// <summary>
    /// Every public operation is abstract, so the class holds no data logic itself; what it adds is
    /// the reflection-based loading and one shared access point. Return types mix SqlDataReader,
    /// IDataReader, DataTable, SqlCommand, int, string and void, so callers depend both on the
    /// general ADO.NET interfaces and on the SQL Server client classes.
    /// </summary>
    public abstract class DataProvider
    {
        #region Shared/Static Methods
        /// <summary>
        /// The first three constants together form the type name
        /// "ZalneLix.ContentBuilder.SqlDataProvider, ZalneLix.CB.Admin" that CreateProvider
        /// resolves. Renaming the namespace or the assembly without changing these breaks loading.
        /// </summary>
        private const string MDATAPROVIDERTYPE = "data";
        /// <summary>
        /// Used twice in CreateProvider: as the namespace part of the concrete type name and as the
        /// prefix of the cache key. Changing it moves both at once.
        /// </summary>
        private const string MDATANAMESPACE = "ZalneLix.ContentBuilder";
        /// <summary>
        /// Becomes the assembly part of the assembly-qualified name. Type.GetType then has to find
        /// and load an assembly with this simple name through the runtime's normal probing, so the
        /// built DLL must keep this name.
        /// </summary>
        private const string MDATAASSEMBLYNAME = "ZalneLix.CB.Admin";

        // singleton reference to the instantiated object
        static DataProvider objProvider = null;

        // constructor
        static DataProvider()
        {
            // Running the load here means it happens once per application domain, before
            // DataProvider is first used, and the CLR guarantees it has finished before Instance()
            // can return. An exception escaping from here is wrapped in
            // TypeInitializationException. The type then stays unusable for the life of that
            // domain, so every later call to Instance() fails the same way.
            CreateProvider();
        }

        /// <summary>
        /// Protected, so only a subclass can call it; CreateProvider creates the concrete subclass
        /// through reflection rather than with new.
        /// </summary>
        protected DataProvider()
        {
        }

        // dynamically create provider
        private static void CreateProvider() 
        {
            // The cache holds the ConstructorInfo under the key
            // "ZalneLix.ContentBuilder.dataprovider", not a provider instance. A hit skips the
            // type lookup, but Invoke below still builds a new object.
            ConstructorInfo providerConstructor = (ConstructorInfo)DataCache.GetCache(MDATANAMESPACE + ".dataprovider");
            // A null result covers both a first run and a key that is no longer in the cache;
            // either way the constructor is looked up afresh and stored again.
            if (providerConstructor == null)
            {
                string typeName = null;
                // Only name building, type resolution, constructor lookup and caching sit inside
                // this try. The Invoke call further down is outside it, so an exception thrown by
                // the provider's own constructor arrives wrapped in a TargetInvocationException,
                // not in the ApplicationException built below.
                try
                {
                    // Assigned inside the try so the message in the catch can name the exact
                    // string that was tried. The part after the comma tells Type.GetType which
                    // assembly to search.
                    typeName = MDATANAMESPACE + ".SqlDataProvider, " + MDATAASSEMBLYNAME;
                    // Passing true makes a missing type or assembly throw, for example
                    // TypeLoadException or FileNotFoundException, instead of returning null. The
                    // failure therefore lands in the catch with its cause attached.
                    Type providerType = Type.GetType(typeName, true);
                    // Type.EmptyTypes asks for a public constructor taking no arguments. A
                    // subclass that declares no constructors gets one implicitly, so the concrete
                    // class must keep a public no-argument constructor for this lookup to find it.
                    providerConstructor = providerType.GetConstructor(Type.EmptyTypes);
                    // Stored only after resolution succeeded, so a failed lookup leaves no entry
                    // behind. The cached value is reflection metadata, which remains valid for the
                    // type while its assembly stays loaded.
                    DataCache.SetCache(MDATANAMESPACE + ".dataprovider", providerConstructor);
                }
                catch (Exception ex)
                {
                    // Wraps any resolution failure with the attempted type name and keeps the
                    // original as InnerException. Because this runs during type initialization,
                    // callers see it as the inner exception of a TypeInitializationException.
                    throw new ApplicationException("Could not load data provider " + typeName, ex);
                }
            }
            // Runs on both the cache-hit and the cache-miss path and builds a fresh instance each
            // time CreateProvider executes. Invoke(null) passes no arguments, matching the
            // constructor selected above. The cast requires the loaded type to derive from
            // DataProvider; any other type fails here with InvalidCastException, again inside type
            // initialization.
            objProvider = (DataProvider)providerConstructor.Invoke(null);
        }

        // return the provider
        public static DataProvider Instance() 
        {
            // Returns the object created during type initialization without further checks. Every
            // caller gets the same instance, so any state an implementation keeps in fields is
            // shared by all of them.
            return objProvider;
        }
        /// <summary>
        /// Hands the caller a SqlCommand without naming a procedure, unlike GetCommand further
        /// down, which takes the stored procedure name.
        /// </summary>
        public abstract SqlCommand Command();

        #endregion
        #region Abstract methods

           /// <summary>
           /// Creates an article from the full set of editable fields and returns an int. Several
           /// ids and the expiry, publishing and archive dates are typed object rather than int or
           /// DateTime, so a caller is not forced to supply a number or date for them; the
           /// implementation decides how such values are stored. Only this method takes
           /// articleGuid, and bodyHtml is a Byte here but a bool in ZalneLix_CB_ArticlesAdd.
           /// </summary>
           public abstract int ContentsAdd( string title, 
                object authorID,
                object magazineID,
                object categoryID,
                string description,
                string body,
                string bodyAuth,
                Byte bodyHtml,
                string image,
                bool requiredAuth,
                int userID,
                Guid articleGuid,
                bool approved,
                DateTime CreatedDate,
                string EditorNote,
                bool IsFeatured,
                object IsFeaturedExpiryDate,
                bool IsNew,
                object IsNewExpiryDate,
                bool Published,
                object StartPublishing,
               object ArchiveOnDate,
               string SEOTitle,
               string SEODescription, 
               string SEOKeywords, 
               bool IsVideo,
               string ExternalUrl,
               string ExternalUrlText,
               bool ExternalUrlNewWindow,
                int templateID,
                bool isStoreItem, string contentType,
                bool commentsEnabled, bool IsCommentsExpanded, bool IsRelatedContentExpanded, bool VersionsEnabled, string DefaultLanguage);

      

        /// <summary>
        /// Takes the same field list as ContentsAdd minus articleGuid, with the article key first.
        /// Arguments match by position, so the two signatures have to change together when a field
        /// is added.
        /// </summary>
        public abstract void ContentsUpdate( int itemID, 
                string title, 
                object authorID,
                object magazineID,
                object categoryID,
                string description,
                string body,
                string bodyAuth,
                Byte bodyHtml,
                string image,
                bool requiredAuth,
                int userID,
                bool approved,
                DateTime CreatedDate,
                string EditorNote,
                bool IsFeatured,
                object IsFeaturedExpiryDate,
                bool IsNew,
                object IsNewExpiryDate,
                bool Published,
                object StartPublishing,
                object ArchiveOnDate,
                string SEOTitle,
                string SEODescription, 
                string SEOKeywords, 
	            bool IsVideo,
               string ExternalUrl,
               string ExternalUrlText,
               bool ExternalUrlNewWindow,
                int templateID,
                bool isStoreItem, string contentType,
                 bool commentsEnabled, bool IsCommentsExpanded, bool IsRelatedContentExpanded, bool VersionsEnabled, string DefaultLanguage);

        public abstract void ContentsDelete(int itemID);

        /// <summary>
        /// The returned SqlDataReader keeps its connection open until the caller closes or disposes
        /// it, which holds for every reader returned by this contract. Unlike
        /// ContentsSelectGetArticleTitle, this read also takes VersionId and Language, as
        /// ArticlesSelectOneXML and both ContentsSelectBody overloads do.
        /// </summary>
        public abstract SqlDataReader ContentsSelectOne(int itemID, int VersionId, string Language);

        public abstract SqlDataReader ContentsSelectGetArticleTitle(int itemID, int moduleId);

        public abstract SqlDataReader ArticlesSelectOneXML(int itemID, int moduleId, int VersionId, string Language);

        /// <summary>
        /// This overload receives portal, role name and user name as inputs. The overload below
        /// receives only a ready-made canSeeSubscriberBody flag, so there the caller has already
        /// decided which body may be shown.
        /// </summary>
        public abstract string ContentsSelectBody(int PortalID, int articleID, string RoleName, string UserName, int VersionId, string Language);
        public abstract string ContentsSelectBody(int articleID, bool canSeeSubscriberBody, int VersionId, string Language);

        /// <summary>
        /// Every filter except title is typed object, so a caller can pass a number or some other
        /// value, such as null, for any of them. Which values mean no filter is set by the
        /// implementation.
        /// </summary>
        public abstract SqlDataReader ContentsSelectAll( 
            string title, 
            object magazineID,
            object classification,
            object authorID,
            object maxNumber,
            object visited,
            object marked);

        /// <summary>
        /// Paged search driven by pageSize and pageIndex. Compared with ContentsSelectAllSearch
        /// below, it adds UserRoleIds as a single string and a Language, so role filtering and
        /// language reach the same query.
        /// </summary>
        public abstract SqlDataReader ContentsSelectAllXML(
            string keywords,
            bool searchBody,
            int moduleID,
            object searchID,
            int pageSize, 
            int pageIndex, 
            string sortBy, 
            object approved,
            int portalID,
            string UserRoleIds,
            string Language);

            /// <summary>
            /// Same parameters as ContentsSelectAllXML, without UserRoleIds and Language.
            /// </summary>
            public abstract SqlDataReader ContentsSelectAllSearch(
            string keywords, 
            bool searchBody, 
            int moduleID,
            object searchID,
            int pageSize, 
            int pageIndex, 
            string sortBy, 
            object approved,
            int portalID);

            public abstract SqlDataReader ContentsSelectRating(int articleID);


            /// <summary>
            /// Takes one rate value per call. ContentsSelectRating reads the stored result back for
            /// the same articleID.
            /// </summary>
            public abstract void ContentsSetRating(int articleID, int rate);
            
            /// <summary>
            /// Returns one page of comments as a DataTable and the full count through totalRows, so
            /// a pager can be drawn from a single call. A DataTable is already loaded, so unlike
            /// the readers it leaves no connection open.
            /// </summary>
            public abstract DataTable CommentsSelect(int articleID, bool all, int PageIndex, int PageSize, out int totalRows);

            public abstract void CommentsHide(int commentId);

            /// <summary>
            /// The insert returns a SqlDataReader rather than an id, so the caller reads whatever
            /// row comes back and must close that reader.
            /// </summary>
            public abstract SqlDataReader CommentsInsert(int articleID, int authorID, string authorName, string title, string body, string ip);


#region "Plugins"
        //-------------- Magazines Entry points
        //Magazines Parameters
        public abstract int MagazinesAdd(string title, int number, int year);
        /// <summary>
        /// Magazines, authors and classifications share one shape: Add returns an int, while Update
        /// and Delete take the int key as their first argument and the single-row select reads by
        /// key.
        /// </summary>
        public abstract void MagazinesUpdate(int itemID, string title, int number, int year);
        public abstract void MagazinesDelete(int itemID);
        public abstract SqlDataReader MagazinesSelectOne(int magazineID);
        public abstract SqlDataReader MagazinesSelectAll();
        /// <summary>
        /// In this filter overload, number and year are object, unlike the int values MagazinesAdd
        /// takes, so a caller is not forced to give a number for them.
        /// </summary>
        public abstract SqlDataReader MagazinesSelectAll(string title, object number, object year);


        //-------------- Authors Entry points
        //Authors Parameters
        public abstract int AuthorsAdd( string firstName, string lastName, string email);
        public abstract void AuthorsUpdate(int itemID, string firstName, string lastName, string email);
        public abstract void AuthorsDelete(int itemID);
        public abstract SqlDataReader AuthorsSelectAll();
        public abstract SqlDataReader AuthorsSelectAll(string firstName, string lastName);
        public abstract SqlDataReader AuthorsSelectOne(int authorID);

        /// <summary>
        /// Takes up to three name, value and operator triples plus a mainOperator, all as strings.
        /// The implementation decides how each triple and the combining operator become a query.
        /// </summary>
        public abstract SqlDataReader AuthorsSearch(string search1Name, string search1Val, string search1Operator, string search2Name, string search2Val, string search2Operator, string search3Name, string search3Val, string search3Operator, string mainOperator);
        // ------------- Classifications entry points
        //Classifications Paremeters

        public abstract int ClassificationsAdd(object parentID, string className, string imageLink, string Details);
        /// <summary>
        /// Update takes details before imageLink, while ClassificationsAdd takes imageLink before
        /// Details. Both are strings, so a swapped order compiles; callers must follow each
        /// signature's own order.
        /// </summary>
        public abstract void ClassificationsUpdate(int itemID, string className, string details, string imageLink);
        public abstract void ClassificationsDelete(int itemID);
        public abstract SqlDataReader ClassificationsSelectAll();
        /// <summary>
        /// Selects classifications relative to an article and a root. The single-key selects below
        /// differ in type: ByParent and SelectOne take object, and ByParentID takes int.
        /// </summary>
        public abstract SqlDataReader ClassificationsSelectAll(int articleID, int rootID);
        /// <summary>
        /// UserCategories arrives as one string, together with a flag saying whether to apply it.
        /// </summary>
        public abstract SqlDataReader ClassificationsSelectRoots(string UserCategories, bool SelectUserCategories);
        public abstract SqlDataReader ClassificationsSelectByParent(object classification); 
        public abstract SqlDataReader ClassificationsSelectByParentID(int classID);
        public abstract SqlDataReader ClassificationsSelectOne(object classID);
        public abstract SqlDataReader ClassificationsSelectForArticles();
        /// <summary>
        /// Returns only the name as a string, so the caller has no reader to close.
        /// </summary>
        public abstract string ClassificationsSelectNameForID(int classID);

        // ------------- Classifications/Articles join  entry points
        //Classifications/Articles parameters

        public abstract void ArticlesClassificationsAdd(int articleID, int classID);
        /// <summary>
        /// Removal takes the same articleID and classID pair that ArticlesClassificationsAdd
        /// stores; this contract gives the link no key of its own.
        /// </summary>
        public abstract void ArticlesClassificationsRemove(int articleID, int classID);
        public abstract SqlDataReader ArticlesClassificationsGetByArticle(int articleID);
        public abstract SqlDataReader ArticlesClassificationsGetWithoutArticle(int articleID);

        //search
        public abstract SqlDataReader SearchAdd(Guid searchId, string searchValue);

       /// <summary>
       /// Takes a stored procedure name and returns a SqlCommand built for it. Together with
       /// Command(), this ties callers of the contract to the SQL Server client classes.
       /// </summary>
       public abstract SqlCommand GetCommand(string procedureName);



 #endregion
        /// <summary>
        /// Keyed by module id rather than by a single category.
        /// </summary>
        public abstract void DeleteCategoriesPreConfigs(int ModuleId);
        
        /// <summary>
        /// Looks a role up by name within one portal and returns an int.
        /// </summary>
        public abstract int GetRoleByName(int PortalId, string RoleName);

        #region "New 3.2 methods"
        
        /// <summary>
        /// The link groups in this region (ArticlesPortals, ArticlesAuthors,
        /// ArticlesExternalSources) use the same pattern: Add, Delete and Get take the same two
        /// keys, while CountAll, GetAll and DeleteAll take no key.
        /// </summary>
        public abstract void ZalneLix_CB_ArticlesPortalsAdd( int PortalId, int ArticleId );
        public abstract void ZalneLix_CB_ArticlesPortalsDelete( int PortalId, int ArticleId );
        public abstract IDataReader ZalneLix_CB_ArticlesPortalsGet( int PortalId, int ArticleId );
        public abstract int ZalneLix_CB_ArticlesPortalsCountAll();
        public abstract IDataReader ZalneLix_CB_ArticlesPortalsGetAll();
        public abstract void ZalneLix_CB_ArticlesPortalsDeleteAll();
        /// <summary>
        /// Author records here carry more fields than AuthorsAdd above, including a UserId, which
        /// ZalneLix_CB_AuthorInfo_GetByUserId uses to read them back.
        /// </summary>
        public abstract int ZalneLix_CB_AuthorInfoAdd( string FirstName, string LastName, string PhotoFilePath, string Description, string HomePage, string Email, string ShortBiography, int UserId );
        public abstract void ZalneLix_CB_AuthorInfoUpdate( int AuthorID, string FirstName, string LastName, string PhotoFilePath, string Description, string HomePage, string Email, string ShortBiography, int UserId );
        public abstract void ZalneLix_CB_AuthorInfoDelete( int AuthorID );
        public abstract IDataReader ZalneLix_CB_AuthorInfoGet( int AuthorID );
        public abstract IDataReader ZalneLix_CB_AuthorInfoGetByFirstNameLastName( string FirstName, string LastName );
        public abstract int ZalneLix_CB_AuthorInfoCountAll();
        public abstract IDataReader ZalneLix_CB_AuthorInfoGetAll();
        public abstract void ZalneLix_CB_AuthorInfoDeleteAll();
        public abstract IDataReader ZalneLix_CB_AuthorInfoByZalneLix_CB_Classifications( int ClassificationID );
        /// <summary>
        /// The categories are passed as one string rather than a list, as in
        /// ZalneLix_CB_Articles_List_By_Related, so the caller has to format the ids into that
        /// string.
        /// </summary>
        public abstract SqlDataReader ZalneLix_CB_ArticlesListByCategory(string ClassificationsIDs, bool NoLinks,
            int PortalID, int UserId );
        public abstract SqlDataReader ZalneLix_CB_ArticlesClassifications_ByArticle(int ArticleID);
        public abstract IDataReader ZalneLix_CB_AuthorInfo_GetByUserId( int UserId );
        /// <summary>
        /// A second article insert whose fields include the view count, five rating counters and
        /// BodyHtml as a bool. ContentsAdd takes a different, larger field set.
        /// </summary>
        public abstract int ZalneLix_CB_ArticlesAdd( int MagazineID, string Title, int Visited, string Description, string Body, string BodyAuth, bool BodyHtml, string Image, bool RequiredAuth, int CreatedByUser, DateTime LastUpdated, int UpdatedByUser, int AuthorID, Guid ArticleGUID, int Rate1, int Rate2, int Rate3, int Rate4, int Rate5, bool Approved );
        public abstract void ZalneLix_CB_ArticlesUpdate(int ArticleID, int MagazineID, string Title, int Visited, string Description, string Body, string BodyAuth, bool BodyHtml, string Image, bool RequiredAuth, int CreatedByUser, DateTime LastUpdated, int UpdatedByUser, int AuthorID, Guid ArticleGUID, int Rate1, int Rate2, int Rate3, int Rate4, int Rate5, bool Approved );
        public abstract void ZalneLix_CB_ArticlesDelete( int ArticleID );
        public abstract int ZalneLix_CB_ArticlesCountAll();
        public abstract IDataReader ZalneLix_CB_ArticlesGetAll();
        public abstract void ZalneLix_CB_ArticlesDeleteAll();
        public abstract void ZalneLix_CB_ArticlesAuthorsAdd( int ArticleID, int AuthorID );
        public abstract void ZalneLix_CB_ArticlesAuthorsDelete( int ArticleID, int AuthorID );
        public abstract IDataReader ZalneLix_CB_ArticlesAuthorsGet( int ArticleID, int AuthorID );
        public abstract int ZalneLix_CB_ArticlesAuthorsCountAll();
        public abstract IDataReader ZalneLix_CB_ArticlesAuthorsGetAll();
        public abstract void ZalneLix_CB_ArticlesAuthorsDeleteAll();
        public abstract IDataReader ZalneLix_CB_ArticlesAuthorsByZalneLix_CB_Articles( int ArticleID );
        public abstract IDataReader ZalneLix_CB_ArticlesAuthorsByZalneLix_CB_AuthorInfo( int AuthorID );
        /// <summary>
        /// Takes and returns nothing, so the implementation alone defines the whole operation;
        /// MoveCBLiteModulesToCB follows the same pattern.
        /// </summary>
        public abstract void CopyContentFromCBLite();
        public abstract void MoveCBLiteModulesToCB();
        public abstract IDataReader ZalneLix_CB_Articles_Ticker_GetX(int NumberOfArts, string TypeOfDisplay, int ModuleId);
        public abstract IDataReader ZalneLix_CB_Admin_FullView_GetByClassifications(int ClassificationID);
        public abstract void ZalneLix_CB_Admin_FullView_AddDelete_Module(int ClassificationID, int ModuleID);
        public abstract IDataReader ZalneLix_CB_Admin_FullView_GetTabId(int ArticleID);
        public abstract void ZalneLix_CB_ArticlesExternalSourcesAdd( int ExternalSourceID, int ArticleID );
        public abstract void ZalneLix_CB_ArticlesExternalSourcesDelete( int ExternalSourceID, int ArticleID );
        public abstract IDataReader ZalneLix_CB_ArticlesExternalSourcesGet( int ExternalSourceID, int ArticleID );
        public abstract int ZalneLix_CB_ArticlesExternalSourcesCountAll();
        public abstract IDataReader ZalneLix_CB_ArticlesExternalSourcesGetAll();
        public abstract void ZalneLix_CB_ArticlesExternalSourcesDeleteAll();
        public abstract IDataReader ZalneLix_CB_ArticlesExternalSourcesByZalneLix_CB_Articles( int ArticleID );
        public abstract IDataReader ZalneLix_CB_ArticlesExternalSourcesByZalneLix_CB_ExternalSources( int ExternalSourceID );
        /// <summary>
        /// Takes a ConnectionID of the same int kind that ZalneLix_CB_ConnectionsAdd returns and
        /// ZalneLix_CB_ConnectionsUpdate takes.
        /// </summary>
        public abstract int ZalneLix_CB_ExternalSourcesAdd( string SourceName, string SourceDescription, string SourceDefinition, int ConnectionID );
        public abstract void ZalneLix_CB_ExternalSourcesUpdate( int ExternalSourceID, string SourceName, string SourceDescription, string SourceDefinition, int ConnectionID );
        public abstract void ZalneLix_CB_ExternalSourcesDelete( int ExternalSourceID );
        public abstract IDataReader ZalneLix_CB_ExternalSourcesGet( int ExternalSourceID );
        public abstract int ZalneLix_CB_ExternalSourcesCountAll();
        public abstract IDataReader ZalneLix_CB_ExternalSourcesGetAll();
        public abstract void ZalneLix_CB_ExternalSourcesDeleteAll();
        public abstract IDataReader ZalneLix_CB_ExternalSources_GetTablesList();
        /// <summary>
        /// Takes one int id, while ZalneLix_CB_ExternalSources_GetTablesList takes none.
        /// </summary>
        public abstract IDataReader ZalneLix_CB_ExternalSources_GetTableColumnsList(int ID);
        public abstract int ZalneLix_CB_ConnectionsAdd( string ConnectionName, string ConnectionString, bool Local );
        public abstract void ZalneLix_CB_ConnectionsUpdate( int ConnectionID, string ConnectionName, string ConnectionString, bool Local );
        public abstract void ZalneLix_CB_ConnectionsDelete( int ConnectionID );
        public abstract IDataReader ZalneLix_CB_ConnectionsGet( int ConnectionID );
        public abstract int ZalneLix_CB_ConnectionsCountAll();
        public abstract IDataReader ZalneLix_CB_ConnectionsGetAll();
        public abstract void ZalneLix_CB_ConnectionsDeleteAll();
        /// <summary>
        /// Keyed only by UserID. Add and Update take the same two arguments, and the contract has
        /// no combined call, so the caller chooses which one to use.
        /// </summary>
        public abstract void ZalneLix_CB_UserSettingsAdd( int UserID, string EmailFormat );
        public abstract void ZalneLix_CB_UserSettingsUpdate( int UserID, string EmailFormat );
        public abstract IDataReader ZalneLix_CB_UserSettingsGet( int UserID );
        /// <summary>
        /// A subscription row is added with portal, module, user and classification, but the
        /// ByUsers read and the delete take only ModuleID and UserID.
        /// </summary>
        public abstract void ZalneLix_CB_EmailSubscriptionsUsersAdd( int PortalID, int ModuleID, int UserID, int ClassificationID );
        public abstract IDataReader ZalneLix_CB_EmailSubscriptionsUsersByUsers( int ModuleID, int UserID );
        public abstract void ZalneLix_CB_EmailSubscriptionsUsersDelete( int ModuleID, int UserID );
        public abstract int ZalneLix_CB_EmailSubscriptionsTemplatesAdd( string TemplateName, string Subject, string Body, string ArticleInfo );
        public abstract void ZalneLix_CB_EmailSubscriptionsTemplatesUpdate( int TemplateID, string TemplateName, string Subject, string Body, string ArticleInfo );
        public abstract IDataReader ZalneLix_CB_EmailSubscriptionsTemplatesGet( int TemplateID );
        public abstract void ZalneLix_CB_EmailSubscriptionsTemplatesDelete( int TemplateID );
        public abstract IDataReader ZalneLix_CB_EmailSubscriptionsTemplatesGetAll();
        public abstract void ZalneLix_CB_EmailSubscriptionsToSendDelete( int PortalID, int ModuleID, int UserID );
        public abstract IDataReader ZalneLix_CB_EmailSubscriptionsToSendGetAll();
        /// <summary>
        /// Fills the outgoing mail queue. ZalneLix_CB_EmailSubscriptionsToSendGetAll reads that
        /// queue afterwards, and the Delete above clears entries per user.
        /// </summary>
        public abstract void ZalneLix_CB_EmailSubscriptionsToSend_FillData();
        public abstract IDataReader ZalneLix_CB_EmailSubscriptionsGetArticle( int articleID, int portalID );
        /// <summary>
        /// Settings are keyed by SettingName alone; Add and Update take the same name and value
        /// pair.
        /// </summary>
        public abstract void ZalneLix_CB_GlobalSettingsAdd( string SettingName, string SettingValue );
        public abstract void ZalneLix_CB_GlobalSettingsUpdate( string SettingName, string SettingValue );
        public abstract void ZalneLix_CB_GlobalSettingsDelete( string SettingName );
        public abstract IDataReader ZalneLix_CB_GlobalSettingsGet( string SettingName );
        public abstract int ZalneLix_CB_GlobalSettingsCountAll();
        public abstract IDataReader ZalneLix_CB_GlobalSettingsGetAll();
        public abstract void ZalneLix_CB_GlobalSettingsDeleteAll();
        /// <summary>
        /// A permission is identified by four ids (definition, classification, portal, role) plus
        /// the IsAllowed value. PermissionsDelete and PermissionsGet take exactly those four ids.
        /// </summary>
        public abstract void ZalneLix_CB_PermissionsAdd( int PermDefId, int ClassificationID, int PortalID, int RoleId, bool IsAllowed );
        public abstract void ZalneLix_CB_PermissionsDelete( int PermDefId, int ClassificationID, int PortalID, int RoleId );
        public abstract IDataReader ZalneLix_CB_PermissionsGet( int PermDefId, int ClassificationID, int PortalID, int RoleId );
        /// <summary>
        /// These variants name the permission by string instead of PermDefId.
        /// ZalneLix_CB_Permissions_DefinitionsGet_ByName takes such a name and returns an int.
        /// </summary>
        public abstract IDataReader ZalneLix_CB_PermissionsGet_ByPermissionName( string PermissionName, int ClassificationID, int PortalID );
        public abstract IDataReader ZalneLix_CB_PermissionsGet_ByUser( string PermissionName, int ClassificationID, int PortalID, int UserId ); 
        public abstract void ZalneLix_CB_PermissionsDelete_ByPermissionName( string PermissionName, int ClassificationID, int PortalID );
        public abstract int ZalneLix_CB_PermissionsCountAll();
        public abstract IDataReader ZalneLix_CB_PermissionsGetAll();
        public abstract void ZalneLix_CB_PermissionsDeleteAll();
        public abstract IDataReader ZalneLix_CB_PermissionsByZalneLix_CB_Permissions_Definitions( int PermDefId );
        public abstract int ZalneLix_CB_Permissions_DefinitionsAdd( string PermissionName );
        public abstract void ZalneLix_CB_Permissions_DefinitionsUpdate( int PermDefId, string PermissionName );
        public abstract void ZalneLix_CB_Permissions_DefinitionsDelete( int PermDefId );
        public abstract IDataReader ZalneLix_CB_Permissions_DefinitionsGet( int PermDefId );
        public abstract int ZalneLix_CB_Permissions_DefinitionsGet_ByName( string PermissionName );
        public abstract int ZalneLix_CB_Permissions_DefinitionsCountAll();
        public abstract IDataReader ZalneLix_CB_Permissions_DefinitionsGetAll();
        public abstract void ZalneLix_CB_Permissions_DefinitionsDeleteAll();
        /// <summary>
        /// Takes an ArticleID rather than a ClassificationID, unlike the other permission reads.
        /// </summary>
        public abstract IDataReader ZalneLix_CB_PermissionsGetGrantedForUser(int PortalID, int UserID, int ArticleID);

        #endregion

        #region "==================== New columns settings methods (ARTICLES BROWSER) ===================="
        public abstract System.Data.IDataReader ZalneLix_CB_ArticlesBrowserSEttings_ColumnList();
        /// <summary>
        /// Template columns are keyed by ColumnName. Add and Update take the same five values, with
        /// Width and Height as ints.
        /// </summary>
        public abstract void ZalneLix_CB_TemplateColumnsAdd(string ColumnName, bool IsEnabled, string ColumnType, int Width, int Height);
        public abstract void ZalneLix_CB_TemplateColumnsUpdate(string ColumnName, bool IsEnabled, string ColumnType, int Width, int Height);
        public abstract void ZalneLix_CB_TemplateColumnsDelete(string ColumnName);
        public abstract System.Data.IDataReader ZalneLix_CB_TemplateColumnsGet(string ColumnName);
        public abstract int ZalneLix_CB_TemplateColumnsCountAll();
        public abstract System.Data.IDataReader ZalneLix_CB_TemplateColumnsGetAll();
        public abstract void ZalneLix_CB_TemplateColumnsDeleteAll();
        #endregion

        #region "Templates"

        /// <summary>
        /// Add returns an int that Update, Delete and Get take as TemplateID.
        /// ZalneLix_CB_TemplatesGet_ByPosts also takes a TemplateID and returns an int, and
        /// ContentsAdd and ContentsUpdate carry a templateID of the same type.
        /// </summary>
        public abstract int ZalneLix_CB_TemplatesAdd(string TemplateName, string TemplateDescription, string TemplateBody);
        public abstract void ZalneLix_CB_TemplatesUpdate(int TemplateID, string TemplateName, string TemplateDescription, string TemplateBody);
        public abstract void ZalneLix_CB_TemplatesDelete(int TemplateID);
        public abstract System.Data.IDataReader ZalneLix_CB_TemplatesGet(int TemplateID);
        public abstract int ZalneLix_CB_TemplatesCountAll();
        public abstract System.Data.IDataReader ZalneLix_CB_TemplatesGetAll();
        public abstract void ZalneLix_CB_TemplatesDeleteAll();
        public abstract int ZalneLix_CB_TemplatesGet_ByPosts(int TemplateID);

        #endregion


        #region "Store methods"

        /// <summary>
        /// page and size pick the slice. recordcount is passed by ref, so the implementation writes
        /// the total back into the caller's variable, which C# requires to be assigned before the
        /// call.
        /// </summary>
        public abstract System.Data.IDataReader ZalneLix_CB_Store_Order_Search(int orderStatus, int page, int size,
                                                                                          ref int recordcount);

        #endregion

        #region "Store V2 methods"

        public abstract IDataReader ZalneLix_CB_ShoppingCart_GetBy_OrderId(int orderId);

        /// <summary>
        /// categoryId is a string here, unlike the int classification ids used elsewhere.
        /// </summary>
        public abstract IDataReader ZalneLix_CB_Products_GetByCategory(string categoryId);

        /// <summary>
        /// Returns nothing. The last argument is object, so it is not bound to a Guid or any other
        /// single type by this signature.
        /// </summary>
        public abstract void ZalneLix_CB_Product_Add(int PostId, string ProductSKU, decimal ProductPrice,
                                                  decimal ProductSalePrice, string IconUrl, string ImageUrl,
                                                  object pLM_ApplicationGuid);

        public abstract void ZalneLix_CB_Posts_Visited_Up(int itemId);

        public abstract IDataReader ZalneLix_CB_ProductRoles_GetByArticleId(int articleId, int portalId);

        /// <summary>
        /// Same as ZalneLix_CB_Store_Order_Search, limited to a single user.
        /// </summary>
        public abstract IDataReader ZalneLix_CB_Store_Order_SearchByUserId(int orderStatus, int page, int size,
                                                                        int userId,
                                                                        ref int recordcount);

        #endregion
        

        #region "Popup modules methods"
        

        public abstract IDataReader ZalneLix_CB_OptionRoles_GetByOptionId(int optionId, int portalId);

        #endregion

        #region "Product Discount methods"

        public abstract IDataReader ZalneLix_CB_ProductsDiscounts_GetByProductId(int productId);

        #endregion

        #region "Config methods"

        public abstract IDataReader ZalneLix_CB_GetSingleViewTab_ByPortalIdAndArticleId();

        #endregion
        #region "==================== Related Articles  ===================="

        /// <summary>
        /// A related link pairs a main and a child article id. Add returns an int that Update,
        /// Delete and Get take as RelatedId, and ZalneLix_CB_RelatedArticlesGet_ByMainAndChildArt
        /// finds a link by the pair instead.
        /// </summary>
        public abstract int ZalneLix_CB_RelatedArticlesAdd( int MainArticleId, int ChildArticleId );
        
        public abstract void ZalneLix_CB_RelatedArticlesUpdate( int RelatedId, int MainArticleId, int ChildArticleId );
        
        public abstract void ZalneLix_CB_RelatedArticlesDelete( int RelatedId);
        
        public abstract IDataReader ZalneLix_CB_RelatedArticlesGet( int RelatedId );
        
        public abstract int ZalneLix_CB_RelatedArticlesCountAll();
        
        public abstract IDataReader ZalneLix_CB_RelatedArticlesGetAll();
        
        public abstract void ZalneLix_CB_RelatedArticlesDeleteAll();
        
        public abstract IDataReader ZalneLix_CB_RelatedArticlesGet_ByMainAndChildArt(int pMainArticleId, int pChildArticleId);
        
        public abstract IDataReader ZalneLix_CB_Articles_List_By_Related(string pClassificationIDs);
        
              public abstract IDataReader ZalneLix_CB_RelatedArticles_GetByMain(int pMainArticleId);

        #endregion


        #region "==================== External Related Articles  ===================="

        /// <summary>
        /// External related items hold their own image, title, description and URL instead of a
        /// second article id. ZalneLix_CB_ExternalRelatedArticlesGet_ByMainArticle lists them per
        /// main article.
        /// </summary>
        public abstract int ZalneLix_CB_ExternalRelatedArticlesAdd( int MainArticleId, string Image, string Title, string Description, string Url );
        
        public abstract void ZalneLix_CB_ExternalRelatedArticlesUpdate( int ExternalRelatedId, int MainArticleId, string Image, string Title, string Description, string Url );
        
        public abstract void ZalneLix_CB_ExternalRelatedArticlesDelete(  int ExternalRelatedId );
        
        public abstract IDataReader ZalneLix_CB_ExternalRelatedArticlesGet( int ExternalRelatedId );
        
        public abstract int ZalneLix_CB_ExternalRelatedArticlesCountAll();
        
        public abstract IDataReader ZalneLix_CB_ExternalRelatedArticlesGetAll();
        
        public abstract void ZalneLix_CB_ExternalRelatedArticlesDeleteAll();
        
        public abstract IDataReader ZalneLix_CB_ExternalRelatedArticlesGet_ByMainArticle( int pMainArticleId );

        #endregion


        #region "==================== Comments  ===================="

        /// <summary>
        /// Sets the comments flag and the two expansion flags in one call. ContentsAdd and
        /// ContentsUpdate also take the same three values.
        /// </summary>
        public abstract void ZalneLix_CB_Articles_SetCommentsEnabled(int pArticleId, bool isCommentsEnabled, bool IsCommentsExpanded, bool IsRelatedContentExpanded);

        #endregion



        #region "==================== LicenseManager  ===================="

        public abstract IDataReader ZalneLix_CB_LM_ApplicationsGet();
        
        
        public abstract IDataReader ZalneLix_CB_LM_GetProductsByOrder(int orderID);

        #region "License Manager"

        /// <summary>
        /// LastCheck is a string, not a DateTime, so the caller chooses its text format and must
        /// read it back in that same format.
        /// </summary>
        public abstract int ZalneLix_CB_LicenseDomainsAdd(string Domain, string LastCheck, string DomainStatus);
        public abstract void ZalneLix_CB_LicenseDomainsUpdate(int DomainLicId, string Domain, string LastCheck, string DomainStatus);
        public abstract void ZalneLix_CB_LicenseDomainsDelete(int DomainLicId);
        public abstract System.Data.IDataReader ZalneLix_CB_LicenseDomainsGet(int DomainLicId);
        public abstract int ZalneLix_CB_LicenseDomainsCountAll();
        public abstract System.Data.IDataReader ZalneLix_CB_LicenseDomainsGetAll();
        public abstract void ZalneLix_CB_LicenseDomainsDeleteAll();
        public abstract IDataReader ZalneLix_CB_GetDomainAliasByTabs();

        #endregion

        #endregion

        #region "Update script methods"
        //New method for .10
        public abstract int ZalneLix_CB_ArticlesVersionsAdd(int ArticleID, int Version, string Title, string Description, string Body, string BodyAuth, int CreatedByUser, DateTime LastUpdated, int UpdatedByUser, string CultureCode);

        /// <summary>
        /// Besides its own VersionId, a version row carries an ArticleID, a Version number and a
        /// CultureCode. ZalneLix_CB_ArticlesVersionsGetAll_ByArticleID filters by article and code
        /// together.
        /// </summary>
        public abstract void ZalneLix_CB_ArticlesVersionsUpdate(int VersionId, int ArticleID, int Version, string Title, string Description, string Body, string BodyAuth, int CreatedByUser, DateTime LastUpdated, int UpdatedByUser, string CultureCode);

        public abstract void ZalneLix_CB_ArticlesVersionsDelete(int VersionId);

        public abstract IDataReader ZalneLix_CB_ArticlesVersionsGet(int VersionId);

        public abstract int ZalneLix_CB_ArticlesVersionsCountAll();

        public abstract IDataReader ZalneLix_CB_ArticlesVersionsGetAll();

        public abstract void ZalneLix_CB_ArticlesVersionsDeleteAll();

        public abstract IDataReader ZalneLix_CB_ArticlesVersionsGetAll_ByArticleID(int ArticleID, string CultureCode);

        /// <summary>
        /// Takes the id of the version to restore together with its ArticleID, the same kind of
        /// VersionId that ZalneLix_CB_ArticlesVersionsGet takes.
        /// </summary>
        public abstract void ZalneLix_CB_ArticlesVersions_Rollback(int VersionToRollbackId, int ArticleID);

        #endregion


        #region "Video methods"

        /// <summary>
        /// Videos are grouped by ListingId, which ZalneLix_CB_VideosByZalneLix_CB_Listings uses to
        /// list them. VideoLength is an int whose unit this contract does not fix.
        /// </summary>
        public abstract int ZalneLix_CB_VideosAdd(int ListingId, int UserId, DateTime DateUploaded, int VideoLength, string SourceType, string ThumbFilename, string VideoUrl);

        public abstract void ZalneLix_CB_VideosUpdate(int VideoId, int ListingId, int UserId, DateTime DateUploaded, int VideoLength, string SourceType, string ThumbFilename, string VideoUrl);

        public abstract void ZalneLix_CB_VideosDelete(int VideoId);

        public abstract System.Data.IDataReader ZalneLix_CB_VideosGet(int VideoId);

        public abstract int ZalneLix_CB_VideosCountAll();

        public abstract System.Data.IDataReader ZalneLix_CB_VideosGetAll();

        public abstract void ZalneLix_CB_VideosDeleteAll();

        public abstract System.Data.IDataReader ZalneLix_CB_VideosByZalneLix_CB_Listings(int ListingId);

        #endregion

        #region "========== Attach new methods File id1 =========="
        // start file
        public abstract int ZalneLix_CB_FilesAdd( int ArticleId, int UserId, string Filename, DateTime DateAdded, DateTime DateUpdated, int ViewCount, string Title, string Description, int ContentLength, bool IsApproved, int CreatedBy );
        
	
        /// <summary>
        /// Besides UserId, a file record takes CreatedBy, both dates, a ViewCount and a
        /// ContentLength, all supplied by the caller. ZalneLix_CB_FilesGetAll_ByArticle lists the
        /// files for one ArticleId.
        /// </summary>
        public abstract void ZalneLix_CB_FilesUpdate( int FileId, int ArticleId, int UserId, string Filename, DateTime DateAdded, DateTime DateUpdated, int ViewCount, string Title, string Description, int ContentLength, bool IsApproved, int CreatedBy );
        
	
        public abstract void ZalneLix_CB_FilesDelete( int FileId );
        
	
        public abstract IDataReader ZalneLix_CB_FilesGet( int FileId );
        
	
        public abstract int ZalneLix_CB_FilesCountAll();
        
	
        public abstract IDataReader ZalneLix_CB_FilesGetAll();
        
	
        public abstract void ZalneLix_CB_FilesDeleteAll();
        
        public abstract IDataReader ZalneLix_CB_FilesGetAll_ByArticle( int ArticleId );

        // end file
        #endregion
    }

}
#endregion
