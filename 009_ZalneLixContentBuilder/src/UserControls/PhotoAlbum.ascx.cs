/*
 * Renders an article's attached photos as an HTML list in which each thumbnail links to its
 * full-screen image, grouped by the rel attribute for a lightbox script. The list is built when
 * the host sets PostId and again on the first page load. An ArticleID request value, when present,
 * replaces the id first and is stored in session. Image file names come from the article and file
 * ids, not from the uploaded names.
 */
#region Basic Using Statement
using System;
using System.Collections;
using System.Text;
#endregion
#region Web UI Using Statement
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
#endregion
#region Component Using Statement
using ZalneLix.ContentBuilder.LINQ;
using ZalneLix.ContentBuilder.BAL;
using ZalneLix.ContentBuilder.Utilities;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Services.Exceptions;
using System.IO;
#endregion

namespace ZalneLix.ContentBuilder.UserControls
{
    public class PhotoAlbum : DotNetNuke.Entities.Modules.PortalModuleBase
    {
        protected Literal _litPhotos;

        /// <summary>
        /// Article id whose files are listed; -1 until it is set by PostId or the request.
        /// </summary>
        private int ItemId = -1;
        public int PostId { set { ItemId = value; bindPhotos(); } get { return ItemId; } }

        private void page_Load(object sender, System.EventArgs e)
        {
            try
            {
                // Request[...] searches the query string, form, cookies and server variables. A
                // non-numeric value makes int.Parse throw, which goes to the module's exception
                // handler.
                if (Request["ArticleID"] != null)
                {
                    ItemId = int.Parse(Request["ArticleID"]);
                    Session["ArticleID"] = ItemId;
                }

                if (!Page.IsPostBack)
                {
                    bindPhotos();
                }
            }
            catch (Exception exc)
            {
                Exceptions.ProcessModuleLoadException(this, exc);
            }
        }


        void bindPhotos()
        {
            int ThumbImageGalleryMaxWidth = Convert.ToInt32(ZalneLix.ContentBuilder.Utilities.CBSettings.GetSettingValue("ThumbImageGalleryMaxWidth"));
            int ThumbImageGalleryMaxHeight = Convert.ToInt32(ZalneLix.ContentBuilder.Utilities.CBSettings.GetSettingValue("ThumbImageGalleryMaxHeight"));

            string listStart = "<ul class=\"gallery clearfix\">";
            string listEnd = "</ul>";
            string itemFormat = "<li><a href=\"{0}\" rel=\"prettyPhoto[gallery2]\" title=\"{1}\"><img src=\"{2}\" alt=\"{3}\" /></a></li>";
            ZalneLix_CB_FilesController objAF = new ZalneLix_CB_FilesController();
            // Each entry is cast to ZalneLix_CB_FilesInfo as the loop walks the ArrayList.
            System.Collections.ArrayList albumList = objAF.GetAll_ByArticle(ItemId);
            StringBuilder strb = new StringBuilder();
            strb.AppendLine(listStart);
            foreach (ZalneLix_CB_FilesInfo _img in albumList)
            {
                // Description and title are HTML-encoded so quotes or angle brackets in them
                // cannot end the attribute early.
                strb.AppendLine(string.Format(itemFormat,
                    returnPhotoPath(_img.FileId, _img.Filename, true), HttpUtility.HtmlEncode(_img.Description)
                    , returnPhotoPath(_img.FileId, _img.Filename, false), HttpUtility.HtmlEncode(_img.Title)));
            }
            strb.AppendLine(listEnd);

            _litPhotos.Text = strb.ToString();

        }

        string returnPhotoPath(int FileId, string FileName, bool pathForLarge)
        {


            // Stored images are named by article and file id plus the original extension. For
            // example, article 42, file 7 and "beach.JPG" give "42_7.JPG".
            string _photoName = ItemId +
                                "_" +
                                FileId + Path.GetExtension(FileName);

            string _Fullscreenpath = Utils.ReturnPhotoFullscreenImagePath();
            string _Thumbnailspath = Utils.ReturnPhotoThumbnailsImagePath();
            // The same name is joined to either the full-screen or the thumbnail folder, then
            // turned into a virtual path.
            return Utils.GetVirtualPath((pathForLarge ? _Fullscreenpath : _Thumbnailspath) + _photoName);
        }

        private void initializeComponent()
        {

            this.Load += new System.EventHandler(this.page_Load);

        }
        override protected void OnInit(EventArgs e)
        {
            // Load is wired after base.OnInit, but still before the Load event fires.
            base.OnInit(e);
            initializeComponent();
        }

        private string getVirtualPath(string physicalPath)
        {
            if (string.IsNullOrEmpty(physicalPath)) return "";
            string _tmpPath = Server.MapPath("~/");
            physicalPath = physicalPath.Replace(_tmpPath, "");
            physicalPath = physicalPath.Replace(@"\", "/");
            return "http://" + PortalSettings.PortalAlias.HTTPAlias + "/" + physicalPath;
        }
        protected string ReturnPathImages()
        {
            // Removes every occurrence of "UserControls" from the control's path.
            return this.ControlPath.Replace("UserControls", "");
        }


    }
}
