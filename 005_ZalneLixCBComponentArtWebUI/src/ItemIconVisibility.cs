/*
 * Item icon visibility; Always is 0, the default-initialized value.
 */
namespace ZalneLix.CB.ComponentArt.Web.UI
{
	public enum ItemIconVisibility {
		Always, WhenChecked, WhenExpandable
	}
}
