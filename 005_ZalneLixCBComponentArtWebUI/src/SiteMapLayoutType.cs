/*
 * Site map layouts; Tree is 0, the default-initialized value.
 */
namespace ZalneLix.CB.ComponentArt.Web.UI
{
	public enum SiteMapLayoutType {
		Tree, Directory, DropDown, DropDownDirectory, Breadcrumbs
	}
}
