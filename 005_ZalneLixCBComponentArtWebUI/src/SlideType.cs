/*
 * Slide types; None is 0, the default-initialized value.
 */
namespace ZalneLix.CB.ComponentArt.Web.UI
{
	public enum SlideType {
		None, ExponentialAccelerate, ExponentialDecelerate, Linear, QuadraticAccelerate, QuadraticDecelerate
	}
}
