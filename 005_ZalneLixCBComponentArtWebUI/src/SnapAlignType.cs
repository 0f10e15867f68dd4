namespace ZalneLix.CB.ComponentArt.Web.UI
{
	/// <summary>
	/// Determines where snapped sprites are aligned within their {@link SnapDraggingType#FreeStyle} 
	/// parent sprites.
	/// </summary>
	public enum SnapAlignType {
		/// <summary>
		/// Default comes first and is separate from the nine fixed alignments, which use the Centre
		/// spelling.
		/// </summary>
		Default, TopLeft, TopCentre, TopRight, BottomLeft, BottomCentre, BottomRight, MiddleLeft, MiddleCentre, MiddleRight
	}
}
