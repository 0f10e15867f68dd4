/*
 * Item toggle kinds; None is 0, the default-initialized value.
 */
namespace ZalneLix.CB.ComponentArt.Web.UI
{
	public enum ItemToggleType {
		None, CheckBox, RadioButton, RadioCheckBox
	}
}
