/*
 * Collects the module's shared text and numbers in one class that cannot be instantiated. It holds
 * display captions and prompts, keys for module and page settings, relative paths to XSLT files
 * and template folders, lookup key names, and default values for the video and gallery settings.
 * Members declared const are fixed and are copied into calling code when that code is built.
 * Members declared as static fields are read at run time, and any code can reassign them. The
 * video and gallery keys are also the keys of a default-value dictionary, so the two must stay in
 * step.
 */
using System;

namespace ZalneLix.ContentBuilder
{
    /// <summary>
    /// Abstract only stops the class from being instantiated. Every member is const or static, so
    /// callers reach them through the type name, for example Consts.SPACE.
    /// </summary>
    public abstract class Consts
    {
        /// <summary>
        /// The captions and titles are literal English text, not resource keys.
        /// </summary>
        public const String COMMENTS_MODERATOR_ROLE_NAME = "Comments Moderator";
        public const String CONTENTS_TOP_LIST_TITLE = "Top of ";
        public const String CONTENTS_FULL_LIST_TITLE = "Full List Contents";
        public const String CONTENTS_EDIT_TITLE = "Edit Content";
        public const string CONTENTS_CLASSIFICATIONS_TITLE = "Content Classifications";
        public const string CLASSIFICATIONS_TITLE = "Categories";
        public const string MAGAZINES_TITLE = "Magazines";
        public const string AUTHORS_TITLE = "Authors";

        public const string CONTENTS_TOP_OPTIONS_TITLE = "Options of Top List";
        public const string CONTENTS_FULL_OPTIONS_TITLE = "Options of Full List";

        /// <summary>
        /// A one-character delimiter string. A value joined with it must not contain a semicolon
        /// itself, or splitting it back yields extra parts.
        /// </summary>
        public const string SETTING_SEPARATOR = ";";

         
        public const string CATEGORY_TO_CHOOSE = "CategoryChoose";
        /// <summary>
        /// _c_Delete_Confirmation further down holds identical text, so a change to the wording
        /// must be made in both places.
        /// </summary>
        public const string ASK_TO_SURE_DELETE = "Are You Sure You Want To Delete This Item ?";
        public const string ASK_TO_SURE_PERFORM = "Are You Sure You Want To Perform This Operation ?";
        public const string SPACE = " ";

        public const string EDIT = "Edit";
        public const string NEW = "New";

        /// <summary>
        /// The angle brackets are part of the value, so it needs HTML encoding wherever it is
        /// written into markup as text.
        /// </summary>
        public const string DISPLAY_NONE = "<None>";

        /// <summary>
        /// These are relative paths with backslash separators. The verbatim @ prefix keeps each
        /// backslash literal instead of starting an escape sequence.
        /// </summary>
        public const string ARTICLES_LIST_XSLT_FILE = @"XmlXsl\CB_ArticlesList.xsl";
        public const string ARTICLES_VIEW_XSLT_FILE = @"XmlXsl\CB_ArticleView.xsl";

        public const string StoreItem_VIEW_XSLT_FILE = @"XmlXsl\CB_StoreItemView.xsl";
        public const string StoreItem_Title_XSLT_FILE = @"XmlXsl\CB_StoreItemTitle.xsl";

        public const string ARTICLES_SINGLE_VIEW_XSLT_FILE = @"XmlXsl\CB_ArticleSingleView.xsl";

        /// <summary>
        /// Ends with a backslash, so a file name can be appended to it directly.
        /// </summary>
        public const string ARTICLES_IMAGES_PATH = @"ZalneLix.ContentBuilder\";

        //Top List Settings
        public const string SETTING_TOP_LIST_SEARCH_MAX_RECORDS = "TOP_LIST_SEARCH_MAX_RECORDS";
        /// <summary>
        /// Each value is the key itself. Renaming a constant is harmless, but editing its string
        /// changes the key that every caller reads and writes.
        /// </summary>
        public const string SETTING_TOP_LIST_SEARCH_SHOW_PAGER = "TOP_LIST_SEARCH_SHOW_PAGER";
        public const string SETTING_TOP_LIST_SEARCH_TYPE = "TOP_LIST_SEARCH_TYPE";
        public const string SETTING_TOP_LIST_DESCRIPTION = "TOP_LIST_DESCRIPTION";
        public const string SETTING_TOP_LIST_CATEGORIES_ON_OFF = "TOP_LIST_CATEGORIES_ON_OFF";

