using System;
using System.IO;
using System.Threading;
using System.Web;
using DotNetNuke.Common;
using DotNetNuke.Entities.Portals;
using ZalneLix.CB.Video.Media;
using ZalneLix.ContentBuilder.BAL;
using ZalneLix.ContentBuilder.Tools;

namespace ZalneLix.CB.Video.Tools
{
    /// <summary>
    /// Upload.axd, switched on and off in web.config by WebConfigController: takes a video that
    /// VideoUpload's Flash uploader sends for the user, portal and article in the query (userid,
    /// portalid, ArticleID) and does with it what VideoUpload's own upload button does: the
    /// article's video record replaces the old ones, the file goes to the portal's CBVideo folder
    /// under the record's id, and its conversion starts on a thread of its own.
    /// </summary>
    public class Upload : IHttpHandler
    {
        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            HttpPostedFile _file = context.Request.Files.Count > 0 ? context.Request.Files[0] : null;
            string _fileExt = _file == null ? string.Empty : Path.GetExtension(_file.FileName).ToLower();

            // Check to see if correct file type
            if (_file == null || _file.ContentLength == 0 || Array.IndexOf(VideoConsts._ext_Video.Split(';'), _fileExt) < 0)
            {
                context.Response.StatusCode = 415;
                context.Response.Write("Cannot accept files of this type.");
                return;
            }

            try
            {
                int _articleID = Convert.ToInt32(context.Request.QueryString["ArticleID"]);
                PortalInfo _portal = new PortalController().GetPortal(Convert.ToInt32(context.Request.QueryString["portalid"]));
                string homeDirectory = Globals.ApplicationPath + "/" + _portal.HomeDirectory + "/CBVideo/";
                string fullPathToDirectory = context.Server.MapPath(Globals.ResolveUrl(homeDirectory));
                ZalneLix_CB_VideosController videoController = new ZalneLix_CB_VideosController();

                // Delete the current videos - if any exist
                foreach (ZalneLix_CB_VideosInfo video in videoController.GetByZalneLix_CB_Listings(_articleID))
                {
                    // The videos of a new article (-1) are other users' too: only this user's count.
                    if (_articleID == -1 && video.UserId != Convert.ToInt32(context.Request.QueryString["userid"]))
                        continue;
                    foreach (string videoFile in new[] { fullPathToDirectory + video.VideoId + VideoConsts._c_Default_Output_Video_Format, fullPathToDirectory + video.ThumbFilename })
                        if (File.Exists(videoFile))
                            File.Delete(videoFile);
                    videoController.Delete(video.VideoId);
                }

                // Now save the video record in the database; its id names the files.
                ZalneLix_CB_VideosInfo objinfo = new ZalneLix_CB_VideosInfo();
                objinfo.DateUploaded = DateTime.Now;
                objinfo.ArticleID = _articleID;
                objinfo.SourceType = Path.GetExtension(_file.FileName);
                objinfo.UserId = Convert.ToInt32(context.Request.QueryString["userid"]);
                objinfo.VideoLength = 0;
                int conversionId = videoController.Add(objinfo);

                string outFile = (conversionId + ((Path.GetExtension(_file.FileName) == VideoConsts._c_Default_Output_Video_Format) ? "_0" : "") + Path.GetExtension(_file.FileName)).Replace(" ", "_");
                Directory.CreateDirectory(fullPathToDirectory);
                _file.SaveAs(fullPathToDirectory + outFile);

                // Set the parameters required for video conversion based on the video quality setting.
                string quality = new VideoConfig().VideoQuality;
                ConversionThread conversion = new ConversionThread();
                conversion._aspectRatio = quality == "Low" ? 0.65 : quality == "High" ? 0.95 : 0.75;
                conversion._bitRate = quality == "Low" ? 150000 : quality == "High" ? 350000 : 250000;
                conversion._width = quality == "Low" ? 320 : quality == "High" ? 640 : 512;
                conversion._codecsPath = context.Server.MapPath("~/DesktopModules/ZalneLix.CB.ArticleBrowser/Codecs");
                conversion._codecsPathH264 = context.Server.MapPath("~/DesktopModules/ZalneLix.CB.ArticleBrowser/Codecs2");
                conversion._inputPath = fullPathToDirectory + outFile;
                conversion._outputPath = fullPathToDirectory + conversionId.ToString().Replace(" ", "_") + VideoConsts._c_Default_Output_Video_Format;
                conversion._videoId = conversionId;
                new Thread(new ThreadStart(conversion.DoWork)).Start();
            }
            catch (Exception ex)
            {
                context.Response.StatusCode = 500;
                context.Response.Write("File could not be uploaded." + ex.Message);
            }
        }
    }
}
