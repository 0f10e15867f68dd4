namespace ZalneLix.CB.ComponentArt.Web.UI
{
	/// <summary>
	/// Defines how snapped objects float {@link SnapDockingStyleType#Shadow shadow} objects around as the users
	/// moves the snapped objects.
	/// </summary>
	public enum SnapFloatingType {
		/// <summary>
		/// None comes first, so shadows do not float unless a mode is set.
		/// </summary>
		None, Instant, Smooth
	}
}
