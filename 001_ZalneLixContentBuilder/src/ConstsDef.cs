/*
 * Groups six string keys for the article, category-tree, search and author views. Unlike many
 * members of Consts, all of them are const, so their text is copied into calling code when it is
 * built.
 */
using DotNetNuke;
using DotNetNuke.Entities.Users;

namespace ZalneLix.ContentBuilder
{
	public abstract class ConstsDef
	{
        public const string ARTICLE_VIEW				= "CB_Articles_View";
        public const string CATEGORIES_TREE             = "CB_CategoriesTree";
        public const string SEARCH_RESULTS              = "CB_Search_Results";
        public const string SEARCH_ADVANCED             = "CB_Search_Advanced";
        public const string AUTHOR_INFO_VIEW            = "CB_AuthorInfoView";
        public const string AUTHOR_INFO_EDIT            = "CB_AuthorInfoEdit";
    }
}
