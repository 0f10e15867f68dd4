namespace ZalneLix.CB.ComponentArt.Web.UI
{
	/// <summary>
	/// Defines the style of element displayed while dragging object snapped to a snap layout.
	/// </summary>
	public enum SnapDraggingStyleType {
		/// <summary>
		/// Original comes first here, while docking hints start at SolidOutline, so the values of
		/// the two enums do not match.
		/// </summary>
		Original, SolidOutline, DashedOutline, GhostCopy, TransparentRectangle, Shadow, None
	}
}
