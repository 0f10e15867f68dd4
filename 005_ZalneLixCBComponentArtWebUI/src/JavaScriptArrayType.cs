namespace ZalneLix.CB.ComponentArt.Web.UI
{
	/// <summary>
	/// Indicates whether a given array is in "dense" or "sparse" format.
	/// </summary>
	internal enum JavaScriptArrayType {
		/// <summary>
		/// Dense comes first, so an unset array type is dense.
		/// </summary>
		Dense, Sparse
	};
}
