using System;
using System.IO;
using System.Linq;
using ZalneLix.ContentBuilder;
using ZalneLix.ContentBuilder.BAL;

namespace ZalneLix.CB.Video.Media
{
    /// <summary>
    /// Converts an uploaded video on its own thread: formats ffmpeg cannot read go through mencoder
    /// first; the H.264 ffmpeg (codecs2) makes the output, the older one is tried when it fails. A
    /// thumbnail named after the video id is stored with the video record, which tells the upload
    /// page the conversion is done; a failed conversion leaves ErrorLog_{id}.txt beside the output.
    /// </summary>
    public class ConversionThread
    {
        public double _aspectRatio;
        public int _bitRate;
        public int _width;
        public string _codecsPath;
        public string _codecsPathH264;
        public string _inputPath;
        public string _outputPath;
        public int _videoId;

        public void DoWork()
        {
            string output = string.Empty;
            string folder = Path.GetDirectoryName(_outputPath);
            try
            {
                string codecs = _codecsPath + "\\", codecsH264 = _codecsPathH264 + "\\";
                string source = _inputPath;
                bool converted = true;
                if (MediaUtils._mENCODER_SUPPORTED_VIDEO.Split(',').Contains(Path.GetExtension(_inputPath).ToLower()))
                {
                    source = Path.Combine(folder, _videoId + "_mencoder.mpg");
                    converted = MediaUtils.RunCmdAndCheckFile(MediaUtils.GetMencoderCommand(_inputPath, source, codecs), source, false, ref output, _codecsPath);
                }
                converted = converted
                    && (MediaUtils.RunCmdAndCheckFile(MediaUtils.GetFFMpegr7945Command(source, _outputPath, _aspectRatio, codecsH264, _bitRate, _width, 64000, 22050), _outputPath, false, ref output, _codecsPathH264)
                        || MediaUtils.RunCmdAndCheckFile(MediaUtils.GetFFMpeg049Command(source, _outputPath, _aspectRatio, codecs, _bitRate, _width, 64, 22050), _outputPath, false, ref output, _codecsPath));
                if (!converted)
                {
                    File.WriteAllText(Path.Combine(folder, "ErrorLog_" + _videoId + ".txt"), output);
                    return;
                }

                string thumb = Path.Combine(folder, _videoId + ".jpg");
                string thumbCommand = "\"" + codecsH264 + "ffmpeg.r7945.exe\" -i \"" + _outputPath + "\" -ss 1 -vframes 1 -f image2 \"" + thumb + "\"";
                if (MediaUtils.RunCmdAndCheckFile(thumbCommand, thumb, false, ref output, _codecsPathH264))
                {
                    ZalneLix_CB_VideosController videos = new ZalneLix_CB_VideosController();
                    ZalneLix_CB_VideosInfo video = videos.GetItem(_videoId);
                    video.ThumbFilename = Path.GetFileName(thumb);
                    videos.Update(video);
                }
                foreach (string file in new[] { _inputPath, source })
                    if (file != _outputPath && File.Exists(file))
                        File.Delete(file);
            }
            catch (Exception ex)
            {
                File.WriteAllText(Path.Combine(folder, "ErrorLog_" + _videoId + ".txt"), output + ex);
            }
        }
    }
}
