/*
 * Group orientations; Vertical is 0, the default-initialized value.
 */
namespace ZalneLix.CB.ComponentArt.Web.UI
{
	public enum GroupOrientation {
		Vertical, Horizontal, Flow
	}
}
