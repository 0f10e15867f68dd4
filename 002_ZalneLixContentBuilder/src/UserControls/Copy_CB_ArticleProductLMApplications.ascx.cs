/*
 * A DotNetNuke module control that lists the LM application rows linked to one post (ItemId) in a
 * paged grid, with edit and delete commands on each row. Assigning ItemId rebinds the grid at
 * once. Create and edit redirect to a separate edit control, and delete runs here inside a
 * transaction. The inline save handler uses a session-stored LMAppId to choose between insert and
 * update, after isUnique rejects a GUID already used by another row. Handlers are attached in
 * OnInit through initializeComponent, before Load fires.
 */
using System;
using System.Linq;
using System.Web.UI.WebControls;
using System.Transactions;
using ZalneLix.ContentBuilder.LINQ;
using DotNetNuke.Entities.Modules.Actions;
using DotNetNuke.Security;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Services.Localization;

namespace ZalneLix.ContentBuilder.UserControls
{

    public class CB_ArticleProductLMApplications : DotNetNuke.Entities.Modules.PortalModuleBase
    {
        #region controls

        protected GridView _grdList;
        protected LinkButton _btnCreateLMApp;
        protected Panel _pnlCreateEditLMApp;
        protected LinkButton _btnCancel;
        protected LinkButton _btnSave;
        protected Label _lblInvalidLMApp;
        protected DropDownList _ddlLMApps;
        #endregion

        #region properties

        private int _mItemId;
        /// <summary>
        /// The setter calls bindData, so each assignment queries the database and refreshes the
        /// grid for the new post id.
        /// </summary>
        public int ItemId
        {
            get { return _mItemId; }
            set { _mItemId = value; bindData(); }
        }

        /// <summary>
        /// Builds one action that links to the CreateEditList edit URL and needs Edit access.
        /// </summary>
        public ModuleActionCollection ModuleActions
        {
            get
            {
                var actions = new ModuleActionCollection();
                actions.Add(GetNextActionID(), Localization.GetString("CreateList.Action", LocalResourceFile), "AddContent.Action", "", "", EditUrl("CreateEditList"), false, SecurityAccessLevel.Edit, true, false);
                return actions;
            }
        }
        #endregion

        #region eventhandlers

        private void page_Load(object sender, EventArgs e)
        {
            try
            {
                // Labels and the dropdown are filled only on the first request; postbacks skip
                // both calls.
                if (!Page.IsPostBack)
                {
                    loadFromResources();
                    Utils.BindLicenseMasterApplications(_ddlLMApps);
                }
            }
            catch (Exception exc) //Module failed to load
            {
                // Load failures go to the DotNetNuke module handler instead of being rethrown.
                Exceptions.ProcessModuleLoadException(this, exc);
            }
        }
        protected void GrdListRowDataBound(object sender, GridViewRowEventArgs e)
        {
        }
        protected void GrdListPageIndexChanging(Object sender, GridViewPageEventArgs e)
        {
            // The grid keeps no data of its own, so it is rebound after the page index changes.
            _grdList.PageIndex = e.NewPageIndex;
            bindData();
        }
        protected void GrdListRowCommand(Object sender, GridViewCommandEventArgs e)
        {
            // Both commands expect the LMAppId as the argument; a non-numeric value throws before
            // the switch.
            var lmAppId = int.Parse(e.CommandArgument.ToString());
            string url;
            switch (e.CommandName)
            {
                case "EditLMApp":
                    // The edit URL carries both the LMAppId and the current post id to the edit
                    // control.
                    url = EditUrl(Consts._c_LMAppId, lmAppId.ToString(), "CB_ArticleProductLMApplicationEdit", Consts._c_PostId, ItemId.ToString());
                    // Passing true ends the response, so the following break is not reached.
                    Response.Redirect(url, true);
                    break;
                case "DeleteLMApp":
                    using (var pdc = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
                    {
                        using (var ts = new TransactionScope())
                        {
                            // Single throws unless exactly one row matches; Complete is then
                            // skipped and the scope rolls back.
                            var pLMApp = pdc.ZalneLix_CB_ProductsLMApplications.Single(c => c.LMAppId == lmAppId);
                            pdc.ZalneLix_CB_ProductsLMApplications.DeleteOnSubmit(pLMApp);
                            pdc.SubmitChanges();
                            ts.Complete();
                        }
                    }
                    // Rebinding after the delete removes the row from the displayed list.
                    bindData();
                    break;
            }
        }
        #endregion
        #region events
        private void btnCancel_Click(object sender, EventArgs e)
        {
            _pnlCreateEditLMApp.Visible = false;
            // Clearing the stored id makes the next save insert rather than update.
            Session[Consts._c_LMAppId] = null;
        }
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Resets the label texts and hides the error label before validation can show it
            // again.
            loadFromResources();
            if (!string.IsNullOrEmpty(_ddlLMApps.SelectedValue))
            {
                using (var dc = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
                {
                    // -1 marks that no id is in session; isUnique then checks every row, and the
                    // lookup below finds none, so a new row is inserted.
                    int tempId = -1;
                    if (Session[Consts._c_LMAppId] != null) { tempId = Convert.ToInt32(Session[Consts._c_LMAppId]); }

                    // isUnique has already set and shown the error label when it returns false.
                    if (!isUnique(tempId, _ddlLMApps.SelectedValue))
                    {
                        return;
                    }
                    var pLMAppList = dc.ZalneLix_CB_ProductsLMApplications.Where(cc => cc.LMAppId == tempId);
                    // For example, an empty session gives tempId -1, Count() is 0, and a new row
                    // is built for the current post.
                    if (pLMAppList.Count() < 1)
                    {
                        var newPLMApp = new ContentBuilder.LINQ.ZalneLix_CB_ProductsLMApplication
                        {
                            ApplicationName = _ddlLMApps.SelectedItem.Text,
                            ApplicationGuid = new Guid(_ddlLMApps.SelectedValue),
                            PostId = ItemId
                        };
                        dc.ZalneLix_CB_ProductsLMApplications.InsertOnSubmit(newPLMApp);
                    }
                    else
                    {
                        var editPLMApp = pLMAppList.Single();
                        editPLMApp.ApplicationName = _ddlLMApps.SelectedItem.Text;
                        // new Guid throws a FormatException if the dropdown value is not a GUID
                        // string.
                        editPLMApp.ApplicationGuid = new Guid(_ddlLMApps.SelectedValue);
                        editPLMApp.PostId = ItemId;
                    }
                    dc.SubmitChanges();
                }
                bindData();
                _pnlCreateEditLMApp.Visible = false;
                Session[Consts._c_LMAppId] = null;
            }
            else
            {
                // An empty selection only shows the error label and saves nothing.
                _lblInvalidLMApp.Visible = true;
            }
        }
        private void btnCreateLMApp_Click(object sender, EventArgs e)
        {
            var url = EditUrl(Consts._c_PostId, ItemId.ToString(), "CB_ArticleProductLMApplicationEdit");
            Response.Redirect(url, true);
        }
        #endregion
        #region overiddenmethods

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // Wiring in OnInit attaches page_Load before the Load event is raised.
            initializeComponent();
        }
        #endregion
        #region privatemethods

