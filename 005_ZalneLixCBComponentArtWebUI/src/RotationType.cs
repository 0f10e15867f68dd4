/*
 * Rotation types; ContentScroll is 0, the default-initialized value.
 */
namespace ZalneLix.CB.ComponentArt.Web.UI
{
	public enum RotationType {
		ContentScroll, SlideShow, RandomSlide, SmoothScroll
	}
}
