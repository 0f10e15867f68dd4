namespace ZalneLix.CB.ComponentArt.Web.UI
{
	/// <summary>
	/// Defines in which direction a {@link SnapLayout} can be resized when its snapped objects are moved.  Also
	/// defines whether a SnapLayout can be resized by its edges or its corners.
	/// </summary>
	public enum SnapResizingType {
		/// <summary>
		/// None comes first, so a layout does not resize unless a mode is chosen, and Corners
		/// limits resizing to its corners.
		/// </summary>
		None, FreeStyle, Corners, Horizontal, Vertical
	}
}