        public const string SETTING_TOP_LIST_FORMAT_DATE = "TOP_LIST_FORMAT_DATE";

        public const string SETTING_TOP_LIST_ARTICLES_NUMBER_ON_OFF = "TOP_LIST_ARTICLES_NUMBER_ON_OFF";

        public const string SETTING_TOP_LIST_CONTENT_SHARING_ON_OFF = "TOP_LIST_CONTENT_SHARING_ON_OFF";
        public const string SETTING_TOP_LIST_CATEGORY_PATH_ON_OFF = "TOP_LIST_CATEGORY_PATH_ON_OFF";

        public const string SETTING_TOP_LIST_IMAGE_LOCATION = "TOP_LIST_IMAGE_LOCATION";

        public const string SETTING_TOP_LIST_SHOW_AUTHOR_WITH_ARTICLE = "TOP_LIST_SHOW_AUTHOR_WITH_ARTICLE";
        public const string SETTING_TOP_LIST_SHOW_CREATED_DATE = "TOP_LIST_SHOW_CREATED_DATE";
        public const string SETTING_TOP_LIST_SHOW_EDITORNOTE = "TOP_LIST_SHOW_EDITORNOTE";
        public const string SETTING_TOP_LIST_SHOW_SHORT_BIO = "TOP_LIST_SHOW_SHORT_BIO";

        public const string SETTING_TOP_LIST_APPROVEIMAGE = "TOP_LIST_APPROVEIMAGE";
        public const string SETTING_TOP_LIST_FEATUREIMAGE = "TOP_LIST_FEATUREIMAGE";
        public const string SETTING_TOP_LIST_NEWIMAGE = "TOP_LIST_NEWIMAGE";
        public const string SETTING_TOP_LIST_PUBLISHIMAGE = "TOP_LIST_PUBLISHIMAGE";
        public const string SETTING_TOP_LIST_REQUIREDAUTHIMAGE = "TOP_LIST_REQUIREDAUTHIMAGE";
        public const string SETTING_TOP_LIST_READMOREIMAGE = "TOP_LIST_READMOREIMAGE";

        /// <summary>
        /// Unlike the top-list keys above, these two values keep the SETTING_ prefix inside the
        /// string. The key text is therefore not always the constant name minus SETTING_.
        /// </summary>
        public const string SETTING_TOP_LIST_CONTENT_SHOW_AS_ONE_PAGE = "SETTING_TOP_LIST_CONTENT_SHOW_AS_ONE_PAGE"; 
        public const string SETTING_TOP_LIST_CONTENT_SHOW_TITLE_IN_CONTROL = "SETTING_TOP_LIST_CONTENT_SHOW_TITLE_IN_CONTROL"; 
        //Full List
        public const string SETTING_FULL_LIST_SEARCH_MAX_RECORDS = "FULL_LIST_SEARCH_MAX_RECORDS";
        public const string SETTING_FULL_LIST_SHOW_FILTERS = "FULL_LIST_SHOW_FILTERS";
        public const string SETTING_FULL_LIST_SHOW_ORDER_BY = "FULL_LIST_SHOW_ORDER_BY";
        public const string SETTING_FULL_LIST_USER_FILTERS = "FULL_LIST_USER_FILTERS";
        public const string SETTING_FULL_LIST_PRECONF_FILTERS = "FULL_LIST_PRECONF_FILTERS";

        /// <summary>
        /// This key also keeps the SETTING_ prefix, unlike FULL_LIST_SEARCH_MAX_RECORDS a few lines
        /// above.
        /// </summary>
        public const string SETTING_FULL_LIST_SORT_BY = "SETTING_FULL_LIST_SORT_BY";

