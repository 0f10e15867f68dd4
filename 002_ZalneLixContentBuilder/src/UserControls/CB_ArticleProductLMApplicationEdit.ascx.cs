/*
 * An edit form that links a license-master application, picked from a drop-down, to a post.
 * Page_Load reads the item and post ids from the request. On first load it also saves the
 * referring URL in ViewState, localizes the captions, fills the list and preselects the stored
 * application. Save checks that the GUID is unique, then inserts or updates a row keyed by the id
 * held in Session, clears that id and redirects back to the saved referrer.
 */
using System;
using System.Net.Mail;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Linq;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Services.Localization;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Modules.Actions;
using DotNetNuke.Common;
using DotNetNuke.Security;
using ZalneLix.ContentBuilder.LINQ;

namespace ZalneLix.ContentBuilder.UserControls
{
    #region CB_ArticleProductLMApplicationEdit Class

    /// <summary>
    /// CB_ArticleProductLMApplicationEdit Class
    /// </summary>
    public class CB_ArticleProductLMApplicationEdit : PortalModuleBase
    {

        /// <summary>
        /// Buttons
        /// </summary>
        protected System.Web.UI.WebControls.LinkButton _btnCancel;

        /// <summary>
        /// Wired to btnSave_Click in initializeComponent.
        /// </summary>
        protected System.Web.UI.WebControls.LinkButton _btnSave;

        /// <summary>
        /// Labels
        /// </summary>
        protected System.Web.UI.WebControls.Label _lblInvalidLMApp;

        /// <summary>
        /// Filled with license-master applications on first load; each item's value has to be a
        /// GUID string for save to work.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList _ddlLMApps;

        /// <summary>
        /// -1 means no item id came in the request, and bindData then leaves the selection alone.
        /// </summary>
        private int _mItemId = -1;

        /// <summary>
        /// Written into the row on save; stays -1 when the request has no post id.
        /// </summary>
        private int _mPostId = -1;

        #region Event Handlers

        /// <summary>
        /// Page_Load runs when the control is loaded
        /// </summary>
        private void page_Load(object sender, System.EventArgs e)
        {
            try
            {
                // The Request indexer looks through the query string, form, cookies and server
                // variables. A non-numeric value throws and lands in the catch below.
                if (Request[ZalneLix.ContentBuilder.Consts._c_LMAppId] != null)
                    _mItemId = Convert.ToInt32(Request[ZalneLix.ContentBuilder.Consts._c_LMAppId]);
                if (Request[ZalneLix.ContentBuilder.Consts._c_PostId] != null)
                    _mPostId = Convert.ToInt32(Request[ZalneLix.ContentBuilder.Consts._c_PostId]);
                if (!(Page.IsPostBack))
                {
                    // Saved only on first load, so that the stored referrer is the page the user
                    // came from, not this page after a postback.
                    ViewState["UrlRefferer8"] = Page.Request.UrlReferrer;
                    loadFromResources();
                    // The list must be filled before bindData, because bindData selects an
                    // existing item by value.
                    Utils.BindLicenseMasterApplications(_ddlLMApps);
                    bindData();
                }
            }
            catch (Exception exc) //Module failed to load
            {
                // Hands load failures to the portal's module error handling instead of breaking
                // the page.
                Exceptions.ProcessModuleLoadException(this, exc);
            }
        }

        #endregion Event Handlers

        #region Optional Interfaces

        /// <summary>
        /// Registers the module actions required for interfacing with the portal framework
        /// </summary>
        public ModuleActionCollection ModuleActions
        {
            get
            {
                ModuleActionCollection actions = new ModuleActionCollection();
                // Adds one "add content" menu entry that points to the CreateEditList edit page
                // and requires edit rights.
                actions.Add(this.GetNextActionID(), Localization.GetString("CreateList.Action", this.LocalResourceFile), ModuleActionType.AddContent, "", "", this.EditUrl("CreateEditList"), false, DotNetNuke.Security.SecurityAccessLevel.Edit, true, false);
                return actions;
            }
        }

        #endregion Optional Interfaces

        #region Web Form Designer generated code

        private void initializeComponent()
        {
            this.Load += new System.EventHandler(this.page_Load);
            this._btnSave.Click += new System.EventHandler(this.btnSave_Click);
            this._btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
        }

        #endregion Web Form Designer generated code

        #region Event Handlers

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // Passing true to Redirect ends the response, so nothing after it runs.
            if (ViewState["UrlRefferer8"] != null)
                Response.Redirect(ViewState["UrlRefferer8"].ToString(), true);
            else
                Response.Redirect(DotNetNuke.Common.Globals.NavigateURL(), true);
        }

