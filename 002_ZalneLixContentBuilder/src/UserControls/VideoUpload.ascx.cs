using System;
using System.Web;
using System.IO;
using System.Data;
using System.Drawing.Imaging;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections;
using DotNetNuke.Common;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Modules.Actions;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Services.Localization;
using DotNetNuke.UI.Skins;
using ZalneLix.ContentBuilder.Tools;
using ZalneLix.ContentBuilder.BAL;
using ZalneLix.CB.Video.Media;
using DotNetNuke.Framework;
using System.Threading;

namespace ZalneLix.ContentBuilder.UserControls
{
    public partial class VideoUpload : DotNetNuke.Entities.Modules.UserModuleBase, DotNetNuke.Entities.Modules.IActionable
    {
        /// <summary>
        /// Stays -1 (a new, unsaved article) unless Page_Load reads a value from the ArticleID
        /// query parameter. It is not kept in ViewState, so it is set again on each request, and
        /// only after the codec and handler checks in Page_Load pass.
        /// </summary>
        public int _ArticleID = -1;

        /// <summary>
        /// Conversion monitor state, kept in ViewState across the timer's postbacks: 0 = not
        /// started, 1 = polling for the result, 2 = finished, 3 = failed. It reads as 0 when
        /// nothing has been stored yet.
        /// </summary>
        int addStatus
        {
            get 
            {
                if (ViewState["AddStatus"] != null)
                    return (int)ViewState["AddStatus"];

                return 0;

            }
            set 
            { 
                ViewState["AddStatus"] = value; 
            }
        }

        /// <summary>
        /// Id of the video whose error log is shown in state 3. It is set only when an error log
        /// file is found, and reads as 0 otherwise.
        /// </summary>
        int VideoId
        {
            get
            {
                if (ViewState["VideoId"] != null)
                    return (int)ViewState["VideoId"];

                return 0;

            }
            set
            {
                ViewState["VideoId"] = value;
            }
        }

        public string VideoUrl { get { return _txtVideoUrl.Text; } }

