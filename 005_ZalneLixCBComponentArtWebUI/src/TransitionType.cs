namespace ZalneLix.CB.ComponentArt.Web.UI
{
	/// <summary>
	/// A type of transition supported by the HorizontalImageGallery, VerticalImageGallery and SpriteWall.
	/// <P>
	/// Downlevel browsers will display a random slide transition by default.
	/// </summary>
	/// <seealso cref="HorizontalImageGallery" />
	/// <seealso cref="VerticalImageGallery" />
	/// <seealso cref="SpriteWall" />
	public enum TransitionType {
		/// <summary>
		/// None comes first, so no transition is used unless one is set, and new members belong at
		/// the end so existing values keep their meaning.
		/// </summary>
		None, Custom, Dissolve, Fade, IrisCircle, IrisCircleIn, IrisCross, IrisCrossIn, IrisDiamond, IrisDiamondIn, IrisPlus, IrisPlusIn, IrisSquare, IrisSquareIn, IrisStar, IrisStarIn, Pixelate, Wheel2, Wheel8, WipeDown, WipeLeft, WipeRight, WipeUp
	}
}
