/*
 * Rotation effects; None is 0, so unset fields read None.
 */
namespace ZalneLix.CB.ComponentArt.Web.UI
{
	public enum RotationEffect {
		None, Fade, Pixelate, Dissolve, GradientWipe
	}
}
