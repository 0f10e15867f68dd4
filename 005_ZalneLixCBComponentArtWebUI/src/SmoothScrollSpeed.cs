/*
 * Smooth scroll speeds; Medium is 0, so it is the default, not Slow.
 */
namespace ZalneLix.CB.ComponentArt.Web.UI
{
	public enum SmoothScrollSpeed {
		Medium, Slow, Fast
	}
}