        #region Event Handlers

        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }
		
        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this._tmrStatus.Tick += new EventHandler<EventArgs>(_tmrStatus_Tick);
            

        }

        /// <summary>
        /// Event handler for Timer Tick.
        /// This event handler will monitor the Conversion status and stop timer if conversion is complete.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _tmrStatus_Tick(object sender, EventArgs e)
        {
            // Each tick does one step. State 0 only writes the start message and moves to 1, so
            // the first file check happens on the next tick.
            switch (addStatus)
            {
                case 0:
                    _litStatus.Text = _litStatus.Text + "<tt><font size=3 color=black>" + System.DateTime.Now.ToString("hh:mm:ss") + " </font><font size=\"3\" color=\"blue\"><b>" + Localization.GetString("conversionVideoStart.Text", this.LocalResourceFile) + "</b></font></tt><br>";
                    addStatus = 1;
                    break;
                case 1:
                    // check to see if the thumbnail was created
                    string homeDirectory = Globals.GetPortalSettings().HomeDirectory + "CBVideo/";
                    string homeDirectoryMapPath = Globals.ResolveUrl(homeDirectory);
                    string fullPathToDirectory = Server.MapPath(homeDirectoryMapPath);
                    ZalneLix_CB_VideosController videoController = new ZalneLix_CB_VideosController();
                    System.Collections.ArrayList videos = videoController.GetByZalneLix_CB_Listings(_ArticleID);
                    // When the list is empty, or when no video has an error log or a thumbnail
                    // yet, the state stays 1 and the timer keeps polling.
                    foreach (ZalneLix_CB_VideosInfo video in videos)
                    {
                        // The videos of a new article (-1) are other users' too: only this user's count.
                        if (_ArticleID == -1 && video.UserId != UserInfo.UserID)
                            continue;
                        string videoFile = fullPathToDirectory + video.VideoId + VideoConsts._c_Default_Output_Video_Format;
                        // The error log sits next to the videos and is named after the video id.
                        // For example, id 42 gives ErrorLog_42.txt.
                        if (File.Exists(fullPathToDirectory + "ErrorLog_" + video.VideoId + ".txt"))
                        {
                            VideoId = video.VideoId;
                            addStatus = 3;
                        }
                        if (!string.IsNullOrEmpty(video.ThumbFilename))
                        {
                            // the thumbnail should exist if conversion completed
                            string thumb = fullPathToDirectory + video.ThumbFilename;
                            if (File.Exists(thumb))
                            {
                                // An existing thumbnail file is the only sign of success that is
                                // checked here.
                                addStatus = 2;
                            }
                        }
                    }                    
                    break;
                case 2:
                    // Disabling the timer stops further ticks, so the message is appended only
                    // once.
                    _tmrStatus.Enabled = false;
                    _litStatus.Text = _litStatus.Text + "<tt><font size=3 color=black>" + System.DateTime.Now.ToString("hh:mm:ss") + " </font><font size=\"3\" color=\"green\"><b>" + Localization.GetString("conversionVideoStop.Text", this.LocalResourceFile) + "</b></font></tt><br>";
                    break;

                case 3:
                    _tmrStatus.Enabled = false;
                    _litStatus.Text = _litStatus.Text + "<tt><font size=3 color=black>" + System.DateTime.Now.ToString("hh:mm:ss") + " </font><font size=\"3\" color=\"red\"><b>" + Localization.GetString("conversionVideoException.Text", this.LocalResourceFile) + "</b></font></tt><br>";
                    // Show the error log on the screen so the user knows why conversion failed.
                    homeDirectory = Globals.GetPortalSettings().HomeDirectory + "CBVideo/";
                    homeDirectoryMapPath = Globals.ResolveUrl(homeDirectory);
                    fullPathToDirectory = Server.MapPath(homeDirectoryMapPath);
                    // VideoId was recorded during the state 1 scan that found this log.
                    string errFile = fullPathToDirectory + "ErrorLog_" + VideoId + ".txt";
                    if (File.Exists(errFile))
                    {
                        TextReader tr = new StreamReader(errFile);
                        // The log's line breaks are turned into BR tags so they show inside the
                        // literal.
                        _litStatus.Text = _litStatus.Text + Utils.ReplaceEnterToBR(tr.ReadToEnd());
                        tr.Close();

                    }

                    break;
            }
        }
        /// <summary>
        /// Loads objects with text from resources
        /// </summary>
        private void loadFromResources()
        {

        }
         

        /// <summary>
        /// Page Load Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(System.Object sender, System.EventArgs e)
        {

            // The script manager is registered only on the first load, and only when DotNetNuke
            // reports AJAX as installed. AsyncPostBackTimeout is in seconds, so 5000 allows about
            // 83 minutes per async postback.
            if (!Page.IsPostBack && DotNetNuke.Framework.AJAX.IsInstalled())
            {
                DotNetNuke.Framework.AJAX.RegisterScriptManager();

                ScriptManager scriptManager = ScriptManager.GetCurrent(this.Page);
                if (scriptManager != null)
                {
                    scriptManager.AsyncPostBackTimeout = 5000;
                }
            }


            // Hiding the panel through CSS keeps it in the rendered markup, which Visible = false
            // would not.
            if (_rblVideoType.SelectedValue == "Upload")
            {
                _pnlUrlControls.Style.Add("display", "none");
            }

            // Without every codec file, the upload panel is hidden and the rest of the setup is
            // skipped.
            if (!checkCodecs())
            {
                Skin.AddModuleMessage(this, Localization.GetString("_lblNoCodecs.Text", LocalResourceFile), DotNetNuke.UI.Skins.Controls.ModuleMessage.ModuleMessageType.YellowWarning);
                _pnlUploadFile.Visible = false;

                return;
            }

            // If flash based uploading is not enabled then hide panel.
            _pnlUploadFile.Visible = setButtonCaption();
            if (!_pnlUploadFile.Visible)
                return;

            // We need to pass an ArticleID value, so if we are editing an article then this will have a value, otherwise
            // it will be -1.  We need to pass this value to the flash controller so virtual directory, which is attached to article
            // is correct 
            if (!string.IsNullOrEmpty(Request["ArticleID"]))
                _ArticleID = Convert.ToInt32(Request["ArticleID"]);

            // Setup Flash Controller
            _litUploadInfo.Text = Localization.GetString("UploadInfo.Text", this.LocalResourceFile);
            flashUpload.FileTypes = VideoConsts._ext_Video_Flash;
            // The client function UploadComplete posts back as LinkButton1, which raises
            // LinkButton1_Click on the server.
            String script = "function UploadComplete()" + "{" + Page.ClientScript.GetPostBackEventReference(LinkButton1, "") + "};";
            Page.ClientScript.RegisterClientScriptBlock(GetType(), "FileCompleteUpload", script, true);

            // Setup session variables for flash post.
            Session["temp"] = "hi";

            // These values are sent along with the flash upload post, so the receiving handler
            // knows the user, the portal and the article, or -1 for a new one.
            flashUpload.QueryParameters = string.Format("userid={0}&portalid={1}&ArticleID={2}", UserInfo.UserID, PortalId, _ArticleID);
            // The same configured maximum is used as both the per-file limit and the total limit.
            flashUpload.UploadFileSizeLimit = Convert.ToDecimal(DotNetNuke.Common.Utilities.Config.GetMaxUploadSize());
            flashUpload.TotalUploadSizeLimit = Convert.ToDecimal(DotNetNuke.Common.Utilities.Config.GetMaxUploadSize());
            flashUpload.FileTypeDescription = "Videos";
            // This overrides the earlier visibility setting: mobile browsers get the standard file
            // input panel instead of the flash panel.
            _pnlUploadFile.Visible = !Request.Browser.IsMobileDevice;
            _pnlUploadFileStandard.Visible = Request.Browser.IsMobileDevice;

        }

        #endregion

        #region Optional Interfaces

        /// <summary>
        /// Provides an implementation of the ModuleActionCollection class which implements IActionable, and provides other IPortable functionality
        /// </summary>
        public DotNetNuke.Entities.Modules.Actions.ModuleActionCollection ModuleActions
        {
            get
            {
                // An empty collection means this control adds no module menu actions.
                DotNetNuke.Entities.Modules.Actions.ModuleActionCollection Actions = new DotNetNuke.Entities.Modules.Actions.ModuleActionCollection();
                return Actions;
            }
        }

        #endregion


        /// <summary>
        /// event clicked from programmatically created link button that is triggered from the
        /// Flash applet.  When the upload is successful the applet will submit a postback to 
        /// page, which fires this event, which we use to start the status monitor.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void LinkButton1_Click(object sender, EventArgs e)
        {
            _pnlUploadedFileInfo.Visible = true;
            _pnlUploadFile.Visible = false;

            // Start the conversion
            addStatus = 0;
            // The timer's first tick writes the start message, and later ticks poll for the
            // result.
            _tmrStatus.Enabled = true;

        }

        /// <summary>
        /// setButtonCaption()
        /// Checks whether the upload handler is enabled and shows a warning if it is not.
        /// </summary>
        /// <returns>bool - true if handler enabled, false if unable to enable</returns>
        private bool setButtonCaption()
        {

            bool HandlerEnabled = WebConfigController.IsHandlerEnabled(); // check to see if we can update web.config for flash file transfer

            if (!HandlerEnabled)
            {
                Skin.AddModuleMessage(this, Localization.GetString("fileUploadHandlerDisabled.Text", this.LocalResourceFile), DotNetNuke.UI.Skins.Controls.ModuleMessage.ModuleMessageType.YellowWarning);
            }

            return HandlerEnabled;
        }


        /// <summary>
        /// Check to see if the codecs exist.
        /// </summary>
        /// <returns></returns>
        private bool checkCodecs()
        {
            // Check to see if our codecs for FFMPEG are there.
            string path = Page.ResolveUrl("~/DesktopModules/ZalneLix.CB.ArticleBrowser/Codecs/");
            path = Page.Server.MapPath(path);
            // A missing directory is created, but the check below still fails until the four
            // executables are placed in it.
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            // All four executables are required; if any one is missing, upload is disabled.
            if (!File.Exists(path + "ffmpeg.0.4.9.exe") ||
                !File.Exists(path + "ffmpeg.r7945.exe") ||
                !File.Exists(path + "flvtool2.exe") ||
                !File.Exists(path + "mencoder.exe"))
            {
                return false;
            }


            return true;
        }

        /// <summary>
        /// The purpose of the _btnUpload_Click button is to upload using standard http input control
        /// This occurs in the the event that Adobe flash is not installed on browser.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnUpload_Click(object sender, EventArgs e)
        {


            // Check to see if file actually exists
            bool validFile = false;
            bool conversionStarted = false;
            // With no file chosen, validFile stays false and the "Cannot accept files of this
            // type." message is shown.
            if (Upload.HasFile)
            {
                Session["WorkingImage"] = Upload.FileName;

                // Check to see if correct file type
                String FileExt = Path.GetExtension(Session["WorkingImage"].ToString()).ToLower();
                // Path.GetExtension returns the leading dot, and the value is lowercased. A list
                // entry therefore matches only if it includes the dot and is written in lower
                // case.
                string[] ext = VideoConsts._ext_Video.Split(';');
                for (int i = 0; i < ext.Length; i++)
                {
                    if (FileExt == ext[i])
                        validFile = true;
                }

            }

            int conversionId = -1;
            // Get controller object - used to record the video
            ZalneLix_CB_VideosController videoController = new ZalneLix_CB_VideosController();
            string homeDirectory = Globals.GetPortalSettings().HomeDirectory + "CBVideo/";
            string homeDirectoryMapPath = Globals.ResolveUrl(homeDirectory);
            string fullPathToDirectory = Server.MapPath(homeDirectoryMapPath);

            if (validFile)
            {
                try
                {

                    // Delete the current videos - if any exist
                    System.Collections.ArrayList videos = videoController.GetByZalneLix_CB_Listings(_ArticleID);
                    // Every existing video of the article is removed before the new one is added,
                    // so an article keeps at most one video per upload. For a new article (-1),
                    // this applies to the current user's videos only.
                    foreach (ZalneLix_CB_VideosInfo video in videos)
                    {
                        // The videos of a new article (-1) are other users' too: only this user's count.
                        if (_ArticleID == -1 && video.UserId != UserInfo.UserID)
                            continue;
                        string videoFile = fullPathToDirectory + video.VideoId + VideoConsts._c_Default_Output_Video_Format;
                        if (File.Exists(videoFile))
                        {
                            File.Delete(videoFile);
                        }

                        // Now figure out if videothumb exists and delete that as well
                        videoFile = fullPathToDirectory + video.ThumbFilename;
                        if (File.Exists(videoFile))
                        {
                            File.Delete(videoFile);
                        }

                        // The record is deleted after its files, so a failed file delete leaves
                        // the record in place.
                        videoController.Delete(video.VideoId);
                    }

                    // Path the uploaded source file is saved to before conversion.
                    string fileName;

                    // Now save the video record in the database; its id names the files.
                    ZalneLix_CB_VideosInfo objinfo = new ZalneLix_CB_VideosInfo();
                    objinfo.DateUploaded = DateTime.Now;
                    objinfo.ArticleID = _ArticleID;
                    objinfo.SourceType = Path.GetExtension(Upload.FileName);
                    objinfo.UserId = UserInfo.UserID;
                    objinfo.VideoLength = 0;
                    // The new record's id names both the saved source file and the converted
                    // output.
                    conversionId = videoController.Add(objinfo);

                    // Build the file names for the source and the converted video.
                    VideoConfig config = new VideoConfig();
                    // For example, id 42 and "clip.avi" give "42.avi". If the upload already has
                    // the default output extension, "_0" is inserted, giving 42_0 plus that
                    // extension, so the source is not overwritten by the converted file (42 plus
                    // the same extension). The comparison is case sensitive.
                    string outFile = conversionId + ((Path.GetExtension(Upload.FileName) == VideoConsts._c_Default_Output_Video_Format) ? "_0" : "") + Path.GetExtension(Upload.FileName);
                    outFile = outFile.Replace(" ", "_");
                    string newfileName = conversionId.ToString();
                    newfileName = newfileName.Replace(" ", "_");

                    // Create the physical working directory if it doesnt already exist.
                    Directory.CreateDirectory(fullPathToDirectory);
                    fileName = fullPathToDirectory + outFile;

                    // get a virtual file path for the input and output files
                    string inputFile = Globals.GetPortalSettings().HomeDirectory + "CBVideo/" + outFile;
                    string convertedFile = Globals.GetPortalSettings().HomeDirectory + "CBVideo/" + newfileName + VideoConsts._c_Default_Output_Video_Format;

                    // Save the file upload.
                    Upload.SaveAs(fileName);

                    // Set the parameters required for video conversion based on the video quality setting.
                    double aspectRatio = 0.75;
                    int bitRate = 250000; //250kbs
                    int width = 512;

                    switch (config.VideoQuality)
                    {
                        case "Low":
                            aspectRatio = 0.65;
                            bitRate = 150000; //150kbs
                            width = 320;
                            break;

                        case "Medium":
                            aspectRatio = 0.75;
                            bitRate = 250000; //250kbs
                            width = 512;
                            break;

                        case "High":
                            aspectRatio = 0.95;
                            bitRate = 350000; //350kbs
                            width = 640;
                            break;
                    }


                    // start the conversion process in a threaded process
                    ConversionThread conversion = new ConversionThread();
                    {
                        conversion._aspectRatio = aspectRatio;
                        conversion._bitRate = bitRate;
                        conversion._width = width;
                        conversion._codecsPath = Server.MapPath("~/DesktopModules/ZalneLix.CB.ArticleBrowser/Codecs");
                        conversion._inputPath = Server.MapPath(inputFile);
                        conversion._outputPath = Server.MapPath(convertedFile);
                        conversion._videoId = conversionId;
                        conversion._codecsPathH264 = Server.MapPath("~/DesktopModules/ZalneLix.CB.ArticleBrowser/Codecs2");

                        // The conversion runs on its own thread, so this request returns right
                        // away. Its progress is seen only through the files the timer checks, and
                        // exceptions inside DoWork are not caught here.
                        Thread t = new Thread(new ThreadStart(conversion.DoWork));
                        t.Start();

                        conversionStarted = true;
                    }



                }

                catch (Exception ex)
                {
                    lblError.Text = "File could not be uploaded." + ex.Message;
                    lblError.Visible = true;
                    // Any failure in the block above, including one after the record was added,
                    // leaves the panels unchanged and the timer off.
                    conversionStarted = false;
                }

            }
            else
            {
                //File not valid
                lblError.Text = "Cannot accept files of this type.";
                lblError.Visible = true;
            }


            // The panels and the timer change only when the conversion thread was started.
            if (conversionStarted)
            {
                // hide panels
                _pnlUploadFileStandard.Visible = false;
                _pnlUploadedFileInfo.Visible = true;
                _pnlUploadFile.Visible = false;

                // Start the conversion
                addStatus = 0;
                _tmrStatus.Enabled = true;

            }
        }

    }
}
