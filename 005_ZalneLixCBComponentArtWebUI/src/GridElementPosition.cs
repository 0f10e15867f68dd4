/*
 * Four corner positions for grid elements; TopLeft is 0.
 */
namespace ZalneLix.CB.ComponentArt.Web.UI
{
	public enum GridElementPosition {
		TopLeft, TopRight, BottomLeft, BottomRight
	}
}
