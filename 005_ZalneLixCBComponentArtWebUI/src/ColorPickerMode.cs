namespace ZalneLix.CB.ComponentArt.Web.UI
{
	/// <summary>
	/// Defines the look of the {@link ColorPicker}.
	/// </summary>
	public enum ColorPickerMode {
		/// <summary>
		/// Grid comes first, so it is the mode an uninitialised value gets.
		/// </summary>
		Grid, Slider, Wheel, Bloom
	}
}
