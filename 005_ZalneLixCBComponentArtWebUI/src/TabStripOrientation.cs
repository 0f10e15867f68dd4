/*
 * Tab strip orientations; HorizontalTopToBottom is 0, the default-initialized value.
 */
namespace ZalneLix.CB.ComponentArt.Web.UI
{
	public enum TabStripOrientation {
		HorizontalTopToBottom, HorizontalBottomToTop, VerticalLeftToRight, VerticalRightToLeft
	}
}
