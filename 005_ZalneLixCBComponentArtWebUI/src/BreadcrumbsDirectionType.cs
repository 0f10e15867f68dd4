/*
 * Breadcrumb direction choice; LeftToRight is 0, the default-initialized value.
 */
namespace ZalneLix.CB.ComponentArt.Web.UI
{
	public enum BreadcrumbsDirectionType {
		LeftToRight, RightToLeft
	}
}
