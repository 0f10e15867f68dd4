namespace ZalneLix.CB.ComponentArt.Web.UI
{
	/// <summary>
	/// Defines the appearance of the CI control (where the user can see the Ticker text scroll).
	/// </summary>
	public enum TickerType {
		/// <summary>
		/// Default comes first and is the ticker look when none is chosen.
		/// </summary>
		Default, StatusBar
	}
}
