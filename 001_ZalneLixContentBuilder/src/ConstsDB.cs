namespace ZalneLix.ContentBuilder
{
    /// <summary>
    /// Holds the stored-procedure, column and parameter names the data layer passes to the
    /// database, so a rename here has to match the schema exactly.
    /// </summary>
    public abstract class ConstsDB
    {
        #region ArticleColumnNames

        /// <summary>
        /// Same value as the other "Title" columns; the constants are kept apart by entity so each
        /// can change on its own.
        /// </summary>
        public const string COLUMN_ARTICLE_TITLE = "Title";

        /// <summary>
        /// Column name for the user that created the content
        /// </summary>
        public const string COLUMN_CREATED_BY_USER = "CreatedByUser";

        /// <summary>
        /// Column name for the user that updated the content
        /// </summary>
        public const string COLUMN_UPDATED_BY_USER = "UpdatedByUser";

        /// <summary>
        /// Column name for the date the content was created
        /// </summary>
        public const string COLUMN_CREATED_DATE = "CreatedDate";

        #endregion ArticleColumnNames

        #region ModuleSettings Stored Procedures Names

        /// <summary>
        /// Stored procedure that deletes a module settings based on its key
        /// </summary>
        public const string SP_MODULE_SETTINGS_DELETE = "ZalneLix_CB_ModuleSettingsDelete";

        #endregion ModuleSettings Stored Procedures Names

        #region Role Stored Procedures Names

        /// <summary>
        /// Stored procedure that returns a role based on its name
        /// </summary>
        public const string SP_GET_ROLE_BY_NAME = "ZalneLix_CB_GetRoleByName";

        /// <summary>
        /// Column name for the module id
        /// </summary>
        public const string COLUMN_MODULE_ID = "ModuleID";

        #endregion Role Stored Procedures Names

        #region ModuleSettings ColumnNames

        /// <summary>
        /// Column that holds the key of a module setting, matched by the settings delete procedure.
        /// </summary>
        public const string COLUMN_SETTING_NAME = "SettingName";
        #endregion ModuleSettings ColumnNames

        #region Content Stored Procedures Names

        /// <summary>
        /// Stored procedure name for retrieving all Contents
        /// </summary>

        public const string SP_CONTENTS_SELECT_ALL = "ZalneLix_CB_Articles_GetAll";

        /// <summary>
        /// Stored procedure name for retrieving all Contents in xml
        /// </summary>
        public const string SP_CONTENTS_SELECT_ALL_XML = "ZalneLix_CB_Articles_GetAll_XML";

        /// <summary>
        /// Stored procedure name for retrieving one Content
        /// </summary>
        public const string SP_CONTENTS_SELECT_ONE = "ZalneLix_CB_Articles_GetOne";

        /// <summary>
        /// Stored procedure name for retrieving one Content article title
        /// </summary>
        public const string SP_CONTENTS_SELECT_ONE_ARTICLE_TITLE = "ZalneLix_CB_Articles_GetArticleTitle";

        /// <summary>
        /// Stored procedure name for retrieving one Content in xml
        /// </summary>
        public const string SP_CONTENTS_SELECT_ONE_XML = "ZalneLix_CB_Articles_GetOne_XML";

        /// <summary>
        /// Stored procedure name for retrieving only the body of a Content
        /// </summary>
        public const string SP_CONTENTS_SELECT_BODY = "ZalneLix_CB_Articles_GetBody";

        /// <summary>
        /// Stored procedure name for inserting a Content
        /// </summary>
        public const string SP_CONTENTS_INSERT = "ZalneLix_CB_Articles_Insert";

        /// <summary>
        /// Stored procedure name for updating a Content
        /// </summary>
        public const string SP_CONTENTS_UPDATE = "ZalneLix_CB_Articles_Update";

        /// <summary>
        /// Stored procedure name for deleting a Content
        /// </summary>
        public const string SP_CONTENTS_DELETE = "ZalneLix_CB_Articles_Delete";

        /// <summary>
        /// Stored procedure name for retrieving all Articles to BE list by link
        /// </summary>
        public const string SP_CONTENTS_LIST_BY_CATEGORY = "ZalneLix_CB_Articles_List_By_Category";

        /// <summary>
        /// Stored procedure name for retrieving a rating for an Article
        /// </summary>
        public const string SP_RATING_GET = "ZalneLix_CB_Rating_Get";

        /// <summary>
        /// Stored procedure name for setting a rating for an Article
        /// </summary>
        public const string SP_RATING_SET = "ZalneLix_CB_Rating_Set";

        #endregion Content Stored Procedures Names

        #region Content ColumnNames

        /// <summary>
        /// Column name for the Unique Id generated to identify a Content
        /// </summary>
        public const string COLUMN_CONTENTS_ID = "ArticleID";

        /// <summary>
        /// Column name for the title of a content item
        /// </summary>
        public const string COLUMN_CONTENTS_TITLE = "Title";

        /// <summary>
        /// Column name for the body of a content item
        /// </summary>
        public const string COLUMN_CONTENTS_BODY = "Body";

        /// <summary>
        /// Column name for the body of a content item
        /// </summary>
        public const string COLUMN_CONTENTS_BODY_AUTH = "BodyAuth";

        /// <summary>
        /// Column name for the body of a content item
        /// </summary>
        public const string COLUMN_CONTENTS_BODY_HTML = "BodyHtml";

        /// <summary>
        /// Column name for the description of a content item
        /// </summary>
        public const string COLUMN_CONTENTS_DESCRIPTION = "Description";

        /// <summary>
        /// Column name for the number of time a content item was visited
        /// </summary>
        public const string COLUMN_CONTENTS_VISITED = "Visited";

        /// <summary>
        /// Column name for the rate assigned to an article
        /// </summary>
        public const string COLUMN_CONTENTS_RATE = "Rate";

        /// <summary>
        /// Column name for the title of the magazine a content belongs to
        /// </summary>
        public const string COLUMN_CONTENTS_MAGAZINE_TITLE = "MagazineTitle";

        /// <summary>
        /// Column name for the url of the image of a content item
        /// </summary>
        public const string COLUMN_CONTENTS_IMAGE = "Image";

        /// <summary>
        /// Column name for the requirement of authentication to read a content item
        /// </summary>
        public const string COLUMN_CONTENTS_REQUIRED_AUTH = "RequiredAuth";

        /// <summary>
        /// Column name for the GUID ID generated to identify a Content item
        /// </summary>
        public const string COLUMN_CONTENTS_ARTICLE_GUID = "ArticleGUID";

        /// <summary>
        /// Column name for the column EditorNote that contains the note sent by the editor
        /// </summary>
        public const string COLUMN_CONTENTS_EDITORNOTE = "EditorNote";

        /// <summary>
        /// Column name for the field IsFeatured
        /// </summary>
        public const string COLUMN_CONTENTS_ISFEATURED = "IsFeatured";

        /// <summary>
        /// Column name for the field IsFeaturedExpiryDate
        /// </summary>
        public const string COLUMN_CONTENTS_ISFEATURED_EXPIRYDATE = "IsFeaturedExpiryDate";

        /// <summary>
        /// Column name for the field IsNew
        /// </summary>
        public const string COLUMN_CONTENTS_ISNEW = "IsNew";

        /// <summary>
        /// Column name for the field IsNewExpiryDate
        /// </summary>
        public const string COLUMN_CONTENTS_ISNEW_EXPIRYDATE = "IsNewExpiryDate";

        /// <summary>
        /// Column name for the field Published
        /// </summary>
        public const string COLUMN_CONTENTS_PUBLISHED = "Published";

        /// <summary>
        /// Column name for the field StartPublishing
        /// </summary>
        public const string COLUMN_CONTENTS_STARTPUBLISHING = "StartPublishing";

        /// <summary>
        /// Column name for the field ArchiveOnDate
        /// </summary>
        public const string COLUMN_CONTENTS_ARCHIVEONDATE = "ArchiveOnDate";

        /// <summary>
        /// Column name for the field SEOTitle
        /// </summary>
        public const string COLUMN_CONTENTS_SEOTITLE = "SEOTitle";

        /// <summary>
        /// Column name for the field SEODescription
        /// </summary>
        public const string COLUMN_CONTENTS_SEODESCRIPTION = "SEODescription";

        /// <summary>
        /// Column name for the field SEOKeywords
        /// </summary>
        public const string COLUMN_CONTENTS_SEOKEYWORDS = "SEOKeywords";

        /// <summary>
        /// Column name for the field IsVideo
        /// </summary>
        public const string COLUMN_CONTENTS_ISVIDEO = "IsVideo";

        /// <summary>
        /// Column name for the field ExternalUrl
        /// </summary>
        public const string COLUMN_CONTENTS_EXTERNALURL = "ExternalUrl";

        /// <summary>
        /// Column name for the field ExternalUrlText
        /// </summary>
        public const string COLUMN_CONTENTS_EXTERNALURLTEXT = "ExternalUrlText";

        /// <summary>
        /// Column name for the field ExternalUrlNewWindow
        /// </summary>
        public const string COLUMN_CONTENTS_EXTERNALURLNEWWINDOW = "ExternalUrlNewWindow";

        /// <summary>
        /// Field to identify if the item is a store item
        /// </summary>
        public const string COLUMN_CONTENTS_IsStoreItem = "IsStoreItem";

        /// <summary>
        /// Field to identify the type of a Content item
        /// </summary>
        public const string COLUMN_CONTENTS_ContentType = "ContentType";

        /// <summary>
        /// Column name for the CommentsEnabled
        /// </summary>
        public const string COLUMN_CONTENTS_CommentsEnabled = "CommentsEnabled";

        /// <summary>
        /// Column name for the IsCommentsExpanded
        /// </summary>
        public const string COLUMN_CONTENTS_IsCommentsExpanded = "IsCommentsExpanded";

        /// <summary>
        /// Column name for the IsRelatedContentExpanded
        /// </summary>
        public const string COLUMN_CONTENTS_IsRelatedContentExpanded = "IsRelatedContentExpanded";

        /// <summary>
        /// Column name for the LM_ApplicationGuid used in ML sync
        /// </summary>
        public const string COLUMN_CONTENTS_LM_ApplicationGuid = "LM_ApplicationGuid";

        /// <summary>
        /// Column name for the VersionsEnabled
        /// </summary>
        public const string COLUMN_CONTENTS_VersionsEnabled = "VersionsEnabled";

        /// <summary>
        /// Column name for the IsImageGallery
        /// </summary>
        public const string COLUMN_CONTENTS_IsImageGallery = "IsImageGallery";

        #endregion Content ColumnNames

        #region Top5ByCategory

        /// <summary>
        /// Column name for the maximum number of items
        /// </summary>
        public const string MAX_NUMBER = "MaxNumber";

        #endregion Top5ByCategory

        #region ListOfContents

        /// <summary>
        /// Column name for the approved flag of a Content item
        /// </summary>
        public const string COLUMN_CONTENTS_APPROVED = "Approved";

        /// <summary>
        /// Parameter name for the list of classification ids
        /// </summary>
        public const string CATEGORY_LIST = "ClassificationIDs";

        /// <summary>
        /// Paging columns returned with a list of contents; the page count and the row count come
        /// back from the procedure rather than being worked out here.
        /// </summary>
        public const string COLUMN_CONTENTS_LIST_CURRENT_PAGE = "CurrentPage";
        public const string COLUMN_CONTENTS_LIST_TOTAL_PAGES = "TotalPages";
        public const string COLUMN_CONTENTS_LIST_TOTAL_ROWS = "TotalRows";

        #endregion ListOfContents

        #region Comment Stored Procedures Names

        /// <summary>
        /// Comment procedures: hiding a comment, inserting a new one and reading the comments back.
        /// </summary>
        public const string SP_COMMENTS_HIDE = "ZalneLix_CB_Comments_Hide";
        public const string SP_COMMENTS_INSERT = "ZalneLix_CB_Comments_Insert";
        public const string SP_COMMENTS_SELECT = "ZalneLix_CB_Comments_Get";

        #endregion Comment Stored Procedures Names

        #region Comment ColumnNames

        /// <summary>
        /// Column name for the Unique Id generated to identify a comment
        /// </summary>
        public const string COLUMN_COMMENT_ID = "CommentID";

        /// <summary>
        /// Column name for the Author of a comment
        /// </summary>
        public const string COLUMN_COMMENT_AUTHOR = "Author";

        /// <summary>
        /// Display name of the comment author, read alongside the author column.
        /// </summary>
        public const string COLUMN_COMMENT_AUTHOR_NAME = "AuthorName";

        /// <summary>
        /// Column name for the Title of a comment
        /// </summary>
        public const string COLUMN_COMMENT_TITLE = "Title";

        /// <summary>
        /// Column name for the Body of a comment
        /// </summary>
        public const string COLUMN_COMMENT_BODY = "Body";

        /// <summary>
        /// Column that stores the address the comment was posted from.
        /// </summary>
        public const string COLUMN_COMMENT_IP = "IP";

        #endregion Comment ColumnNames

        #region Magazine Stored Procedures Names

        /// <summary>
        /// Stored procedure name for retrieving all Magazines
        /// </summary>
        public const string SP_MAGAZINES_SELECT_ALL = "ZalneLix_CB_Magazines_All";

        /// <summary>
        /// Stored procedure name for retrieving one magazine
        /// </summary>
        public const string SP_MAGAZINES_SELECT_ONE = "ZalneLix_CB_Magazines_SelectOne";

        /// <summary>
        /// Stored procedure name for inserting a new magazine
        /// </summary>
        public const string SP_MAGAZINES_INSERT = "ZalneLix_CB_Magazines_Insert";

        /// <summary>
        /// Stored procedure name for updating one magazine
        /// </summary>
        public const string SP_MAGAZINES_UPDATE = "ZalneLix_CB_Magazines_Update";

        /// <summary>
        /// Stored procedure name for deleting one magazine
        /// </summary>
        public const string SP_MAGAZINES_DELETE = "ZalneLix_CB_Magazines_Delete";

        #endregion Magazine Stored Procedures Names

        #region Magazine ColumnNames

        /// <summary>
        /// Column name for the Unique Id generated to identify a Magazine
        /// </summary>
        public const string COLUMN_MAGAZINES_ID = "MagazineID";

        /// <summary>
        /// Column name for the title of a magazine
        /// </summary>
        public const string COLUMN_MAGAZINES_TITLE = "Title";

        /// <summary>
        /// Column name for the number of a magazine
        /// </summary>
        public const string COLUMN_MAGAZINES_NUMBER = "Number";

        /// <summary>
        /// Column name for the year of a magazine
        /// </summary>
        public const string COLUMN_MAGAZINES_YEAR = "Year";

        /// <summary>
        /// Column name for the MagazineDescription to display to end users
        /// </summary>
        public const string COLUMN_MAGAZINES_TO_DISPLAY = "MagazineDescription";

        #endregion Magazine ColumnNames

        #region Search Stored Procedures Names

        /// <summary>
        /// Stored procedure name to add a new search word
        /// </summary>
        public const string SP_SEARCH_ADD = "ZalneLix_CB_SearchAdd";

        /// <summary>
        /// Stored procedure name for retrieving Articles belonging to a search
        /// </summary>
        public const string SP_CONTENTS_SELECT_ALL_SEARCH = "ZalneLix_CB_Articles_GetAll_Search";

        #endregion Search Stored Procedures Names

        #region Search ColumnNames

        /// <summary>
        ///Column name for the Search Key
        /// </summary>
        public const string COLUMN_SEARCH_ID = "SearchId";

        /// <summary>
        ///Column name for the Search Value
        /// </summary>
        public const string COLUMN_SEARCH_VALUE = "SearchValue";

        #endregion Search ColumnNames

        #region Author Stored Procedures Names

        /// <summary>
        /// Stored procedure name for retrieving the authors of a site
        /// </summary>
        public const string SP_AUTHORS_SELECT_ALL = "ZalneLix_CB_Authors_All";

        /// <summary>
        /// Stored procedure name for retrieving one author with id passed
        /// </summary>
        public const string SP_AUTHORS_SELECT_ONE = "ZalneLix_CB_Authors_SelectOne";

        /// <summary>
        /// Stored procedure name for inserting an Author
        /// </summary>
        public const string SP_AUTHORS_INSERT = "ZalneLix_CB_Authors_Insert";

        /// <summary>
        /// Stored procedure name for updating an Author
        /// </summary>
        public const string SP_AUTHORS_UPDATE = "ZalneLix_CB_Authors_Update";

        /// <summary>
        /// Stored procedure name for deleting an Author
        /// </summary>
        public const string SP_AUTHORS_DELETE = "ZalneLix_CB_Authors_Delete";

        /// <summary>
        /// Stored procedure name for retrieving authors based on the search criteria
        /// </summary>
        public const string SP_AUTHORS_SEARCH = "ZalneLix_CB_Authors_Search";

        #endregion Author Stored Procedures Names

        #region Author ColumnNames

        /// <summary>
        /// Column name for the Unique Id generated to identify an Author
        /// </summary>
        public const string COLUMN_AUTHORS_ID = "AuthorID";

        /// <summary>
        /// Column name for the First Name of an Author
        /// </summary>
        public const string COLUMN_AUTHORS_FIRST_NAME = "FirstName";

        /// <summary>
        /// Column name for the Last Name of an Author
        /// </summary>
        public const string COLUMN_AUTHORS_LAST_NAME = "LastName";

        /// <summary>
        /// Column name for the Email of an Author
        /// </summary>
        public const string COLUMN_AUTHORS_EMAIL = "Email";

        /// <summary>
        /// Column name for the AuthorDescription to display to end users
        /// </summary>
        public const string COLUMN_AUTHORS_TO_DISPLAY = "AuthorDescription";

        /// <summary>
        /// Column name for the search name parameter
        /// </summary>
        public const string PARAMETERS_AUTHORS_SEARCH_SEARCH1NAME = "search1name";

        /// <summary>
        /// Column name for the search name parameter
        /// </summary>
        public const string PARAMETERS_AUTHORS_SEARCH_SEARCH2NAME = "search2name";

        /// <summary>
        /// Column name for the search name parameter
        /// </summary>
        public const string PARAMETERS_AUTHORS_SEARCH_SEARCH3NAME = "search3name";

        /// <summary>
        /// Column name for the search value parameter
        /// </summary>
        public const string PARAMETERS_AUTHORS_SEARCH_SEARCH1VAL = "search1val";

        /// <summary>
        /// Column name for the search value parameter
        /// </summary>
        public const string PARAMETERS_AUTHORS_SEARCH_SEARCH2VAL = "search2val";

        /// <summary>
        /// Column name for the search value parameter
        /// </summary>
        public const string PARAMETERS_AUTHORS_SEARCH_SEARCH3VAL = "search3val";

        /// <summary>
        /// Column name for the search operator parameter
        /// </summary>
        public const string PARAMETERS_AUTHORS_SEARCH_SEARCH1OPERATOR = "search1operator";

        /// <summary>
        /// Column name for the search operator parameter
        /// </summary>
        public const string PARAMETERS_AUTHORS_SEARCH_SEARCH2OPERATOR = "search2operator";

        /// <summary>
        /// Column name for the search operator parameter
        /// </summary>
        public const string PARAMETERS_AUTHORS_SEARCH_SEARCH3OPERATOR = "search3operator";

        /// <summary>
        /// Column name for the main operator parameter
        /// </summary>
        public const string PARAMETERS_AUTHORS_SEARCH_MAINOPERATOR = "mainoperator";

        #endregion Author ColumnNames

        #region Classification Stored Procedures Names

        /// <summary>
        /// Stored procedure name for retrieving all classifications to BO
        /// </summary>
        public const string SP_CLASSIFICATIONS_SELECT_ALL = "ZalneLix_CB_Classifications_All";

        /// <summary>
        /// Stored procedure name for retrieving all classifications that have a specific parent
        /// </summary>
        public const string SP_CLASSIFICATIONS_SELECT_BY_PARENT = "ZalneLix_CB_Classifications_ByParent";

        /// <summary>
        /// Stored procedure name for retrieving all classifications that have a specific parent id
        /// </summary>
        public const string SP_CLASSIFICATIONS_SELECT_BY_PARENTID = "ZalneLix_CB_Classifications_ByParentID";

        /// <summary>
        /// Stored procedure name for retrieving sub categories that should be displayed depending on the selection of an article
        /// </summary>
        public const string SP_CLASSIFICATIONS_SELECT_FOR_ARTICLES = "ZalneLix_CB_Classifications_ForArticles";

        /// <summary>
        /// Stored procedure name for retrieving the classification's name for a specified ID
        /// </summary>
        public const string SP_CLASSIFICATIONS_SELECT_NAME_FOR_ID = "ZalneLix_CB_Classifications_GetNameForID";

        /// <summary>
        /// Stored procedure name for retrieving one classification
        /// </summary>
        public const string SP_CLASSIFICATIONS_SELECT_ONE = "ZalneLix_CB_Classifications_SelectOne";

        /// <summary>
        /// Stored procedure name for retrieving the main categories (the root ones)
        /// </summary>
        public const string SP_CLASSIFICATIONS_SELECT_ROOTS = "ZalneLix_CB_Classifications_GetRoots";

        /// <summary>
        /// Stored procedure name for inserting one classification
        /// </summary>
        public const string SP_CLASSIFICATIONS_INSERT = "ZalneLix_CB_Classifications_Insert";

        /// <summary>
        /// Stored procedure name for updating one classification
        /// </summary>
        public const string SP_CLASSIFICATIONS_UPDATE = "ZalneLix_CB_Classifications_Update";

        /// <summary>
        /// Stored procedure name for deleting one classification
        /// </summary>
        public const string SP_CLASSIFICATIONS_DELETE = "ZalneLix_CB_Classifications_Delete";

        #endregion Classification Stored Procedures Names

        #region Classification ColumnNames

        /// <summary>
        /// Column name for the Unique Id generated to identify an Article
        /// </summary>
        public const string COLUMN_ARTICLE_ID = "ArticleID";

        /// <summary>
        /// Same column name as the classification parent column below, since both read the shared
        /// ParentID column.
        /// </summary>
        public const string COLUMN_ARTICLE_PARENT_ID = "ParentID";

        /// <summary>
        /// Column name for the Unique Id generated to identify a Classification
        /// </summary>
        public const string COLUMN_CLASSIFICATIONS_ID = "ClassificationID";

        /// <summary>
        /// Parent classification of a classification.
        /// </summary>
        public const string COLUMN_CLASSIFICATIONS_PARENT_ID = "ParentID";

        /// <summary>
        /// Column name for the Classification
        /// </summary>
        public const string COLUMN_CLASSIFICATIONS_CLASSIFICATION = "Classification";

        /// <summary>
        /// Column name for the Name of a Classification
        /// </summary>
        public const string COLUMN_CLASSIFICATIONS_NAME = "Name";

        /// <summary>
        /// Column name for the Details of a Classification
        /// </summary>
        public const string COLUMN_CLASSIFICATIONS_DETAILS = "Details";

        /// <summary>
        /// Column name for the Image Link of a Classification
        /// </summary>
        public const string COLUMN_CLASSIFICATIONS_IMAGE_LINK = "ImageLink";

        #endregion Classification ColumnNames

        #region Author Fields Related From Users Table

        /// <summary>
        /// Column name for the Unique Id generated to identify an Author
        /// </summary>
        public const string COLUMN_AUTHOR_ID = "AuthorID";

        /// <summary>
        /// Column name for the Email of an Author
        /// </summary>
        public const string COLUMN_EMAIL = "Email";

        /// <summary>
        /// Column name for the First Name of an Author
        /// </summary>
        public const string COLUMN_FIRST_NAME = "FirstName";

        /// <summary>
        /// Column name for the Last Name of an Author
        /// </summary>
        public const string COLUMN_LAST_NAME = "LastName";

        #endregion Author Fields Related From Users Table

        #region ArticlesClassifications Stored Procedures Names

        /// <summary>
        /// Stored procedure name for retrieving all categories of a an article
        /// </summary>
        public const string SP_ARTICLES_CLASSIFICATIONS_SELECT_BY_ARTICLE = "ZalneLix_CB_ArticlesClassifications_ByArticle";

        /// <summary>
        /// Stored procedure name for retrieving classifications that are not assigned to an article
        /// </summary>
        public const string SP_ARTICLES_CLASSIFICATIONS_SELECT_WITHOUT_ARTICLE = "ZalneLix_CB_ArticlesClassifications_WithoutArticle";

        /// <summary>
        /// Stored procedure name for assigning a classification to an article
        /// </summary>
        public const string SP_ARTICLES_CLASSIFICATIONS_ADD = "ZalneLix_CB_ArticlesClassifications_Add";

        /// <summary>
        /// Stored procedure name for removing a classification from an article
        /// </summary>
        public const string SP_ARTICLES_CLASSIFICATIONS_REMOVE = "ZalneLix_CB_ArticlesClassifications_Remove";

        #endregion ArticlesClassifications Stored Procedures Names

        #region External Source Column Names

        /// <summary>
        /// Column name for the external source field ID
        /// </summary>
        public const string COLUMN_EXTERNAL_SOURCE_ID = "ExternalSourceID";

        /// <summary>
        /// Column name for the external source name
        /// </summary>
        public const string COLUMN_EXTERNAL_SOURCE_NAME = "SourceName";

        /// <summary>
        /// Text columns of an external source next to its name.
        /// </summary>
        public const string COLUMN_EXTERNAL_SOURCE_DESCRIPTION = "SourceDescription";
        public const string COLUMN_EXTERNAL_SOURCE_DEFINITION = "SourceDefinition";

        #endregion External Source Column Names

        #region Connections Stored Procedures Names

        /// <summary>
        /// Column name for the connection name
        /// </summary>
        public const string COLUMN_CONNECTIONS_CONNECTION_NAME = "ConnectionName";

        /// <summary>
        /// Column name for the connection string
        /// </summary>
        public const string COLUMN_CONNECTIONS_CONNECTION_STRING = "ConnectionString";

        /// <summary>
        /// Column name for the connection id
        /// </summary>
        public const string COLUMN_CONNECTIONS_CONNECTION_ID = "ConnectionID";

        #endregion Connections Stored Procedures Names

        /// <summary>
        /// Setting keys and a URL parameter name rather than column names, though they sit in this
        /// class.
        /// </summary>
        public const string _c_sett_VersionsEnabled = "VersionsEnabled";
        public const string _c_sett_MultilanguageEnabled = "MultilanguageEnabled";

        /// <summary>
        /// Query-string key that carries a version id in page URLs.
        /// </summary>
        public const string _c_UrlParam_VersionId = "VersionId";
    }
}
