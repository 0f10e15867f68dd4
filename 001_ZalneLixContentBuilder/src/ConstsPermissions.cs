namespace ZalneLix.ContentBuilder
{
    /// <summary>
    /// Keys under which module permissions are stored; each value equals its constant name, so
    /// renaming a value orphans saved permissions.
    /// </summary>
    public abstract class ConstsPermissions
    {
        /// <summary>
        /// Permission to display the comments
        /// </summary>
        public const string C_PERM_SHOW_COMMENTS = "C_PERM_SHOW_COMMENTS";

        /// <summary>
        /// Permission to display the (user) ratings
        /// </summary>
        public const string C_PERM_SHOW_RATINGS = "C_PERM_SHOW_RATINGS";

        /// <summary>
        /// Permissions of which role allows adding comments
        /// </summary>
        public const string C_PERM_COMMENTS_ROLES = "C_PERM_COMMENTS_ROLES";

        /// <summary>
        /// Permissions of which role allows rating
        /// </summary>        
        public const string C_PERM_RATING_ROLES = "C_PERM_RATING_ROLES";

        /// <summary>
        /// Permission of which role(s) allows adding new articles
        /// </summary>
        public const string C_PERM_ADDNEWARTICLE_ROLES = "C_PERM_ADDNEWARTICLE_ROLES";

        /// <summary>
        /// Permission of which role(s) allows editing articles
        /// </summary>
        public const string C_PERM_EDITARTICLES_ROLES = "C_PERM_EDITARTICLES_ROLES";

        /// <summary>
        /// Permission of which role(s) allows approving articles
        /// </summary>
        public const string C_PERM_APPROVEARTICLES_ROLES = "C_PERM_APPROVEARTICLES_ROLES";

        /// <summary>
        /// Permission of which role(s) allows deleting articles
        /// </summary>
        public const string C_PERM_DELETEARTICLES_ROLES = "C_PERM_DELETEARTICLES_ROLES";

        /// <summary>
        /// Permission of which role(s) allows publishing articles
        /// </summary>
        public const string C_PERM_PUBLISHARTICLES_ROLES = "C_PERM_PUBLISHARTICLES_ROLES";

        /// <summary>
        /// Permission to view items in the module
        /// </summary>
        public const string C_PERM_VIEW_ARTICLES_ROLES = "C_PERM_VIEW_ARTICLES_ROLES";

        /// <summary>
        /// Roles allowed to view subscriber content.
        /// </summary>
        public const string C_PERM_VIEW_SUBSCRIBER_ROLES = "C_PERM_VIEW_SUBSCRIBER_ROLES";

        /// <summary>
        /// Gives permission to the roles to be able to edit comments
        /// </summary>
        public const string C_PERM_EDITING_COMMENTS_ROLES = "C_PERM_EDITING_COMMENTS_ROLES";

        /// <summary>
        /// Roleid in the permissions (datagrid) of a permission that is a yes/no type
        /// </summary>
        public const int C_PERMISSIONS_BOOLEAN_ROLEID = -5;
    }
}
