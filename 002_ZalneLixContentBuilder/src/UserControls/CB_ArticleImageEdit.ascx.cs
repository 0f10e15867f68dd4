/*
 * Provides an upload field for one article image. The host page sets MaxWidth, MaxHeight,
 * ArticleId and ThumbnailNeeded, then calls SaveImage on postback. SaveImage decodes the posted
 * file as a bitmap and accepts only JPEG, GIF or PNG images within the size limits. It writes the
 * image into the portal's product images folder under a name built from the article id, and can
 * add a thumbnail copy beside it. On success the full paths go to ImageFileName and
 * ThumbnailImageFileName; on failure the reason goes to the warning label, which ErrorMessage
 * returns.
 */
using System;

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace ZalneLix.ContentBuilder.UserControls
{
    using global::DotNetNuke.Entities.Modules;
    public class CB_ArticleImageEdit : PortalModuleBase
    {
        protected DotNetNuke.UI.UserControls.LabelControl pl_Tbx;
        protected System.Web.UI.HtmlControls.HtmlInputFile _cmdBrowseAdsImage;
        protected System.Web.UI.WebControls.Label _lblWarning;
        private void Page_Load(object sender, EventArgs e)
        {
            if (Page.IsPostBack) { }
        }
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }

        /// <summary>
        /// Returns the warning label text set by SaveImage, which is empty after a successful save
        /// or when no file was posted.
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                return _lblWarning.Text;
            }
        }

        /// <summary>
        /// Sets the caption and makes sure it contains a colon, so "Title" becomes "Title:" while
        /// "Title:" stays as it is. Any exception while setting leaves an empty caption.
        /// </summary>
        public string ResourceText
        {
            set
            {
                try
                {
                    pl_Tbx.Text = value;
                    if (pl_Tbx.Text.IndexOf(":") == -1)
                        pl_Tbx.Text = pl_Tbx.Text + ":";
                }
                catch (Exception ex)
                {
                    pl_Tbx.Text = string.Empty;
                }
            }
        }
        /// <summary>
        /// If setting the help text throws, the help text is cleared instead of letting the error
        /// reach the page.
        /// </summary>
        public string ResourceHelp
        {
            set
            {
                try
                {
                    pl_Tbx.HelpText = value;

                }
                catch (Exception ex)
                {
                    pl_Tbx.HelpText = string.Empty;

                }
            }
        }
        public string Name
        {
            get;
            set;
        }
        public string ColumnName
        {
            get;
            set;
        }

        public bool ThumbnailNeeded
        {
            get;
            set;
        }
        /// <summary>
        /// MaxWidth and MaxHeight are pixel limits that SaveImage compares with a strict
        /// greater-than. An image exactly at the limit passes. Both default to 0, so unless they
        /// are set, any posted image is rejected as too wide.
        /// </summary>
        public int MaxWidth
        {
            get;
            set;
        }
        public int MaxHeight
        {
            get;
            set;
        }
        /// <summary>
        /// Holds the full physical path of the saved image. It is assigned only when SaveImage
        /// saves a posted file, and otherwise keeps whatever value it had.
        /// </summary>
        public string ImageFileName
        {
            get;
            set;
        }
        public string ThumbnailImageFileName
        {
            get;
            set;
        }
        public int ArticleId
        {
            get;
            set;
        }
        /// <summary>
        /// Strips the application's physical root from ImageFileName. For example, root "C:\site\"
        /// and "C:\site\Portals\0\product_42.png" give "Portals\0\product_42.png". A null or empty
        /// name gives an empty string.
        /// </summary>
        public string ImageFileNameRelative
        {
            get
            {
                if (string.IsNullOrEmpty(ImageFileName)) return string.Empty;
                return ImageFileName.Replace(HttpRuntime.AppDomainAppPath, "");
            }
        }
        /// <summary>
        /// Works the same way as ImageFileNameRelative, but for the thumbnail path.
        /// </summary>
        public string ThumbnailImageFileNameRelative
        {
            get
            {
                if (string.IsNullOrEmpty(ThumbnailImageFileName)) return string.Empty;
                return ThumbnailImageFileName.Replace(HttpRuntime.AppDomainAppPath, "");
            }
        }

        /// <summary>
        /// Returns true when no file was posted, leaving the file name properties unchanged, and
        /// also when the file was saved. Returns false after showing a warning for an unreadable
        /// image, a format other than JPEG, GIF or PNG, or dimensions over the limits.
        /// </summary>
        public bool SaveImage()
        {
            // Clears any earlier warning, so a failed attempt followed by a successful one leaves
            // no stale message.
            _lblWarning.Text = "";
            _lblWarning.Visible = false;

            if (_cmdBrowseAdsImage.PostedFile != null && _cmdBrowseAdsImage.PostedFile.ContentLength > 0)
            {
                string extension;
                //run some security and validation checks
                try
                {
                    System.IO.Stream stream = _cmdBrowseAdsImage.PostedFile.InputStream;
                    // Decoding the stream checks the real content rather than the uploaded name.
                    // Data that is not an image throws here and reaches the catch below.
                    System.Drawing.Bitmap uploadedImage = new System.Drawing.Bitmap(stream);
                    if (uploadedImage.RawFormat.Guid != System.Drawing.Imaging.ImageFormat.Jpeg.Guid &&
                        uploadedImage.RawFormat.Guid != System.Drawing.Imaging.ImageFormat.Gif.Guid &&
                        uploadedImage.RawFormat.Guid != System.Drawing.Imaging.ImageFormat.Png.Guid)
                    {
                        _lblWarning.Text = "Invalid image format! You are allowed to upload jpegs, gifs and pngs only.";
                        _lblWarning.Visible = true;

                        return false;
                    }
                    // Width is checked before height, so an image too large in both directions
                    // reports only the width.
                    if (uploadedImage.Width > MaxWidth)
                    {
                        _lblWarning.Text = String.Format("Image too wide (max. size {0} pix)!", MaxWidth);
                        _lblWarning.Visible = true;
                        return false;
                    }
                    if (uploadedImage.Height > MaxHeight)
                    {
                        _lblWarning.Text = String.Format("Image too high (max. size {0} pix)!", MaxHeight);
                        _lblWarning.Visible = true;
                        return false;
                    }
                    // The saved extension follows the detected format, not the uploaded name, so a
                    // PNG uploaded as "photo.jpg" is stored with the PNG extension.
                    if (uploadedImage.RawFormat.Guid == System.Drawing.Imaging.ImageFormat.Gif.Guid)
                    {
                        extension = Consts._c_GIF_FilenameExtension;
                    }
                    else if (uploadedImage.RawFormat.Guid == System.Drawing.Imaging.ImageFormat.Png.Guid)
                    {
                        extension = Consts._c_PNG_FilenameExtension;
                    }
                    else if (uploadedImage.RawFormat.Guid == System.Drawing.Imaging.ImageFormat.Jpeg.Guid)
                        extension = Consts._c_JPG_FilenameExtension;
                    else extension = ".unknown";

                }
                catch
                {
                    _lblWarning.Text = "File is not valid jpeg, gif, png image. Try another one.";
                    _lblWarning.Visible = true;
                    return false;
                }
                //save the file
                string relPhotosDirectory;
                // Uses the module setting for the photos directory when it exists and is not
                // empty; otherwise uses the default directory constant.
                if (Settings[ZalneLix.CB.Store.Utilities.StoreConsts._c_Settings_StoreImagesPhotosDirectory] != null 
                    && Settings[ZalneLix.CB.Store.Utilities.StoreConsts._c_Settings_StoreImagesPhotosDirectory].ToString() != string.Empty)
                    relPhotosDirectory = Settings[ZalneLix.CB.Store.Utilities.StoreConsts._c_Settings_StoreImagesPhotosDirectory].ToString();
                else
                    relPhotosDirectory = Consts._c_DefaultPhotosDirectory;

                string picturesFolder = DotNetNuke.Common.Globals.GetHostPortalSettings().HomeDirectoryMapPath + relPhotosDirectory + @"\";

                picturesFolder = MediaUtils.ReturnProductsImagesDirectoryUploadFolder(this.PortalId);

                // One file per article, for example article 42 with a png gives "product_42.png";
                // a new article (-1) gets a name with a unique suffix, such as "product_<guid>.png".
                string fileName = "product_" + ArticleId + extension;
                if (ArticleId == -1)
                    fileName = "product_" + Guid.NewGuid().ToString("N") + extension;

                // Creates the target folder on the first upload.
                if (!System.IO.Directory.Exists(picturesFolder))
                    System.IO.Directory.CreateDirectory(picturesFolder);

                //delete old file if exists before saving new one
                if (picturesFolder + fileName != "" && System.IO.File.Exists(picturesFolder + fileName)) System.IO.File.Delete(picturesFolder + fileName);
                // Names depend only on the article id and the extension, so uploading the same
                // format again for an article replaces its earlier image.
                _cmdBrowseAdsImage.PostedFile.SaveAs(picturesFolder + fileName);
                string pictureFileName = picturesFolder + fileName;
                //generate thumbnail
                string fileNameThumb;
                if (ThumbnailNeeded)
                {
                    // Inserts "_thumb" before the extension and lowercases the extension, so
                    // "...\product_42.png" becomes "...\product_42_thumb.png".
                    fileNameThumb = (pictureFileName).Replace(System.IO.Path.GetExtension(pictureFileName), "")
                        + "_thumb" + System.IO.Path.GetExtension(pictureFileName).ToLower();
                    //delete old file if exists before saving new one
                    if (fileNameThumb != "" && System.IO.File.Exists(fileNameThumb)) System.IO.File.Delete(fileNameThumb);
                    // The full image is copied first, and then the copy is resized in place by
                    // MediaUtils.ResizeImage with 80 and 60 as the size arguments.
                    System.IO.File.Copy(pictureFileName, fileNameThumb, true);
                    MediaUtils.ResizeImage(fileNameThumb, 80, 60, false);

                    // ThumbnailImageFileName changes only when a thumbnail is made; otherwise it
                    // keeps its previous value.
                    ThumbnailImageFileName = fileNameThumb;
                }
                ImageFileName = pictureFileName;
            }
            return true;
        }
    }
}
