/*
 * Nine grid positions in row order, TopLeft 0 to BottomRight 8.
 */
namespace ZalneLix.CB.ComponentArt.Web.UI
{
	public enum GridRelativePosition {
		TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight
	}
}
