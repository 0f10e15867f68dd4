/*
 * Grid scroll bar modes, valued Off 0, On 1, Auto 2.
 */
namespace ZalneLix.CB.ComponentArt.Web.UI
{
	public enum GridScrollBarMode {
		Off, On, Auto
	}
}
