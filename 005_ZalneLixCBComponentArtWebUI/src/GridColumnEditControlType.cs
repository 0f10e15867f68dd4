/*
 * Grid column edit control kinds; Default is 0, the zero value.
 */
namespace ZalneLix.CB.ComponentArt.Web.UI
{
	public enum GridColumnEditControlType {
		Default, Custom, EditCommand, TextBox, TextArea
	}
}
