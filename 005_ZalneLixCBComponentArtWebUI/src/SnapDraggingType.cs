namespace ZalneLix.CB.ComponentArt.Web.UI
{
	/// <summary>
	/// Defines in which direction snapped objects can be dragged within a {@link SnapLayout} container.
	/// </summary>
	public enum SnapDraggingType {
		/// <summary>
		/// FreeStyle comes first, so dragging is unrestricted unless limited.
		/// </summary>
		FreeStyle, Horizontal, Vertical, None
	}
}
