/*
 * Lists the files attached to one article in a grid and lets the user create, edit or delete them
 * through a panel on the same control. The article id is read from the request on every load, and
 * bindData refills the grid from the data provider after each change. The session key "FileId"
 * carries the record being edited from the edit command to save or cancel; null means a new
 * record. Saving writes the record first and then, if a file was uploaded, turns it into a
 * fullscreen copy and a thumbnail named from article id and record id.
 */
using System;
using System.Linq;
using System.Data;
using System.Drawing.Imaging;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DotNetNuke;
using DotNetNuke.Common;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Users;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Services.Localization;
using DotNetNuke.UI.Skins;
using DotNetNuke.UI.Skins.Controls;
using ZalneLix.ContentBuilder.BAL;
using ZalneLix.ContentBuilder.Utilities;

namespace ZalneLix.ContentBuilder.UserControls
{
    public partial class CB_Photos : PortalModuleBase
    {
        /// <summary>
        /// Stays -1 when the request has no ArticleID, and that -1 is then used both to query files
        /// and as the ArticleId of new records.
        /// </summary>
        private Int32 _ArticleID = -1;

        /// <summary>
        /// Controls weather or not the return link is visible
        /// </summary>
        public Boolean ShowReturnLink
        {
            // Write-only; it just toggles the return link control.
            set
            {
                _lnkReturn.Visible = value;
            }
        }
        
        #region Event handlers

        private void page_Load(Object sender, System.EventArgs e)
        {
            try
            {
                
                // Request.Params searches query string, form, cookies and server variables; a
                // non-numeric value makes Int32.Parse throw, which the outer catch hands to the
                // module load exception handler.
                if (Request.Params["ArticleID"] != null)
                {
                    _ArticleID = Int32.Parse(Request.Params["ArticleID"]);
                }
                

                // Labels, grid and referrer are set only on the first request; on postbacks they
                // survive in ViewState and the handlers rebind the grid themselves.
                if (!this.Page.IsPostBack)
                {     
                    loadFromResources();

                    bindData();

                    //get the page we came from
                    try
                    {
                        // UrlReferrer is null when the browser sends no Referer header, so
                        // ToString throws and the catch stores an empty string instead.
                        this.ViewState["UrlReferrer"] = Request.UrlReferrer.ToString();
                    }
                    catch
                    {
                        this.ViewState["UrlReferrer"] = "";
                    }
                }
                
              
                          
                
            }
            catch (Exception exc) //Module failed to load
            {
                Exceptions.ProcessModuleLoadException(this, exc);
            }
        }

        /// <summary>
        /// Reads every file row for the current _ArticleID into a DataTable and binds its default
        /// view, so the grid shows what is stored after a save, delete or cancel.
        /// </summary>
        private void bindData()
        {
            IDataReader _DataReader = DataProvider.Instance().ZalneLix_CB_FilesGetAll_ByArticle(_ArticleID);
            DataTable _dtDataTable = Globals.ConvertDataReaderToDataTable(_DataReader);
            _gdvCB_Photos.DataSource = _dtDataTable.DefaultView;
            _gdvCB_Photos.DataBind();
        }

