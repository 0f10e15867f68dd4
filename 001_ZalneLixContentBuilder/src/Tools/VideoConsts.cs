/*
 * Holds static path, upload-handler and file-extension settings for the video module; the handler
 * type and name are the same strings that WebConfigController writes into web.config.
 */
namespace ZalneLix.ContentBuilder.Tools
{
    public abstract class VideoConsts
    {
        public static string _path_Config = "~/DesktopModules/ZalneLix.CB.Video/Config/";
        public static string _path_Module = "~/DesktopModules/ZalneLix.CB.Video/";

        public const string _c_VideoBased_Upload_type = "ZalneLix.CB.Video.Tools.Upload, ZalneLix.CB.Admin";
        public const string _c_VideoBased_Upload_Name = "ZalneLix.CB.Video.UploadHandler";

        public static string _const_ModuleFolderName = "ZalneLix.CB.Video";

        public static string _ext_Audio = ".mp3";
        /// <summary>
        /// This list and _ext_Video_Flash hold the same extensions in the same order; the second
        /// puts a "*" before each one, e.g. ".mp4" becomes "*.mp4". These fields are static and not
        /// readonly, so code can change them at runtime.
        /// </summary>
        public static string _ext_Video = ".mp4;.wav;.wmv;.mpeg;.mpg;.ogg;.3gp;.mov;.avi;.rm;.rmvb;.ra;.ram;.smil;.swf;.m4v";
        public static string _ext_Video_Flash = "*.mp4;*.wav;*.wmv;*.mpeg;*.mpg;*.ogg;*.3gp;*.mov;*.avi;*.rm;*.rmvb;*.ra;*.ram;*.smil;*.swf;*.m4v";
        public static string _c_Default_Output_Video_Format = ".mp4";
    }
}
