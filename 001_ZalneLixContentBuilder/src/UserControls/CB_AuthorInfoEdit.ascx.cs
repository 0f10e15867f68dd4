/*
 * A DotNetNuke module control for editing one author record, which it picks by the AuthorID query
 * parameter. Page_Load parses the id on every request; only on the first load does it fill the
 * form and remember a referrer from the same host. On Update, AddUpdateAuthor re-reads the record
 * to choose between adding and updating, checks any uploaded photo and saves it under the host
 * portal's photo folder. The photo's name is stored on the record. Cancel goes back to the stored
 * referrer or to the module's tab, and Delete removes the record by the parsed id.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Web.UI.WebControls;
using DotNetNuke;
using DotNetNuke.Common;
using DotNetNuke.Security;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Entities.Modules.Actions;
using DotNetNuke.UI.UserControls;
using DotNetNuke.UI.Skins;
using DotNetNuke.UI.Skins.Controls;
using System.ComponentModel;

using ZalneLix.ContentBuilder.BAL;

namespace ZalneLix.ContentBuilder.UserControls
{
    public class CB_AuthorInfoEdit : DotNetNuke.Entities.Modules.PortalModuleBase
    {
        #region private variables
        /// <summary>
        /// -1 means no AuthorID was given. Page_Load sets this on every request, including
        /// postbacks, because fields do not survive between requests and the click handlers depend
        /// on it.
        /// </summary>
        private int _ItemId = -1;
        /// <summary>
        /// GetAuthorData sets this on first load, and AddUpdateAuthor sets it again on each save
        /// from whether the record exists. The value at save time decides between Add and Update.
        /// </summary>
        private bool _AddMode = true;

        #endregion

        #region Controls

        protected System.Web.UI.WebControls.TextBox txtFirstName;
        protected System.Web.UI.WebControls.TextBox txtLastName;
        protected System.Web.UI.WebControls.TextBox txtHomePage;
        protected System.Web.UI.WebControls.TextBox txtEmail;
        protected System.Web.UI.WebControls.RegularExpressionValidator regexpEmail;

        protected DotNetNuke.UI.UserControls.TextEditor textDescription;

        protected System.Web.UI.WebControls.LinkButton cmdCancel;
        protected System.Web.UI.WebControls.LinkButton cmdUpdate;
        /// <summary>
        /// Plain HTML file input for the author's photo; AddUpdateAuthor reads its PostedFile.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputFile cmdBrowse;
        protected System.Web.UI.WebControls.LinkButton btnDelete;
        protected DotNetNuke.UI.UserControls.TextEditor textShortBiography;
        protected System.Web.UI.WebControls.Label lblEditorNote;
        protected System.Web.UI.WebControls.Label lblUpload;
        #endregion

        #region Event Handlers
        private void Page_Load(object sender, System.EventArgs e)
        {
            // If the user dismisses the confirm dialog, it returns false, which stops the
            // postback, so btnDelete_Click never runs.
            btnDelete.Attributes.Add("onClick", "javascript:return confirm( 'Are You Sure You Want To Delete This Item ?');");

            if (Request.Params["AuthorID"] != null)
            {
                // A non-numeric value such as "abc" makes Int32.Parse throw, and nothing here
                // catches it.
                _ItemId = Int32.Parse(Request.Params["AuthorID"]);
            }
            // The form is filled only on the first request. On postbacks the controls keep the
            // posted values, and reloading them here would overwrite the user's edits before
            // cmdUpdate_Click reads them.
            if (!(IsPostBack))
            {
                GetAuthorData();

                textDescription.Width = Unit.Parse("760px");

                try
                {
                    Uri referrer = Request.UrlReferrer;
                    // The referrer is kept only when its host matches this request's host,
                    // ignoring case. A referrer from another host is stored as "", so Cancel falls
                    // back to the tab URL.
                    if (referrer != null && string.Equals(referrer.Host, Request.Url.Host, StringComparison.OrdinalIgnoreCase))
                    {
                        ViewState["UrlReferrer"] = referrer.ToString();
                    }
                    else
                    {
                        ViewState["UrlReferrer"] = "";
                    }
                }
                catch
                {
                    // Any failure while reading the referrer is treated as having no referrer.
                    ViewState["UrlReferrer"] = "";
                }
            }
        }
        #endregion

        #region Web Form Designer generated code

        override protected void OnInit(EventArgs e)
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
            this.cmdUpdate.Click += new System.EventHandler(this.cmdUpdate_Click);
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);

        }
        #endregion

        /// <summary>
        /// Runs only when the page validators, such as regexpEmail, pass. It redirects only when
        /// AddUpdateAuthor returns true; on false, the warning that method added stays on the page.
        /// Exceptions are logged and shown as a red module message.
        /// </summary>
        private void cmdUpdate_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    if (AddUpdateAuthor())
                    {
                        Session["SelectedTab"] = "tabAuthors";
                        Response.Redirect(Globals.NavigateURL());
                    }
                }
                catch (Exception exc)
                {
                    Exceptions.LogException(exc);
                    Skin.AddModuleMessage(this, exc.Message, ModuleMessage.ModuleMessageType.RedError);
                }
            }
        }

        /// <summary>
        /// Returns false, after adding a yellow warning, when the uploaded file is rejected.
        /// Returns true after the record is added or updated. A null result from GetItem, which
        /// includes the id -1 case, puts it in add mode with a fresh object.
        /// </summary>
        private bool AddUpdateAuthor()
        {
            ZalneLix_CB_AuthorInfoController authorcontroller = new ZalneLix_CB_AuthorInfoController();

            ZalneLix_CB_AuthorInfoInfo author = authorcontroller.GetItem(_ItemId);
            _AddMode = author == null;

            if (author == null)
            {
                author = new ZalneLix_CB_AuthorInfoInfo();
            }

            // Read before PhotoFilePath is overwritten below. It is later used to delete the old
            // file when a new photo is saved, or to restore the path when no file was chosen.
            string previousPhotoFilePath = author.PhotoFilePath;

            author.FirstName = txtFirstName.Text;
            author.LastName = txtLastName.Text;
            // A provisional value only. It is replaced by the generated file name after a good
            // upload, or by the previous path when the file input was left empty.
            author.PhotoFilePath = cmdBrowse.PostedFile.FileName;
            author.Description = textDescription.Text;
            author.HomePage = txtHomePage.Text;
            author.Email = txtEmail.Text;
            author.ShortBiography = textShortBiography.Text;
            // Every author saved through this form gets UserId -1.
            author.UserId = -1;

            if (cmdBrowse.PostedFile != null)
            {
                //User has pressed Upload
                if (cmdBrowse.PostedFile.ContentLength > 0)
                {
                    //File has been selected

                    string fileExtensionValue;
                    Stream myStream;
                    Bitmap maxImage;

                    // check correct image format and dimensions
                    try
                    {
                        // process the uploaded image to determine file extension ( and filter acceptable file formats )
                        myStream = cmdBrowse.PostedFile.InputStream;
                        // The Bitmap constructor throws if the stream is not a decodable image,
                        // and the catch below turns that into a warning. The checks that follow
                        // look at the decoded RawFormat, not the file name.
                        maxImage = new Bitmap(myStream);

                        // support only JPEG, PNG & GIF!
                        if (!(maxImage.RawFormat.Guid == System.Drawing.Imaging.ImageFormat.Png.Guid || maxImage.RawFormat.Guid == System.Drawing.Imaging.ImageFormat.Gif.Guid || maxImage.RawFormat.Guid == System.Drawing.Imaging.ImageFormat.Jpeg.Guid))
                        {
                            Skin.AddModuleMessage(this, "Invalid image format! You are allowed to upload jpegs, gifs and pngs only.", ModuleMessage.ModuleMessageType.YellowWarning);
                            return false;
                        }

                        //Width limit
                        if (maxImage.Width > Consts.C_MAX_PHOTO_WIDTH_AUTHOR_AVATAR)
                        {
                            // The limits are inclusive: an image exactly at the maximum width or
                            // height passes.
                            Skin.AddModuleMessage(this, string.Format("Image too wide (max. size {0} pix)!", Consts.C_MAX_PHOTO_WIDTH_AUTHOR_AVATAR), ModuleMessage.ModuleMessageType.YellowWarning);
                            return false;
                        }

                        //Height limit
                        if (maxImage.Height > Consts.C_MAX_PHOTO_HEIGHT_AUTHOR_AVATAR)
                        {
                            Skin.AddModuleMessage(this, string.Format("Image too high (max. size {0} pix)!", Consts.C_MAX_PHOTO_HEIGHT_AUTHOR_AVATAR), ModuleMessage.ModuleMessageType.YellowWarning);
                            return false;
                        }

                        // determine the file extension for the new saved image
                        if (maxImage.RawFormat.Guid == System.Drawing.Imaging.ImageFormat.Gif.Guid)
                        {
                            // The extension follows the decoded format, so a PNG uploaded as
                            // "photo.jpg" is saved with the PNG extension.
                            fileExtensionValue = Consts._c_GIF_FilenameExtension;
                        }
                        else if (maxImage.RawFormat.Guid == System.Drawing.Imaging.ImageFormat.Png.Guid)
                        {
                            fileExtensionValue = Consts._c_PNG_FilenameExtension;
                        }
                        else if (maxImage.RawFormat.Guid == System.Drawing.Imaging.ImageFormat.Jpeg.Guid)
                        {
                            fileExtensionValue = Consts._c_JPG_FilenameExtension;
                        }
                        else
                        {
                            fileExtensionValue = ".unknown";
                        }

                    }
                    catch
                    {
                        Skin.AddModuleMessage(this, "File is not valid jpeg, gif, png image. Try another one.", ModuleMessage.ModuleMessageType.YellowWarning);
                        return false;
                    }

                    string photoDir;
                    // The module's photo-directory setting wins when it is present and non-empty;
                    // otherwise the default folder is used.
                    if (this.Settings[Consts.C_Settings_PhotosDirectory] != null && this.Settings[Consts.C_Settings_PhotosDirectory].ToString() != string.Empty)
                    {
                        photoDir = this.Settings[Consts.C_Settings_PhotosDirectory].ToString();
                    }
                    else
                    {
                        photoDir = Consts.C_DefaultPhotosDirectory;
                    }

                    // The path is built under the host portal's home directory
                    // (GetHostPortalSettings), not the current portal's.
                    String imageDir = DotNetNuke.Common.Globals.GetHostPortalSettings().HomeDirectoryMapPath + photoDir + "\\";

                    // One file per author, named by id and real image type, so a new upload
                    // replaces the old one. For example, a PNG for author 7 becomes
                    // "Author_7.png". A new author (id -1) gets a name with a unique suffix
                    // instead, such as "Author_<guid>.png".
                    string saveFilename = "Author_" + _ItemId + fileExtensionValue;
                    if (_ItemId == -1) saveFilename = "Author_" + Guid.NewGuid().ToString("N") + fileExtensionValue;

                    // create home directory if needed
                    if (!Directory.Exists(imageDir))
                    {
                        // CreateDirectory also creates any missing parent folders.
                        Directory.CreateDirectory(imageDir);
                    }

                    // The old file is deleted first because its name can differ from the new one.
                    // For example, Author_7.gif is removed when Author_7.png replaces it; a file
                    // with the same name would simply be overwritten.
                    if (!string.IsNullOrEmpty(previousPhotoFilePath) && File.Exists(imageDir + previousPhotoFilePath))
                        File.Delete(imageDir + previousPhotoFilePath);

                    cmdBrowse.PostedFile.SaveAs(imageDir + saveFilename);
                    // Only the file name is stored. The folder is rebuilt from the settings and
                    // the host home path each time.
                    author.PhotoFilePath = saveFilename;
                }
                else
                {
                    //No file has been selected.
                    //keep the existing photo...
                    if (cmdBrowse.PostedFile.FileName == string.Empty)
                    {
                        author.PhotoFilePath = previousPhotoFilePath;
                    }
                    else
                    {
                        Skin.AddModuleMessage(this, "File is not valid jpeg, gif or png image. Please try another one.", ModuleMessage.ModuleMessageType.YellowWarning);
                        return false;
                    }
                }
            }

            // _AddMode here is whatever was computed above from GetItem, not the value set at page
            // load.
            if (_AddMode)
            {
                authorcontroller.Add(author);
            }
            else
            {
                authorcontroller.Update(author);
            }

            return true;
        }

        /// <summary>
        /// Leaves without saving anything.
        /// </summary>
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(ViewState["UrlReferrer"] as string))
            {
                Response.Redirect(ViewState["UrlReferrer"].ToString());
            }
            else
            {
                // Passing true ends the response right away, so the rest of the page does not run.
                Response.Redirect(Globals.NavigateURL(TabId), true);
            }
        }

        /// <summary>
        /// Deletes the record for the _ItemId that Page_Load parsed. The only guard is the
        /// client-side confirm added in Page_Load.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            ZalneLix_CB_AuthorInfoController authorsController = new ZalneLix_CB_AuthorInfoController();
            authorsController.Delete(_ItemId);

            Session["SelectedTab"] = "tabAuthors";
            Response.Redirect(Globals.NavigateURL());
        }

        /// <summary>
        /// Does nothing for id -1. It prefers the author record; if none is found, it pre-fills
        /// only the first name from the "Name" column of the first row that
        /// ClassificationsSelectOne returns for the same id.
        /// </summary>
        private void GetAuthorData()
        {

            if (_ItemId != -1)
            {
                DataProvider provider = DataProvider.Instance();
                SqlDataReader readerAuthorInfo = provider.ClassificationsSelectOne(_ItemId);
                // The reader's rows are copied into a DataSet so they can be checked below with
                // Tables and Rows counts.
                DataSet dsClassification = Globals.ConvertDataReaderToDataSet(readerAuthorInfo);

                ZalneLix_CB_AuthorInfoController authorController = new ZalneLix_CB_AuthorInfoController();

                ZalneLix_CB_AuthorInfoInfo author = authorController.GetItem(_ItemId);

                if (author != null)
                {
                    // Marks an existing record, so the form is in edit mode.
                    _AddMode = false;

                    txtFirstName.Text = author.FirstName;
                    txtLastName.Text = author.LastName;
                    textDescription.Text = author.Description;
                    txtHomePage.Text = author.HomePage;
                    txtEmail.Text = author.Email;
                    textShortBiography.Text = author.ShortBiography;
                }
                else if (dsClassification.Tables.Count > 0 && dsClassification.Tables[0].Rows.Count > 0)
                {
                    txtFirstName.Text = dsClassification.Tables[0].Rows[0]["Name"].ToString();
                }
            }
        }
    }
}
