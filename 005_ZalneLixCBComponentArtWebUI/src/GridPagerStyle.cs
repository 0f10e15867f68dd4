/*
 * Grid pager styles; Numbered is 0, so unset fields read Numbered.
 */
namespace ZalneLix.CB.ComponentArt.Web.UI
{
	public enum GridPagerStyle {
		Numbered, Slider, Buttons
	}
}
