/*
 * Two orientations; Horizontal is 0, the default-initialized value.
 */
namespace ZalneLix.CB.ComponentArt.Web.UI
{
	public enum OrientationType {
		Horizontal, Vertical
	}
}