        private void btnSave_Click(object sender, System.EventArgs e)
        {
            // Hides the error label and resets its text before validation, so a stale message does
            // not stay visible.
            loadFromResources();
            if (!string.IsNullOrEmpty(_ddlLMApps.SelectedValue))
            {
                using (var _dbContext = new ZalneLix.ContentBuilder.LINQ.CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
                {
                    int tempId = -1;
                    // The row id comes from Session, not from _mItemId. When Session holds
                    // nothing, tempId stays -1 and the save creates a new row.
                    if (Session[ZalneLix.ContentBuilder.Consts._c_LMAppId] != null)
                        tempId = Convert.ToInt32(Session[ZalneLix.ContentBuilder.Consts._c_LMAppId]);

                    // isUnique has already shown the error label, so returning here leaves the
                    // form open with that message.
                    if (!isUnique(tempId, _ddlLMApps.SelectedValue))
                    {
                        return;
                    }

                    var prLMApp = _dbContext.ZalneLix_CB_ProductsLMApplications.Where(cc => cc.LMAppId == tempId);
                    // No row with this id means insert. Otherwise Single expects exactly one
                    // match.
                    if (prLMApp.Count() < 1)
                    {
                        // new Guid throws FormatException if the selected value is not a GUID
                        // string.
                        var rNurData = new ZalneLix_CB_ProductsLMApplication { ApplicationName = _ddlLMApps.SelectedItem.Text, ApplicationGuid = new Guid(_ddlLMApps.SelectedValue), PostId = _mPostId };
                        _dbContext.ZalneLix_CB_ProductsLMApplications.InsertOnSubmit(rNurData);
                    }
                    else
                    {
                        var rData = prLMApp.Single();
                        rData.ApplicationName = _ddlLMApps.SelectedItem.Text;
                        rData.ApplicationGuid = new Guid(_ddlLMApps.SelectedValue);
                        rData.PostId = _mPostId;
                    }
                    // Inserts and updates take effect only here, inside this context's lifetime.
                    _dbContext.SubmitChanges();
                }

                bindData();
                // The id is cleared after a save, so the next save in the session starts as a new
                // row.
                Session[ZalneLix.ContentBuilder.Consts._c_LMAppId] = null;
                if (ViewState["UrlRefferer8"] != null)
                    Response.Redirect(ViewState["UrlRefferer8"].ToString(), true);
                else
                    Response.Redirect(DotNetNuke.Common.Globals.NavigateURL(), true);
            }
            else
            {
                // No selection was made, so the invalid-selection message is shown and nothing is
                // saved.
                _lblInvalidLMApp.Visible = true;
            }
        }

        #endregion Event Handlers

        #region Methods

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            initializeComponent();
        }

        private void loadFromResources()
        {
            _btnCancel.Text = DotNetNuke.Services.Localization.Localization.GetString("_btnCancel.Text", this.LocalResourceFile);
            _btnSave.Text = DotNetNuke.Services.Localization.Localization.GetString("_btnSave.Text", this.LocalResourceFile);
            _lblInvalidLMApp.Text = DotNetNuke.Services.Localization.Localization.GetString("_lblInvalidLMApp.Text", this.LocalResourceFile);

            // The label starts hidden each time; only isUnique and an empty selection show it.
            _lblInvalidLMApp.Visible = false;
        }

        private void bindData()
        {
            // Without an item id from the request there is nothing to preselect.
            if (_mItemId == -1)
                return;

            using (var _dbContext = new ZalneLix.ContentBuilder.LINQ.CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
            {
                _ddlLMApps.ClearSelection();

                // Looks up the row by the request's item id and then selects the list item whose
                // value equals its GUID string.
                var lmApp = _dbContext.ZalneLix_CB_ProductsLMApplications.Where(cc => cc.LMAppId == _mItemId).SingleOrDefault();
                ListItem item = _ddlLMApps.Items.FindByValue(lmApp.ApplicationGuid.ToString());
                if (item != null) item.Selected = true;
            }
        }

        /// <summary>
        /// Checks that no other row holds this GUID, comparing lowercase strings. With pId -1 any
        /// match fails; otherwise the row pId is left out, so editing row 5 with its own GUID
        /// passes. On failure it also shows the "nonUnique" message.
        /// </summary>
        private bool isUnique(int pId, string pValueToCheck)
        {
            bool isUnique = true;
            using (var _dbContext = new ZalneLix.ContentBuilder.LINQ.CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
            {
                if (pId == -1)
                {
                    var lmApp = _dbContext.ZalneLix_CB_ProductsLMApplications.Where(cc => cc.ApplicationGuid.ToString().ToLower() == pValueToCheck.ToLower());
                    if (lmApp.Count() > 0)
                    {
                        _lblInvalidLMApp.Text = DotNetNuke.Services.Localization.Localization.GetString("nonUnique", this.LocalResourceFile);
                        _lblInvalidLMApp.Visible = true;
                        isUnique = false;
                    }
                }
                else
                {
                    var lmApp = _dbContext.ZalneLix_CB_ProductsLMApplications.Where(cc => cc.ApplicationGuid.ToString().ToLower() == pValueToCheck.ToLower() && cc.LMAppId != pId);
                    if (lmApp.Count() > 0)
                    {
                        _lblInvalidLMApp.Text = DotNetNuke.Services.Localization.Localization.GetString("nonUnique", this.LocalResourceFile);
                        _lblInvalidLMApp.Visible = true;
                        isUnique = false;
                    }
                }
            }
            return isUnique;
        }

        #endregion Methods
    }
    #endregion CB_ArticleProductLMApplicationEdit Class
}
