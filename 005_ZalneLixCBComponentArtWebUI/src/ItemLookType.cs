/*
 * Internal item look states; Normal is 0, so unset fields read Normal.
 */
namespace ZalneLix.CB.ComponentArt.Web.UI
{
	internal enum ItemLookType {
		Normal, Selected, ChildSelected, Disabled
	};
}
