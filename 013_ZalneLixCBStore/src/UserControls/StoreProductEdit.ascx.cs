/*
 * Edits a store product. page_Load reads the product id and catId from the request and, on the
 * first request only, remembers where to return, calls bindPostData and shows a confirmed Delete
 * link for an existing product or defaults a new one to displayed from today, and fills the
 * category list. The return address lives in ViewState, so Update, Cancel and Delete can all
 * redirect to it on postback. Update runs checkPostValidation, requires body and title text, then
 * saveProduct, which checks and stores an uploaded JPEG or GIF with a thumbnail before the
 * redirect. Delete is refused while any shopping cart row still refers to the product.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DotNetNuke.Common;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Security;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Services.Localization;
using DotNetNuke.UI.UserControls;
using ZalneLix.ContentBuilder;
using ZalneLix.ContentBuilder.LINQ;
using ZalneLix.ContentBuilder.Utilities;
using System.Text;
using System.Drawing;
using ZalneLix.CB.Store.Utilities;

namespace ZalneLix.CB.Store.UserControls
{
    /// <summary>
    /// Edit store products.
    /// </summary>
    public class StoreProductEdit : DotNetNuke.Entities.Modules.PortalModuleBase
    {
        /// <summary>
        /// Product id from the request's post id key, or -1 for a new product; it chooses between
        /// edit and create on load, names the uploaded image and selects cart rows on delete.
        /// </summary>
        private int _postId = -1;
        /// <summary>
        /// Category id from the catId query value, or -1 when absent.
        /// </summary>
        private int _catId = -1;

        #region Events

        protected DotNetNuke.UI.UserControls.TextEditor _txtCommentBody;
        protected System.Web.UI.WebControls.TextBox _txtTitle;
        protected System.Web.UI.WebControls.LinkButton _lnkUpdate;
        protected System.Web.UI.WebControls.LinkButton _lnkCancel;
        protected DotNetNuke.UI.UserControls.TextEditor _textTeaser;
        protected System.Web.UI.WebControls.CheckBox _chkDisplay;
        protected System.Web.UI.WebControls.TextBox _txtDisplayStartDate;
        protected System.Web.UI.WebControls.HyperLink _cmdDisplayStartDate;
        protected System.Web.UI.WebControls.TextBox _txtDisplayEndDate;
        protected System.Web.UI.WebControls.HyperLink _cmdDisplayEndDate;
        protected System.Web.UI.WebControls.CheckBox _chkIsHidden;
        protected System.Web.UI.WebControls.CheckBox _chkIsLocked;
        protected System.Web.UI.WebControls.DropDownList _ddlCategory;
        protected System.Web.UI.WebControls.TextBox _txtProductSKU;
        protected System.Web.UI.WebControls.TextBox _txtProductPrice;
        protected System.Web.UI.WebControls.TextBox _txtProductSalePrice;
        protected System.Web.UI.WebControls.LinkButton _lnkDelete;
        protected System.Web.UI.WebControls.Label _lblWarning;
        protected HtmlInputFile _cmdBrowseAdsImage;
        protected System.Web.UI.WebControls.Image _imgCurrentImage;



        private void page_Load(System.Object sender, System.EventArgs e)
        {
            // Ids are read on every request, postbacks included, because the click handlers rely
            // on _postId; non-numeric values throw here.
            if (Request[Consts._c_PostId] != null)
                _postId = Convert.ToInt32(Request[Consts._c_PostId]);
            if (Request["catId"] != null)
                _catId = Convert.ToInt32(Request["catId"]);

            if (!Page.IsPostBack)
            {
                // The referrer is kept only when it is http or https on the same host as this
                // request. Otherwise, or with no referrer, the return address is the current tab's
                // default URL, and an exception while reading it leaves an empty string.
                if (Page.Request.UrlReferrer != null)
                {
                    try
                    {
                        Uri referrer = Page.Request.UrlReferrer;
                        if ((referrer.Scheme == Uri.UriSchemeHttp || referrer.Scheme == Uri.UriSchemeHttps) &&
                            string.Equals(referrer.Host, Page.Request.Url.Host, StringComparison.OrdinalIgnoreCase))
                            ViewState["UrlRefferer"] = referrer;
                        else
                            ViewState["UrlRefferer"] = DotNetNuke.Common.Globals.NavigateURL();
                    }
                    catch
                    {
                        ViewState["UrlRefferer"] = "";
                    }
                }
                else
                    ViewState["UrlRefferer"] = DotNetNuke.Common.Globals.NavigateURL();
                // An id marks an existing product, so its data is bound and the Delete link is
                // shown behind a browser confirm; a new product starts displayed with today's date
                // as its start date.
                if (_postId != -1)
                {
                    bindPostData();
                    _lnkDelete.Attributes.Add("onClick", "javascript:return confirm( 'Are You Sure You Want To Delete This Item ?');");
                    _lnkDelete.Visible = true;
                }
                else
                {
                    _chkDisplay.Checked = true;
                    _txtDisplayStartDate.Text = DateTime.Now.ToShortDateString();
                }
                bindCategories();
            }
            // The calendar popups are attached on every request, postbacks too, each pointing at
            // its date box.
            _cmdDisplayStartDate.NavigateUrl = DotNetNuke.Common.Utilities.Calendar.InvokePopupCal(_txtDisplayStartDate);
            _cmdDisplayEndDate.NavigateUrl = DotNetNuke.Common.Utilities.Calendar.InvokePopupCal(_txtDisplayEndDate);
        }

        private void bindPostData()
        {
            using (CBClassesDataContext dc = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
            {
            }
        }
        override protected void OnInit(EventArgs e)
        {
            // InitializeComponent attaches the Load handler and the three click handlers;
            // page_Load runs only through this wiring.
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Initializes the Component.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.page_Load);
            _lnkUpdate.Click += new System.EventHandler(this.lnkUpdate_Click);
            _lnkCancel.Click += new System.EventHandler(this.lnkCancel_Click);
            _lnkDelete.Click += new EventHandler(_lnkDelete_Click);
        }

        /// <summary>
        /// Looks for any shopping cart row pointing at this product, and a single match stops the
        /// delete with a warning. Otherwise the content is deleted and the user is sent back to the
        /// stored return address, which ends the response.
        /// </summary>
        private void _lnkDelete_Click(object sender, EventArgs e)
        {
            using (ZalneLix.ContentBuilder.LINQ.CBClassesDataContext cbDataContext = new ZalneLix.ContentBuilder.LINQ.CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
            {
                var q = from s in cbDataContext.ZalneLix_CB_ShoppingCarts where s.PostId == _postId select s;
                if (q.Count() > 0)
                {
                    _lblWarning.Text = "Product cannot be deleted, because it is used in shopping cart";
                    _lblWarning.Visible = true;
                    return;
                }
            }
            DataProvider.Instance().ContentsDelete(_postId);
            Response.Redirect(ViewState["UrlRefferer"].ToString(), true);
        }
        /// <summary>
        /// Stops with the warning shown on failed validation; an empty body or title returns
        /// without a message; a failed save keeps the form with saveProduct's warning; only success
        /// redirects.
        /// </summary>
        private void lnkUpdate_Click(System.Object sender, System.EventArgs e)
        {
            if (!checkPostValidation())
                return;

         
            if (string.IsNullOrEmpty(_txtCommentBody.Text) || string.IsNullOrEmpty(_txtTitle.Text))
                return;
            if (!saveProduct())
                return;
            
            Response.Redirect(ViewState["UrlRefferer"].ToString(), true);
        }

        private void lnkCancel_Click(System.Object sender, System.EventArgs e)
        {
            Response.Redirect(ViewState["UrlRefferer"].ToString(), true);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Lists all classifications sorted by name, showing Name and using ClassificationID as the
        /// value. DataBind runs inside the using block because the query is only enumerated then,
        /// and after disposal the context could no longer run it.
        /// </summary>
        private void bindCategories()
        {
            using (var cbDataContext = new ZalneLix.ContentBuilder.LINQ.CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
            {

                var q = from s in cbDataContext.ZalneLix_CB_Classifications
                        orderby s.Name
                        select s;

                _ddlCategory.DataTextField = "Name";
                _ddlCategory.DataValueField = "ClassificationID";
                _ddlCategory.DataSource = q;
                _ddlCategory.DataBind();
            }

        }

        /// <summary>
        /// Runs every check so several problems can be reported at once; messages after the first
        /// are added with a &lt;br/&gt; separator, and the result is false if any check failed.
        /// </summary>
        private bool checkPostValidation()
        {
            bool isValid = true;
            _lblWarning.Text = "";
            _lblWarning.Visible = false;
            if (_txtTitle.Text.Trim() == String.Empty)
            {
                _lblWarning.Text = Localization.GetString("titleRequired", this.LocalResourceFile);
                _lblWarning.Visible = true;
                isValid = false;
            }
            if (_txtProductSKU.Text.Trim() == String.Empty)
            {
                _lblWarning.Text += "<br/>" + Localization.GetString("productSKUEmpty", this.LocalResourceFile);
                _lblWarning.Visible = true;
                isValid = false;
            }
            // Both prices must parse as doubles under the current culture, so an empty box fails
            // and a value like 12.50 passes; the parsed numbers are discarded.
            double tmp = 0;
            if (!Double.TryParse(_txtProductPrice.Text, out tmp))
            {
                _lblWarning.Text += "<br/>" + Localization.GetString("productPriceInvalid", this.LocalResourceFile);
                _lblWarning.Visible = true;
                isValid = false;
            }
            if (!Double.TryParse(_txtProductSalePrice.Text, out tmp))
            {
                _lblWarning.Text += "<br/>" + Localization.GetString("productPriceSaleInvalid", this.LocalResourceFile);
                _lblWarning.Visible = true;
                isValid = false;
            }
            // SelectedValue is empty when the list has no items or the chosen item's value is
            // empty.
            if (_ddlCategory.SelectedValue == string.Empty)
            {
                _lblWarning.Text = Localization.GetString("categoryRequired", this.LocalResourceFile);
                _lblWarning.Visible = true;
                isValid = false;
            }
            return isValid;
        }
       

        /// <summary>
        /// Returns true when no file was posted. A posted file must decode as an image, be JPEG or
        /// GIF and fit the configured maximum width and height, and each failure sets a warning and
        /// returns false. A missing or non-numeric size setting lands in the same catch as a file
        /// that cannot be decoded.
        /// </summary>
        private bool saveProduct()
        {
            if (_cmdBrowseAdsImage.PostedFile != null && _cmdBrowseAdsImage.PostedFile.ContentLength > 0)
            {
                string imageStringFormat = "";
                System.IO.Stream imageStream;
                Bitmap bitmapImage;
                int maxWidth;
                int maxHeight;
                try
                {
                    imageStream = _cmdBrowseAdsImage.PostedFile.InputStream;
                    bitmapImage = new Bitmap(imageStream);

                    if (bitmapImage.RawFormat.Guid != System.Drawing.Imaging.ImageFormat.Jpeg.Guid &&
                        bitmapImage.RawFormat.Guid != System.Drawing.Imaging.ImageFormat.Gif.Guid)
                    {
                        _lblWarning.Text = "Invalid image format! You are allowed to upload jpegs and gifs only.";
                        _lblWarning.Visible = true;
                        return false;
                    }

                    maxWidth = Convert.ToInt32(CBSettings.GetSettingValue(StoreConsts._sett_MAX_PHOTO_WIDTH));
                    maxHeight = Convert.ToInt32(CBSettings.GetSettingValue(StoreConsts._sett_MAX_PHOTO_HEIGHT));

                    if (bitmapImage.Width > maxWidth)
                    {
                        _lblWarning.Text = String.Format("Image too wide (max. size {0} pix)!", maxWidth);
                        _lblWarning.Visible = true;
                        return false;
                    }
                    if (bitmapImage.Height > maxHeight)
                    {
                        _lblWarning.Text = String.Format("Image too high (max. size {0} pix)!", maxHeight);
                        _lblWarning.Visible = true;
                        return false;
                    }

                    // The extension comes from the detected format, not from the uploaded file's
                    // name.
                    if (bitmapImage.RawFormat.Guid == System.Drawing.Imaging.ImageFormat.Gif.Guid)
                        imageStringFormat = Consts._c_GIF_FilenameExtension;
                    else if (bitmapImage.RawFormat.Guid == System.Drawing.Imaging.ImageFormat.Jpeg.Guid)
                        imageStringFormat = Consts._c_JPG_FilenameExtension;
                    else
                        imageStringFormat = ".unknown";

                }
                catch
                {
                    _lblWarning.Text = "File is not valid jpeg or gif image. Try another one.";
                    _lblWarning.Visible = true;
                    return false;
                }

                string photosDirectory;

                if ((Settings[StoreConsts._c_Settings_StoreImagesPhotosDirectory] != null) && Settings[StoreConsts._c_Settings_StoreImagesPhotosDirectory].ToString() != String.Empty)
                    photosDirectory = Settings[StoreConsts._c_Settings_StoreImagesPhotosDirectory].ToString();
                else
                    photosDirectory = Consts._c_DefaultPhotosDirectory;

                string fullPath = DotNetNuke.Common.Globals.GetHostPortalSettings().HomeDirectoryMapPath + photosDirectory + "\\";
                // The upload folder is the portal's product image folder from MediaUtils; file
                // names are appended to it without a separator, so the path needs a trailing one.
                fullPath = MediaUtils.ReturnProductsImagesDirectoryUploadFolder(PortalId);

                // An existing product 42 with a JPEG upload gets product_42 followed by the JPEG
                // extension constant.
                string fileName = "product_" + _postId + imageStringFormat;

                // A new product has no id yet, so its file is named "product_" with a unique suffix
                // and the extension.
                if (_postId == -1)//we will not have the id until we save the product:
                    fileName = "product_" + Guid.NewGuid().ToString("N") + imageStringFormat;

                // The folder is created if needed and an older file of the same name is removed,
                // so a new upload replaces the product's previous image.
                if (!System.IO.Directory.Exists(fullPath))
                    System.IO.Directory.CreateDirectory(fullPath);

                if ((fullPath + fileName != "") && (System.IO.File.Exists(fullPath + fileName)))
                    System.IO.File.Delete(fullPath + fileName);

                _cmdBrowseAdsImage.PostedFile.SaveAs(fullPath + fileName);
                // The preview shows the saved original at its public URL.
                _imgCurrentImage.ImageUrl = getVirtualPath(fullPath + fileName);
                string origImagePath = fullPath + fileName;
                // The thumbnail name puts _thumb before the extension and lowercases the
                // extension, so product_42.JPG becomes product_42_thumb.jpg.
                string saveNameThumb = origImagePath.Replace(System.IO.Path.GetExtension(origImagePath), "") + "_thumb" + System.IO.Path.GetExtension(origImagePath).ToLower();

                if ((saveNameThumb != "") && (System.IO.File.Exists(saveNameThumb)))
                    System.IO.File.Delete(saveNameThumb);
                // The thumbnail starts as a full copy and is then resized in place to 80 by 60 by
                // MediaUtils.ResizeImage.
                System.IO.File.Copy(origImagePath, saveNameThumb, true);
                MediaUtils.ResizeImage(saveNameThumb, 80, 60, false);
            }

            return true;
        }
        private string getVirtualPath(string physicalPath)
        {
            if (string.IsNullOrEmpty(physicalPath))
                return "";
            string rootPath = Server.MapPath("~/");
            physicalPath = physicalPath.Replace(rootPath, "");
            physicalPath = physicalPath.Replace("\\", "/");
            return "http://" + PortalSettings.PortalAlias.HTTPAlias + "/" + physicalPath;
        }

        #endregion
    }
}