        //Search
        public const string SETTING_SEARCH_USER_FILTERS = "SEARCH_USER_FILTERS";

        //Single View
        public const string SETTING_SINGLE_VIEW = "SETTING_SINGLE_VIEW";
        /// <summary>
        /// In the single-view group, every value matches its constant name exactly, prefix
        /// included.
        /// </summary>
        public const string SETTING_SINGLE_VIEW_SHOW_TITLE = "SETTING_SINGLE_VIEW_SHOW_TITLE";
        public const string SETTING_SINGLE_VIEW_SHOW_DATE = "SETTING_SINGLE_VIEW_SHOW_DATE";
        public const string SETTING_SINGLE_VIEW_SHOW_VIEWS = "SETTING_SINGLE_VIEW_SHOW_VIEWS";
        public const string SETTING_SINGLE_VIEW_SHOW_AUTHORS = "SETTING_SINGLE_VIEW_SHOW_AUTHORS";
        public const string SETTING_SINGLE_VIEW_SHOW_RATINGS = "SETTING_SINGLE_VIEW_SHOW_RATINGS";
        public const string SETTING_SINGLE_VIEW_SHOW_COMMENTS = "SETTING_SINGLE_VIEW_SHOW_COMMENTS";
        public const string SETTING_SINGLE_VIEW_CONTENT_SHOW_AS_ONE_PAGE = "SETTING_SINGLE_VIEW_CONTENT_SHOW_AS_ONE_PAGE";


        //Edit
        public const string SETTING_EDIT_CLASS_TO_CHOOSE = "SETTING_EDIT_CLASS_TO_CHOOSE";

        /// <summary>
        /// Same text as this namespace, and as ARTICLES_IMAGES_PATH without its trailing backslash.
        /// </summary>
        public const string MODULE_NAME = "ZalneLix.ContentBuilder";

        public const string ARTICLES_FULL_OPTIONS_DEF = "ArticlesFullOptions";
        public const string ARTICLES_MANAGE_TEMPLATES = "ManageTemplates";
        public const string ARTICLES_MANAGE_CSS = "ManageCss";
        public const string ARTICLES_SINGLE_OPTIONS_DEF = "ArticlesSingleViewOptions";
        public const string TICKER_OPTIONS_DEF = "TickerViewOptions";
        public const string CONTENT_EDIT_SELECTED_PORTALS = "CONTENT_EDIT_SELECTED_PORTALS";

        /// <summary>
        /// A bracketed marker string; the brackets are part of the value.
        /// </summary>
        public const string CB_MAIN_DATA_FIELD = "[DATA]";
        public const string CB_TEMPLATE = "CB_TEMPLATE";
        public const string CB_TEMPLATE_ID = "CB_TEMPLATE_ID";
        /// <summary>
        /// A file name with its .tpl extension, not a lookup key.
        /// </summary>
        public const string _c_CB_TEMPLATE_Default = "default.tpl";
        public const string CB_LV_CSS = "CB_LV_CSS";
        public const string CB_FV_CSS = "CB_FV_CSS";

