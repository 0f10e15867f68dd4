/*
 * Text alignments valued Left 0, Right 1, Center 2.
 */
namespace ZalneLix.CB.ComponentArt.Web.UI
{
	public enum TextAlign {
		Left, Right, Center
	}
}
