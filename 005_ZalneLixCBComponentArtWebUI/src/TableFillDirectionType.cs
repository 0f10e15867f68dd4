namespace ZalneLix.CB.ComponentArt.Web.UI
{
	/// <summary>
	/// Defines in which direction displayed images in the {@link HorizontalImageGallery} and 
	/// {@link VerticalImageGallery}should be filled.
	/// </summary>
	/// <seealso cref="HorizontalImageGallery"/>
	/// <seealso cref="VerticalImageGallery"/>
	/// <seealso cref="SpriteWall"/>
	public enum TableFillDirectionType {
		/// <summary>
		/// AcrossRows comes first, so images fill row by row unless set otherwise, and member order
		/// sets stored values.
		/// </summary>
		AcrossRows, DownColumns
	}
}
