/*
 * Scroll directions, only Up (0) and Left (1).
 */
namespace ZalneLix.CB.ComponentArt.Web.UI
{
	public enum ScrollDirection {
		Up, Left
	}
}