        /// <summary>
        /// The page break is defined in two spellings, with and without the space, so code that
        /// finds breaks has both strings to check.
        /// </summary>
        public const string C_PAGE_BREAK = "[Page Break]";
        public const string C_PAGE_BREAK_2 = "[PageBreak]";
        public const string C_CB_TEMPLATESADDCONTENTEDIT = "CB_TemplatesAddContentEdit";
        public const string C_CB_TEMPLATESADDCONTENTTABEDIT = "CB_TemplatesAddContentTabEdit";
        /// <summary>
        /// The fixed guid string that ArticleTemplateXML's two-string constructor gives to the
        /// approve tab it adds.
        /// </summary>
        public const string C_APPROVE_TAB_CONTENT_GUID = "bf7ed46b-c3cc-48fe-919a-b8815689bd09";
        /// <summary>
        /// The session key values mostly repeat the constant names, but the three SESSION_COLUMNS
        /// ones drop the C_ prefix.
        /// </summary>
        public const string C_SESSION_TEMPLATE_OBJECT = "C_SESSION_TEMPLATE_OBJECT";
        public const string C_COLUMNNAME = "ColumnName";
        public const string C_SESSION_COLUMNS_TO_ADD = "SESSION_COLUMNS_TO_ADD";
        public const string C_SESSION_COLUMNS_TO_REMOVE = "SESSION_COLUMNS_TO_REMOVE";
        public const string C_SESSION_COLUMNS_ALL = "SESSION_COLUMNS_ALL";
        public const string _c_SelectedTab = "SelectedTab";
        public const string _c_SelectedTabChild = "SelectedTabChild";
        public const string _c_TemplatePortalId = "TemplatePortalId";
        public const string _c_Delete_Confirmation = "Are You Sure You Want To Delete This Item ?";
        public const string CB_RELATED_TEMPLATE = "CB_RELATED_TEMPLATE";
        public const string CB_RELATED_SHOW_TYPE = "CB_RELATED_SHOW_TYPE";

        /// <summary>
        /// From here on, many members are static fields instead of const. Their single values live
        /// in one place at run time, so any assignment changes them for every later reader in the
        /// application domain.
        /// </summary>
        public static string C_DefaultPhotosDirectory = "ZalneLix_CB_Pictures";
        public static string C_Settings_PhotosDirectory = "PhotosDirectory";
        /// <summary>
        /// Plain integers with no unit given in the code. Both pairs are static, so they can be
        /// changed at run time.
        /// </summary>
        public static int C_MAX_PHOTO_WIDTH = 100;
        public static int C_MAX_PHOTO_HEIGHT = 100;
        public static int C_MAX_PHOTO_WIDTH_AUTHOR_AVATAR = 400;
        public static int C_MAX_PHOTO_HEIGHT_AUTHOR_AVATAR = 400;
         
        public static string C_CB_MODULE_ID = "CBModuleId";

        public static string C_APP_KEY = "APP_KEY_PLACEHOLDER";

        public static string C_APP_KEY_TLRK = "APP_KEY_TLRK_PLACEHOLDER";


        //General settings
        public static string C_GS_EMAIL_TEMPLATE = "C_GS_EMAIL_TEMPLATE";
        /// <summary>
        /// The general-settings keys repeat their own field names as their values.
        /// </summary>
        public static string C_GS_EMAIL_ADDRESS = "C_GS_EMAIL_ADDRESS";                

        public static string C_GS_SHOW_COMMENTS = "C_GS_SHOW_COMMENTS";
        public static string C_GS_SHOW_RATINGS = "C_GS_SHOW_RATINGS";
        public static string C_GS_EMAIL_A_FRIEND_ADDRESS = "C_GS_EMAIL_A_FRIEND_ADDRESS";
        public static string C_GS_EMAIL_A_FRIEND_ENABLED = "C_GS_EMAIL_A_FRIEND_ENABLED";

        public static string CB_ART_CONTENT_EDIT = "CB_ART_CONTENT_EDIT";
        public static string CB_ART_CLASSIFICATION_ID_PARAMETER = "ClassId";
        public static string CB_ART_RELATED_ARTICLES = "CB_ART_RELATED_ARTICLES"; 

        public static string CB_ART_PHOTOS = "CB_Photos";

        /// <summary>
        /// This key is lowercase, unlike the uppercase keys around it. A case-sensitive lookup must
        /// use this exact spelling.
        /// </summary>
        public static string CB_SETTINGS_PAGESIZE = "pagesize";


        public static string _c_LV_ADD_CONTENT_TEMPLATE = "LV_ADD_CONTENT_TEMPLATE";
        public static string _c_Settings_LastCustomerId = "LastCustomerId";



        public static string _c_ShippingMethodId = "ShippingMethodId";
        public static string _c_StatusId = "StatusId";
        public static string _c_PostId = "PostId";
        /// <summary>
        /// Repeats C_DefaultPhotosDirectory's value in a separate field, so changing one leaves the
        /// other as it was.
        /// </summary>
        public static string _c_DefaultPhotosDirectory = "ZalneLix_CB_Pictures";


