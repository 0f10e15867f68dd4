namespace ZalneLix.CB.ComponentArt.Web.UI
{
	/// <summary>
	/// Defines the appearance of hints displayed when snapped objects can be docked with eachother or a
	/// snapped parent.
	/// </summary>
	public enum SnapDockingStyleType {
		/// <summary>
		/// SolidOutline comes first and None comes last, so numeric values run from outline styles
		/// to no hint.
		/// </summary>
		SolidOutline, DashedOutline, TransparentRectangle, Original, Shadow, None
	}
}
