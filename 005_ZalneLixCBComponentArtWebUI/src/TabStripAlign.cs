/*
 * Tab strip alignments; Left is 0, the default-initialized value.
 */
namespace ZalneLix.CB.ComponentArt.Web.UI
{
	public enum TabStripAlign {
		Left, Center, Right, Justify
	}
}
