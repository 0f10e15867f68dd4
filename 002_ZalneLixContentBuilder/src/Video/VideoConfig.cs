using ZalneLix.ContentBuilder;
using ZalneLix.ContentBuilder.Utilities;

namespace ZalneLix.CB.Video.Media
{
    /// <summary>
    /// The video settings of the global settings page: the conversion quality is Low, Medium or High.
    /// </summary>
    public class VideoConfig
    {
        public string VideoQuality
        {
            get { return CBSettings.GetSettingValue(Consts._c_Sett_Video_Quality); }
        }
    }
}
