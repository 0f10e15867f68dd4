/*
 * Three-state flag valued Inherit 0, False 1 and True 2.
 */
namespace ZalneLix.CB.ComponentArt.Web.UI
{
	public enum InheritBool {
		Inherit, False, True
	}
}
