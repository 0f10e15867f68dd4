/*
 * Names the module setting keys and rotation-type values as constants; their text matches the
 * literals the ticker view and options pages read and write.
 */
namespace ZalneLix.ContentBuilder.Tools
{
	internal abstract class TickerConsts
	{
		public const string TICKER_NUMBER_OF_ARTS = "TICKER_NUMBER_OF_ARTS";
        public const string TICKER_TYPE_OF_DISPLAY = "TICKER_TYPE_OF_DISPLAY";	
        public const string TICKER_WIDTH = "TICKER_WIDTH";	
        public const string TICKER_HEIGHT = "TICKER_HEIGHT";
        /// <summary>
        /// The stored key is "ROTATION_TYPE", without the TICKER_ prefix that the constant's name
        /// carries.
        /// </summary>
        public const string TICKER_ROTATION_TYPE = "ROTATION_TYPE";
        public const string TICKER_RT_SIMPLEROTATOR = "TICKER_RT_SIMPLEROTATOR";
        public const string TICKER_RT_ROTATOR_WIT_TICKERS = "TICKER_RT_ROTATOR_WIT_TICKERS";
        public const string TICKER_RT_VERTICALHEADLINESROTATOR = "TICKER_RT_VERTICALHEADLINESROTATOR";
        public const string TICKER_RT_HORIZONTALHEADLINESROTATOR = "TICKER_RT_HORIZONTALHEADLINESROTATOR";
		public const string TICKER_SHOW_AUTOR = "TICKER_SHOW_AUTOR";
		public const string TICKER_SHOW_DATE = "TICKER_SHOW_DATE";
		public const string TICKER_SHOW_DESCRIPTION = "TICKER_SHOW_DESCRIPTION";
		public const string TICKER_SHOW_CATEGORIES = "TICKER_SHOW_CATEGORIES";
	}
}
