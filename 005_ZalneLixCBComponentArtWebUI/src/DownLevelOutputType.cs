/*
 * Down-level output choices; RandomSlide is 0, the default-initialized value.
 */
namespace ZalneLix.CB.ComponentArt.Web.UI
{
	public enum DownLevelOutputType {
		RandomSlide, FirstSlide
	}
}