        public static string _c_Posts_ModuleOptions = "ModuleOptions";
        public static string _c_Posts_CatListSettings = "CatListSettings";
        public static string _c_Posts_PostEdit = "PostEdit";
     

        /// <summary>
        /// Each extension includes the leading dot, so it can be compared directly with the result
        /// of Path.GetExtension or appended to a base name.
        /// </summary>
        public static string _c_GIF_FilenameExtension = ".gif";
        public static string _c_JPG_FilenameExtension = ".jpg";
        public static string _c_PNG_FilenameExtension = ".png";


        public static string _c_OptionId = "OptionId";
        public static string _c_DiscountId = "DiscountId";
        public static string _c_LMAppId = "LMAppId";

        public static string _c_ZALNELIX_CB_SingleViewTabs = "ZALNELIX_CB_SingleViewTabs";

        public static string _c_ExternalRelatedId = "ExternalRelatedId";


        /// <summary>
        /// Virtual paths starting with ~, which ASP.NET resolves against the application root. They
        /// are written with backslashes.
        /// </summary>
        public static string _c_CommentsTemplates_Path = @"~\DesktopModules\ZalneLix.CB.FullView\CommentsTemplates";
        public static string _c_CommentTemplateEdit_ControlKey = "CommentTemplateEdit";

        public static string _c_RelatedContentTemplates_Path = @"~\DesktopModules\ZalneLix.CB.FullView\RelatedContentTemplates";
        public static string _c_RelatedContentTemplateEdit_ControlKey = "RelatedContentTemplateEdit";

        public static string _c_CB_FVSettings = "CB_FVSettings";

        public static string _c_CB_FVCssSettings = "CB_FVCssSettings";
        public static string _c_CB_FVCssEdit = "CB_FVCssEdit";

        #region Constants
        /// <summary>
        /// These keys are also the keys of _c_Sett_Default_Values below, so a setting added here
        /// needs an entry there to have a default.
        /// </summary>
        public const string _c_Sett_Video_Width = "Video_Width";
        public const string _c_Sett_Video_Height = "Video_Height";
        public const string _c_Sett_Video_Quality = "Video_Quality";
        public const string _c_Sett_ThumbImageGalleryMaxWidth = "ThumbImageGalleryMaxWidth";
        public const string _c_Sett_ThumbImageGalleryMaxHeight = "ThumbImageGalleryMaxHeight";
        public const string _c_Sett_ImageGalleryMaxWidth = "ImageGalleryMaxWidth";
        public const string _c_Sett_ImageGalleryMaxHeight = "ImageGalleryMaxHeight";
        public const string _c_Sett_EnableAddingGalleryToArticles = "EnableAddingGalleryToArticles";
        #endregion
        /// <summary>
        /// Maps each video and gallery key to a default stored as a string; for example,
        /// _c_Sett_Video_Width maps to "320", and callers convert the value themselves. The
        /// initializer calls Add, so a repeated key throws the first time Consts is used. The
        /// dictionary is static and writable, so any change is seen by every caller.
        /// </summary>
        public static System.Collections.Generic.Dictionary<string, string> _c_Sett_Default_Values = new System.Collections.Generic.Dictionary<string, string>()
        {
            {_c_Sett_Video_Width, "320" },
            {_c_Sett_Video_Height, "240"},
            {_c_Sett_Video_Quality, "Medium"},
            {_c_Sett_ThumbImageGalleryMaxWidth, "75"},
            {_c_Sett_ThumbImageGalleryMaxHeight, "55"},
            {_c_Sett_ImageGalleryMaxWidth, "350"},
            {_c_Sett_ImageGalleryMaxHeight, "240"},
            {_c_Sett_EnableAddingGalleryToArticles, "True"}
        };
        
        public const string _c_FileId = "FileId";
        public static string _c_Settings_CommentsPhotoPropertyId = "CommentsPhotoPropertyId";
    
    }
}