        #region Web Form Designer generated code
        /// <summary>
        /// Handlers are wired here, before Load fires, so page_Load and the button events run on
        /// this request.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            base.OnInit(e);
            InitializeComponent();
        }

        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.page_Load);
            _gdvCB_Photos.RowCommand += new GridViewCommandEventHandler(_gdvCB_Photos_RowCommand);
            _btnCreatePhoto.Click += new EventHandler(_btnCreatePhoto_Click);
            _btnSave.Click += new EventHandler(_btnSave_Click);
            _btnCancel.Click += new EventHandler(_btnCancel_Click);
            _gdvCB_Photos.RowDataBound += new GridViewRowEventHandler(_gdvCB_Photos_RowDataBound);
            _lnkReturn.Click += new EventHandler(_lnkReturn_Click);
        }

        /// <summary>
        /// If the ViewState entry is absent, ToString throws and the catch sends the user to the
        /// module's own tab instead.
        /// </summary>
        void _lnkReturn_Click(object sender, EventArgs e)
        {
            try
            {
                Response.Redirect(
                    this.ViewState["UrlReferrer"].ToString());
            }
            catch
            {
                Response.Redirect(Globals.NavigateURL(this.TabId));
            }
        }

        /// <summary>
        /// Adds a client-side confirm to each data row's delete link; returning false from onClick
        /// stops the postback, so the PhotoDelete command never reaches the server.
        /// </summary>
        void _gdvCB_Photos_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {

                LinkButton cmdDelete =
                    (LinkButton)e.Row.FindControl("_btnPhotoDelete");
                if (cmdDelete != null)
                {

                    cmdDelete.Attributes.Add("onClick",
                        "javascript:return confirm( '" + Localization.GetString("DeleteItem.Text") + "');");
                }
            }
        }

        /// <summary>
        /// Clearing the session key means the next save takes the create path rather than updating
        /// the last edited record.
        /// </summary>
        void _btnCancel_Click(object sender, EventArgs e)
        {
            bindData();
            _pnlCreateEditPhoto.Visible = false;
            Session["FileId"] = null;
        }

        /// <summary>
        /// A blank or whitespace-only title stops the save with a warning; otherwise a null session
        /// key creates a record and a set key updates that record.
        /// </summary>
        void _btnSave_Click(object sender, EventArgs e)
        {
            loadFromResources();

            if (_txtPhotoTitle.Text.Trim() != "")
            {
                try
                {
                    Int32 _fileId = -1;
                    if (Session["FileId"] != null)
                    {
                        _fileId = System.Convert.ToInt32(Session["FileId"]);
                    }

                    string fileName = string.Empty;

                    if (filePhoto1.HasFile)
                    {
                        // Path.GetFileName drops any client directory part, so "C:\pics\cat.jpg"
                        // is stored as "cat.jpg".
                        fileName = Path.GetFileName(filePhoto1.FileName);
                    }

                    ZalneLix_CB_FilesController _controller =
                        new ZalneLix_CB_FilesController();
                    
                    if (_fileId == -1)
                    {
                        ZalneLix_CB_FilesInfo _objInfo = new ZalneLix_CB_FilesInfo
                        {
                            Title = _txtPhotoTitle.Text,
                            Description = _txtPhotoDescription.Text,
                            IsApproved = _chkPhotoApproved.Checked,
                            Filename = fileName,
                            DateAdded = DateTime.Now,
                            DateUpdated = DateTime.Now,
                            ViewCount = 0,
                            CreatedBy = UserInfo.UserID,
                            UserId = UserInfo.UserID,
                            ArticleId = _ArticleID,
                            ContentLength = 0,

                        };

                        // Add returns the new record id, which saveFile needs to name the image
                        // copies.
                        _fileId = _controller.Add(_objInfo);
                    }
                    else
                    {
                        ZalneLix_CB_FilesInfo _objInfo = _controller.GetItem(_fileId);
                        _objInfo.Title = _txtPhotoTitle.Text;
                        _objInfo.Description = _txtPhotoDescription.Text;
                        _objInfo.IsApproved = _chkPhotoApproved.Checked;
                        // Without a new upload the stored filename is kept, so editing only text
                        // leaves the existing image reference intact.
                        if (filePhoto1.HasFile)
                        {
                            _objInfo.Filename = fileName;
                        }
                        _objInfo.DateUpdated = DateTime.Now;

                        _controller.Update(_objInfo);
                    }

                    // The file is processed after the record is written because its names use the
                    // record id; if saveFile throws, the record change is already stored and the
                    // catch below reports the error.
                    if (filePhoto1.HasFile)
                    {
                        saveFile(filePhoto1, _fileId);
                    }

                    bindData();
                    _pnlCreateEditPhoto.Visible = false;
                    Session["FileId"] = null;

                }
                catch (Exception exc)
                {
                    Exceptions.LogException(exc);
                    Skin.AddModuleMessage(this, exc.Message, ModuleMessage.ModuleMessageType.RedError);
                }
            }
            else
            {
                string _strMessage = Localization.GetString("InvalidForm.Text", LocalResourceFile);
                Skin.AddModuleMessage(this, _strMessage, ModuleMessage.ModuleMessageType.YellowWarning);
            }

        }

        /// <summary>
        /// Example: article 12, record 34, upload "cat.JPG" gives the final name "12_34.JPG"
        /// (Path.GetExtension keeps the dot and the case) and a temporary "&lt;guid&gt;_cat.JPG" in
        /// the fullscreen folder.
        /// </summary>
        private void saveFile(FileUpload fileUpload, Int32 pFileId)
        {
            //files are saved articleid_fileid.ext
            string fileNameEnh = _ArticleID + "_" + pFileId + Path.GetExtension(fileUpload.FileName);
            // The GUID prefix keeps two uploads with the same name from overwriting each other's
            // temporary file.
            string nameWithGuid = Guid.NewGuid() + "_" + Path.GetFileName(fileUpload.FileName);

            string file = Utils.ReturnPhotoFullscreenImagePath() + nameWithGuid;

            try
            {
                string folderFullImages = Utils.ReturnPhotoFullscreenImagePath();
                string folderThumbs = Utils.ReturnPhotoThumbnailsImagePath();
                if (!Directory.Exists(folderFullImages))
                {
                    Directory.CreateDirectory(folderFullImages);
                }

                
                if (!Directory.Exists(folderThumbs))
                {
                    Directory.CreateDirectory(folderThumbs);
                }

                // The raw upload lands in the fullscreen folder under its temporary name and
                // serves as the source for both resized copies.
                fileUpload.SaveAs(file);

                folderFullImages = folderFullImages + fileNameEnh;
                folderThumbs = folderThumbs + fileNameEnh;
                    
                    
                // A setting whose value is not numeric makes Convert.ToInt32 throw, which the save
                // handler logs and shows as an error.
                int imageGalleryThumbWidth = Convert.ToInt32(CBSettings.GetSettingValue("ThumbImageGalleryMaxWidth"));
                int imageGalleryThumbHeight = Convert.ToInt32(CBSettings.GetSettingValue("ThumbImageGalleryMaxHeight"));
                    
                int imageGalleryWidth = Convert.ToInt32(CBSettings.GetSettingValue("ImageGalleryMaxWidth"));
                int imageGalleryHeight = Convert.ToInt32(CBSettings.GetSettingValue("ImageGalleryMaxHeight"));

                // The first argument is the destination and the second the source, so both copies
                // are produced from the same temporary upload.
                MediaUtils.ResizeImage(folderFullImages, file, imageGalleryWidth, imageGalleryHeight, true);
                MediaUtils.ResizeImage(folderThumbs, file, imageGalleryThumbWidth, imageGalleryThumbHeight, true);
            }
            finally
            {
                // Runs even when resizing fails, so the temporary upload does not stay behind next
                // to the id-named images.
                if (File.Exists(file))
                {
                    File.Delete(file);
                }
            }
                
        }

        /// <summary>
        /// Empties the form and clears the session key so the following save adds a new record.
        /// </summary>
        void _btnCreatePhoto_Click(object sender, EventArgs e)
        {
            try
            {
                _pnlCreateEditPhoto.Visible = true;
                _txtPhotoTitle.Text = String.Empty;
                _txtPhotoDescription.Text = String.Empty;
                _chkPhotoApproved.Checked = false;
                
                loadFromResources();
                Session["FileId"] = null;
                
            }
            catch (Exception exc)
            {
                Exceptions.LogException(exc);
                Skin.AddModuleMessage(this, exc.Message, ModuleMessage.ModuleMessageType.RedError);
            }
        }

        
        /// <summary>
        /// The command argument is parsed as a record id before the command name is checked; names
        /// other than the two below do nothing further.
        /// </summary>
        void _gdvCB_Photos_RowCommand(Object sender, GridViewCommandEventArgs e)
        {
            try
            {
                ZalneLix_CB_FilesController _controller = 
                    new ZalneLix_CB_FilesController();
                
                int id = int.Parse(e.CommandArgument.ToString());

                switch (e.CommandName)
                {
                    
                    //Edit
                    case "PhotoEdit":

                        loadFromResources();

                        // Remembers the record being edited so the save handler updates it instead
                        // of adding one.
                        Session["FileId"] = id;

                        ZalneLix_CB_FilesInfo _objInfo =
                            _controller.GetItem(id);

                        _txtPhotoTitle.Text = _objInfo.Title;
                        _txtPhotoDescription.Text = _objInfo.Description;
                        _chkPhotoApproved.Checked = _objInfo.IsApproved;

                        _pnlCreateEditPhoto.Visible = true;

                        break;
                    //Delete
                    case "PhotoDelete":
                        // This handler removes only the database row; it does nothing with the
                        // image files on disk.
                        DataProvider.Instance().ZalneLix_CB_FilesDelete(id);
                        bindData();

                        break;
                }

            }
            catch (Exception exc)
            {
                Exceptions.ProcessPageLoadException(exc);
            }
        }

        #endregion 

        #endregion

        #region Optional Interfaces

        /// <summary>
        /// Sets the three button captions from the control's resource file; it is called on first
        /// load and again by the handlers that show the panel.
        /// </summary>
        private void loadFromResources()
        {
            _btnCreatePhoto.Text = Localization.GetString("_btnCreatePhoto.Text", LocalResourceFile);
            _btnCancel.Text = Localization.GetString("_btnCancel.Text", LocalResourceFile);
            _btnSave.Text = Localization.GetString("_btnSave.Text", LocalResourceFile);
        }

        /// <summary>
        /// Builds the same articleid_fileid.ext name that saveFile writes and returns the
        /// thumbnail's virtual path, so FileId "34" and FileName "cat.jpg" under article 12 give
        /// the thumbnail folder plus "12_34.jpg". It is protected so the control's markup can call
        /// it.
        /// </summary>
        protected String ReturnPhotoPath(String FileId, String FileName)
        {
            String fileNameEnh = _ArticleID + "_" + FileId + Path.GetExtension(FileName);
            string _ThumbsPath = Utils.ReturnPhotoFullscreenImagePath();
            string _ThumbsPathThumbs = Utils.ReturnPhotoThumbnailsImagePath();


            return Utils.GetVirtualPath(_ThumbsPathThumbs + fileNameEnh);
        }

        #endregion
    }
}
