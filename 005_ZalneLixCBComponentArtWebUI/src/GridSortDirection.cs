/*
 * Grid sort directions; Ascending is 0, so it is the default.
 */
namespace ZalneLix.CB.ComponentArt.Web.UI
{
	public enum GridSortDirection {
		Ascending, Descending
	}
}
