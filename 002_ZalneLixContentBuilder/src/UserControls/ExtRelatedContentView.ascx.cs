/*
 * Manages the external related links of one article, chosen by the ArticleID request value. A grid
 * lists the links through ExternalRelatedArticlesController. Its Edit command loads a link into
 * the create/edit panel and its Delete command removes one. The id of the link being edited is
 * kept in Session between postbacks: save updates that link when it exists and otherwise adds a
 * new one to the current article. Cancel, create and save all clear that id.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DotNetNuke.Entities.Users;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Common;
using ZalneLix.ContentBuilder.BAL;

namespace ZalneLix.ContentBuilder.UserControls
{
    #region ExternalRelatedContentView Class

    /// <summary>
    /// ExternalRelatedContentView Class
    /// </summary>
    public class ExtRelatedContentView : DotNetNuke.Entities.Modules.PortalModuleBase
    {

        #region Controls

        /// <summary>
        /// Grids
        /// </summary>
        protected System.Web.UI.WebControls.GridView _grdList;

        /// <summary>
        /// Opens the panel with empty fields for a new link.
        /// </summary>
        protected System.Web.UI.WebControls.LinkButton _btnCreateAbout;

        protected System.Web.UI.WebControls.LinkButton _btnCancel;

        protected System.Web.UI.WebControls.LinkButton _btnSave;

        /// <summary>
        /// Panels
        /// </summary>
        protected System.Web.UI.WebControls.Panel _pnlCreateEditAbout;

        protected System.Web.UI.WebControls.TextBox txtTitle;

        protected System.Web.UI.WebControls.Label _lblInvalidAbout;

        /// <summary>
        /// Editor for the description; btnSave_Click stores its Text as it is.
        /// </summary>
        protected global::DotNetNuke.UI.UserControls.TextEditor rdDescription;

        protected global::DotNetNuke.UI.UserControls.UrlControl urlImageURL;

        protected global::DotNetNuke.UI.UserControls.UrlControl urlExternal;

        #endregion Controls

        #region Private Attributes

        /// <summary>
        /// -1 when the request has no ArticleID; bindData and new links then use -1.
        /// </summary>
        private int ItemID = -1;

        #endregion Private Attributes

        #region Event Handlers


        /// <summary>
        /// Page_Load runs when the control is loaded
        /// </summary>
        private void page_Load(object sender, System.EventArgs e)
        {
            try
            {
                // int.Parse throws on a non-numeric ArticleID, and the catch below handles it.
                if (Request.Params["ArticleID"] != null)
                    ItemID = int.Parse(Request.Params["ArticleID"]);

                if (!(Page.IsPostBack))
                {
                    loadFromResources();
                    bindData();
                }
            }
            catch (Exception exc) //Module failed to load
            {
                Exceptions.ProcessModuleLoadException(this, exc);
            }
        }

        protected void GrdListRowDataBound(object sender, GridViewRowEventArgs e)
        {
        }

        /// <summary>
        /// The grid keeps no data source across postbacks, so it is bound again for the new page.
        /// </summary>
        protected void GrdListPageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            _grdList.PageIndex = e.NewPageIndex;
            bindData();
        }

        protected void GrdListRowCommand(object sender, GridViewCommandEventArgs e)
        {
            // CommandArgument has to be an integer link id; a non-numeric value throws here and
            // this handler does not catch it.
            int tempId = int.Parse(e.CommandArgument.ToString());
            switch (e.CommandName)
            {
                case "EditExternalRelated":
                    loadFromResources();

                    // Remembers the link being edited, so that btnSave_Click updates it instead of
                    // adding a new one.
                    Session[ZalneLix.ContentBuilder.Consts._c_ExternalRelatedId] = tempId;
                    using (ExternalRelatedArticlesController _controller = new ExternalRelatedArticlesController())
                    {
                        ExternalRelatedArticlesInfo relatedLink = _controller.GetItem(tempId);

                        if (null != relatedLink)
                        {
                            // The description is HTML-decoded before it goes into the editor.
                            rdDescription.Text = Server.HtmlDecode(relatedLink.Description);
                            txtTitle.Text = relatedLink.Title;
                            urlImageURL.Url = relatedLink.Image;
                            urlExternal.Url = relatedLink.Url;
                        }
                    }


                    _pnlCreateEditAbout.Visible = true;
                    break;

                case "DeleteExternalRelated":
                    using (ExternalRelatedArticlesController _controller = new ExternalRelatedArticlesController())
                    {
                        // Deletes the link at once and rebinds the grid so that it disappears from
                        // the list.
                        _controller.Delete(tempId);
                    }
                    bindData();
                    break;
            }
        }

        #endregion Event Handlers

        #region Optional Interfaces

        /// <summary>
        /// Registers the module actions required for interfacing with the portal framework
        /// </summary>
        public DotNetNuke.Entities.Modules.Actions.ModuleActionCollection ModuleActions
        {
            get
            {
                DotNetNuke.Entities.Modules.Actions.ModuleActionCollection actions = new DotNetNuke.Entities.Modules.Actions.ModuleActionCollection();
                // Adds one "add content" menu entry that points to the CreateEditList edit page
                // and requires edit rights.
                actions.Add(this.GetNextActionID(), DotNetNuke.Services.Localization.Localization.GetString("CreateList.Action", this.LocalResourceFile), DotNetNuke.Entities.Modules.Actions.ModuleActionType.AddContent, "", "", this.EditUrl("CreateEditList"), false, DotNetNuke.Security.SecurityAccessLevel.Edit, true, false);
                return actions;
            }
        }

        #endregion Optional Interfaces

        #region Web Form Designer generated code

        private void initializeComponent()
        {
            this.Load += new System.EventHandler(this.page_Load);
            this._grdList.RowDataBound += new System.Web.UI.WebControls.GridViewRowEventHandler(this.GrdListRowDataBound);
            // Row commands carry both the edit and the delete actions.
            this._grdList.RowCommand += new System.Web.UI.WebControls.GridViewCommandEventHandler(this.GrdListRowCommand);
            this._btnCreateAbout.Click += new System.EventHandler(this.btnCreateAbout_Click);
            this._btnSave.Click += new System.EventHandler(this.btnSave_Click);
            this._btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this._grdList.PageIndexChanging += new System.Web.UI.WebControls.GridViewPageEventHandler(this.GrdListPageIndexChanging);
        }

        #endregion Web Form Designer generated code

        #region Event Handlers

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // Clearing the id means a later save no longer targets the link that was being edited.
            _pnlCreateEditAbout.Visible = false;
            Session[ZalneLix.ContentBuilder.Consts._c_ExternalRelatedId] = null;
        }

        private void btnSave_Click(object sender, System.EventArgs e)
        {
            loadFromResources();
            using (ExternalRelatedArticlesController _controller = new ExternalRelatedArticlesController())
            {
                // With no id in Session, tempId stays -1, and whether a new link is added depends
                // on GetItem returning null for -1.
                int tempId = -1;
                if (Session[ZalneLix.ContentBuilder.Consts._c_ExternalRelatedId] != null)
                    tempId = Convert.ToInt32(Session[ZalneLix.ContentBuilder.Consts._c_ExternalRelatedId]);
                var existingLink = _controller.GetItem(tempId);
                if (null == existingLink)
                {
                    var newLink = new ExternalRelatedArticlesInfo
                    {
                        Description = rdDescription.Text,
                        Title = txtTitle.Text,
                        Image = urlImageURL.Url,
                        Url = urlExternal.Url,
                        MainArticleId = ItemID,
                    };
                    _controller.Add(newLink);
                }
                else
                {
                    existingLink.Description = rdDescription.Text;
                    existingLink.Title = txtTitle.Text;
                    existingLink.Image = urlImageURL.Url;
                    existingLink.Url = urlExternal.Url;
                    _controller.Update(existingLink);
                }
            }

            // Rebinds first so the grid shows the change, then hides the panel and clears the edit
            // id.
            bindData();
            _pnlCreateEditAbout.Visible = false;
            Session[ZalneLix.ContentBuilder.Consts._c_ExternalRelatedId] = null;
            // loadFromResources hid this label and set its text; here it is shown after every
            // save.
            _lblInvalidAbout.Visible = true;
        }

        private void btnCreateAbout_Click(object sender, System.EventArgs e)
        {
            _pnlCreateEditAbout.Visible = true;

            // Clears the fields so that nothing from an earlier edit carries over into the new
            // link.
            txtTitle.Text = string.Empty;
            rdDescription.Text = string.Empty;
            urlImageURL.Url = string.Empty;
            urlExternal.Url = string.Empty;

            loadFromResources();

            // With no id held, the next save adds a new link.
            Session[ZalneLix.ContentBuilder.Consts._c_ExternalRelatedId] = null;
        }

        #endregion Event Handlers

        #region Methods

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            initializeComponent();
        }

        /// <summary>
        /// Called before each form action to set the localized captions and hide the message label
        /// again.
        /// </summary>
        private void loadFromResources()
        {
            _btnCreateAbout.Text = DotNetNuke.Services.Localization.Localization.GetString("_btnCreateAbout.Text", this.LocalResourceFile);
            _btnCancel.Text = DotNetNuke.Services.Localization.Localization.GetString("_btnCancel.Text", this.LocalResourceFile);
            _btnSave.Text = DotNetNuke.Services.Localization.Localization.GetString("_btnSave.Text", this.LocalResourceFile);

            _lblInvalidAbout.Text = DotNetNuke.Services.Localization.Localization.GetString("_lblInvalidAbout.Text", this.LocalResourceFile);
            _lblInvalidAbout.Visible = false;
        }

        private void bindData()
        {
            using (ExternalRelatedArticlesController _controller = new ExternalRelatedArticlesController())
            {
                // Lists the links of the current article; with ItemID -1 it passes -1 to the
                // controller.
                _grdList.DataSource = _controller.GetAll_ByMainArticle(ItemID);
                _grdList.DataBind();
            }
        }

        #endregion Methods
    }

    #endregion ExternalRelatedContentView Class
}
