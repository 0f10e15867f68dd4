/*
 * Lists all authors in a paged GridView and offers a link to add a new one. Each request binds
 * page 0; a pager click then binds again at the new index in PageIndexChanging. AuthEditURL builds
 * links to the CB_AuthorInfoEdit control with an AuthorID, where "-1" means a new author.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Caching;
using System.Web.UI.WebControls;

using DotNetNuke;
using DotNetNuke.Common;
using DotNetNuke.Security;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Entities.Modules.Actions;
using DotNetNuke.UI.UserControls;

using ZalneLix.ContentBuilder.BAL;

namespace ZalneLix.ContentBuilder.UserControls
{
    public class CB_AuthorsList : DotNetNuke.Entities.Modules.PortalModuleBase
    {
        #region controls

        protected System.Web.UI.WebControls.HyperLink cmdAddNewAuthor;
        protected System.Web.UI.WebControls.GridView dtgAuthorsList;
        #endregion

        #region Event Handlers

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Binds on every request, so the grid has its data before the paging event fires;
            // PageIndexChanging then binds it again at the chosen page.
            GatAuthorsData(0);

            if (!this.Page.IsPostBack)
            {
                // "-1" finds no record, so the edit control opens in add mode.
                cmdAddNewAuthor.NavigateUrl = AuthEditURL("-1");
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
            this.dtgAuthorsList.PageIndexChanging += new System.Web.UI.WebControls.GridViewPageEventHandler(this.dtgAuthorsList_PageIndexChanging);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void dtgAuthorsList_PageIndexChanging(Object sender, GridViewPageEventArgs e)
        {
            // With a DataSource set in code, the grid changes page only if the index is set and
            // the grid is bound again, which GatAuthorsData does.
            GatAuthorsData(e.NewPageIndex);
        }

        private void dtgAuthorsList_PageIndexChanged(object sender, EventArgs e)
        {
        }

        private void GatAuthorsData(int pageindex)
        {
            ZalneLix_CB_AuthorInfoController authorsController = new ZalneLix_CB_AuthorInfoController();
            // Loads every author into memory; the GridView then shows only the rows of the current
            // page.
            ArrayList authors = authorsController.GetAll();

            dtgAuthorsList.DataSource = authors;
            
            dtgAuthorsList.PageIndex = pageindex;

            dtgAuthorsList.DataBind();
        }

        public string AuthEditURL(string ClassificationID)
        {
            // Builds an edit URL to the CB_AuthorInfoEdit control, with AuthorID set to the given
            // value.
            return EditUrl("AuthorID", ClassificationID, "CB_AuthorInfoEdit");
        }

        public string FormatAuthorEmail(string email)
        {
            // Passes the address to DotNetNuke's HtmlUtils.FormatEmail to format it for display.
            return DotNetNuke.Common.Utilities.HtmlUtils.FormatEmail(email);
        }
    }
}
