/*
 * Tab orientations; Horizontal is 0, the default-initialized value.
 */
namespace ZalneLix.CB.ComponentArt.Web.UI
{
	public enum TabOrientation {
		Horizontal, VerticalColumn, VerticalTopToBottom, VerticalBottomToTop
	}
}
