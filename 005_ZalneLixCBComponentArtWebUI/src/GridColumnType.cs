/*
 * Grid column kinds; Default is 0, so unset fields read Default.
 */
namespace ZalneLix.CB.ComponentArt.Web.UI
{
	public enum GridColumnType {
		Default, CheckBox
	}
}