        private void initializeComponent()
        {
            Load += page_Load;
            _grdList.RowDataBound += GrdListRowDataBound;
            _grdList.RowCommand += GrdListRowCommand;
            _btnCreateLMApp.Click += btnCreateLMApp_Click;
            _btnSave.Click += btnSave_Click;
            _btnCancel.Click += btnCancel_Click;
            _grdList.PageIndexChanging += GrdListPageIndexChanging;
        }

        private void loadFromResources()
        {
            _btnCreateLMApp.Text = Localization.GetString("_btnCreateLMApp.Text", LocalResourceFile);
            _btnCancel.Text = Localization.GetString("_btnCancel.Text", LocalResourceFile);
            _btnSave.Text = Localization.GetString("_btnSave.Text", LocalResourceFile);
            _lblInvalidLMApp.Text = Localization.GetString("_lblInvalidLMApp.Text", LocalResourceFile);
            _lblInvalidLMApp.Visible = false;
        }

        private void bindData()
        {
            using (var dc = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
            {
                // DataBind enumerates the query while the context is still open; the context is
                // disposed when the using block ends.
                _grdList.DataSource = dc.ZalneLix_CB_ProductsLMApplications.Where(s => s.PostId == ItemId).OrderBy(s => s.ApplicationName);
                _grdList.DataBind();
            }
        }
        /// <summary>
        /// Checks the GUID against all rows regardless of PostId, comparing lower-cased strings.
        /// With pId -1 any match fails; otherwise the row with id pId is excluded, so saving a row
        /// with its own GUID passes.
        /// </summary>
        private bool isUnique(int pId, string pValueToCheck)
        {
            var returnVal = true;
            using (var dc = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
            {
                if (pId == -1)
                {
                    var chkExist = dc.ZalneLix_CB_ProductsLMApplications.Where(cc => cc.ApplicationGuid.ToString().ToLower() == pValueToCheck.ToLower());
                    if (chkExist.Count() > 0)
                    {
                        // On a duplicate the label text is swapped for the nonUnique message and
                        // made visible.
                        _lblInvalidLMApp.Text = Localization.GetString("nonUnique", LocalResourceFile);
                        _lblInvalidLMApp.Visible = true;
                        returnVal = false;
                    }
                }
                else
                {
                    var chkExist = dc.ZalneLix_CB_ProductsLMApplications.Where(cc => cc.ApplicationGuid.ToString().ToLower() == pValueToCheck.ToLower() && cc.LMAppId != pId);
                    if (chkExist.Count() > 0)
                    {
                        _lblInvalidLMApp.Text = Localization.GetString("nonUnique", LocalResourceFile);
                        _lblInvalidLMApp.Visible = true;
                        returnVal = false;
                    }
                }
            }
            return returnVal;
        }

        #endregion
    }

}
