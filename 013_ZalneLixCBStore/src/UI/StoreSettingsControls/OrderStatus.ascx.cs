/*
 * Lists the order statuses from the database in a paged grid sorted by sequence, and lets an
 * editor create, edit or delete them through an inline panel. Between postbacks, the id of the
 * status being edited is kept in Session: the grid's EditStatus command stores it, Save reads it
 * to choose between insert and update, and Save, Cancel and Create clear it. Each database action
 * opens its own data context, and the grid is rebound after each change. Names are checked for
 * uniqueness, ignoring case, before saving, and a status still used by an order is not deleted.
 */
using System;
using System.Linq;
using System.Web.UI.WebControls;
using ZalneLix.ContentBuilder;
using ZalneLix.ContentBuilder.LINQ;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Modules.Actions;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Services.Localization;
using System.Data.Linq.Mapping;
using System.Data.Linq.SqlClient;
using System.Data.Linq.Provider;
using System.Data.Linq;
using System.Linq.Expressions;

namespace ZalneLix.CB.Store.UI.StoreSettingsControls
{
    public class OrderStatusView : PortalModuleBase
    {
        #region Private Methods

        private void page_Load(Object sender, EventArgs e)
        {
            try
            {
                // Only the first request sets captions and fills the grid; on postbacks the
                // handlers that change data call bindData themselves.
                if (!Page.IsPostBack)
                {
                    loadFromResources();
                    bindData();                   
                }


            }
            catch (Exception exc)
            {
                // A failure while loading is passed to the portal's module load exception handling
                // instead of propagating.
                Exceptions.ProcessModuleLoadException(this, exc);
            }
        }

        #endregion

        #region Event Handlers

        // Event handler that is executed when a row is created in the Grid
        protected void GrdListRowDataBound(Object sender, GridViewRowEventArgs e)
        {
        }

        protected void GrdListPageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Changing PageIndex alone does not refresh the rows, so bindData queries again for
            // the requested page.
            _grdList.PageIndex = e.NewPageIndex;
            bindData();
        }

        // Event handler that is executed when a Command event is fired by the Grid
        protected void GrdListRowCommand(object sender, GridViewCommandEventArgs e)
        {
            // Both commands expect the status id in CommandArgument; a non-numeric argument makes
            // Parse throw.
            Int32 _id = Int32.Parse(e.CommandArgument.ToString());
            switch (e.CommandName)
            {

                case "EditStatus":

                    // Resets captions and hides any earlier error before the edit panel is filled.
                    loadFromResources();
                    // Remembering the id makes btnSave_Click update this row instead of inserting
                    // a new one.
                    Session[Consts._c_StatusId] = _id;

                    using (CBClassesDataContext db = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
                    {
                     
                        // Single throws if no row has this id, for example when the status was
                        // deleted after the grid was bound.
                        ZalneLix_CB_OrderStatus _status = db.ZalneLix_CB_OrderStatus.Single(c => c.StatusId == _id);
                        _txtStatusName.Text = _status.StatusName;
                        _txtStatusSequence.Text = _status.Sequence.ToString();
                        // A status with no colour shows an empty colour box instead of null.
                        _txtStatusColor.Text = _status.StatusColor ?? "";
                     
                    }
                    _pnlCreateEditStatus.Visible = true;
                    break;
                case "DeleteStatus":
                    //THERE CAN'T BE ANY ORDER OF THIS STATUS
                    using (CBClassesDataContext db = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
                    {

                        IQueryable<ZalneLix_CB_Order> _queryAssigned =
                            from o in db.ZalneLix_CB_Orders
                            where o.StatusId == _id
                            select o;
                        // Deletion is refused while any order still has this status; the message
                        // is shown, the grid is rebound and nothing is removed.
                        if (_queryAssigned.Count() > 0)
                        {
                            _lblInvalidStatus.Text = Localization.GetString("cantDelete.Text", LocalResourceFile);
                            _lblInvalidStatus.Visible = true;
                            bindData();
                            return;
                        }
                   
                        ZalneLix_CB_OrderStatus _st = db.ZalneLix_CB_OrderStatus.Single(c => c.StatusId == _id);
                        db.ZalneLix_CB_OrderStatus.DeleteOnSubmit(_st);
                        // SubmitChanges sends the delete to the database before the grid is
                        // rebound below.
                        db.SubmitChanges();
                       

                    }
                    bindData();
                    break;
            }

           

        }
        #endregion

        #region Optional Interfaces

        /// <summary>
        /// Registers the module actions required for interfacing with the portal framework
        /// </summary>
        public ModuleActionCollection ModuleActions
        {
            get
            {
                var actions = new ModuleActionCollection();
                // Adds a single menu action pointing to the "CreateEditList" edit control,
                // available at edit access level.
                actions.Add(GetNextActionID(), Localization.GetString("CreateList.Action", this.LocalResourceFile), ModuleActionType.AddContent, "", "", EditUrl("CreateEditList"), false, DotNetNuke.Security.SecurityAccessLevel.Edit, true, false);
                return actions;
            }
        }
        #endregion

        #region Web Form Designer generated code

        /// <summary>
        /// This call is required by the ASP.NET Web Form Designer.
        /// </summary>
        /// <remarks>
        /// </remarks>
        private void initializeComponent()
        {
            // Handlers are attached in code from OnInit, so they exist before the load and
            // postback events are raised.
            Load += new EventHandler(this.page_Load);
            _grdList.RowDataBound += new GridViewRowEventHandler(this.GrdListRowDataBound);
            _grdList.RowCommand += new GridViewCommandEventHandler(this.GrdListRowCommand);
            this._btnCreateStatus.Click += new EventHandler(btnCreateStatus_Click);
          
            this._btnSave.Click += new EventHandler(btnSave_Click);
            this._btnCancel.Click += new EventHandler(btnCancel_Click);
            _grdList.PageIndexChanging += new GridViewPageEventHandler(this.GrdListPageIndexChanging);

        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            _pnlCreateEditStatus.Visible = false;
            // Clearing the id makes the next save insert instead of update.
            Session[Consts._c_StatusId] = null;
        }
        private void btnSave_Click(object sender, EventArgs e)
        {
            loadFromResources();
            Int32 _sequence=0;
            // The sequence is validated first; on failure the message comes from the
            // "invalidPrice.Text" resource key and nothing is saved.
            if (!Int32.TryParse(_txtStatusSequence.Text.Trim(), out _sequence))
            {
                _lblInvalidStatus.Text = Localization.GetString("invalidPrice.Text", LocalResourceFile);
                _lblInvalidStatus.Visible = true;                
                return;
            }
            // A blank or whitespace-only name shows the default text that loadFromResources put in
            // the error label.
            if (_txtStatusName.Text.Trim() != "")
            {
                using (CBClassesDataContext db = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
                {
                    
                    // -1 marks a new status; both isUnique and the query below treat it that way.
                    Int32 tempId = -1;

                    if (Session[Consts._c_StatusId] != null)
                    {
                        tempId = Convert.ToInt32(Session[Consts._c_StatusId]);
                    }
                    // isUnique writes its own message on failure; the panel stays open and the
                    // Session id is kept, so the user can correct the name.
                    if (!isUnique(tempId, _txtStatusName.Text.Trim()))
                    {
                        return;
                    }

                    IQueryable<ZalneLix_CB_OrderStatus> _query = db.ZalneLix_CB_OrderStatus.Where(cc => cc.StatusId == tempId);

                    // No row with tempId means insert, either for a new status (-1) or when the
                    // edited row no longer exists; otherwise that row is updated. Example: after
                    // Create, tempId is -1, Count is 0, and a new row is inserted.
                    if (_query.Count() < 1)
                    {
                        ZalneLix_CB_OrderStatus _status = new ZalneLix_CB_OrderStatus
                        {
                         
                            StatusName = _txtStatusName.Text.Trim(),
                            Sequence = Convert.ToInt32(_txtStatusSequence.Text.Trim()),
                            StatusColor = _txtStatusColor.Text
                        };
                        db.ZalneLix_CB_OrderStatus.InsertOnSubmit(_status);

                    }
                    else
                    {
                        ZalneLix_CB_OrderStatus _status = _query.Single();
                        
                        _status.StatusName = _txtStatusName.Text.Trim();
                        _status.Sequence = Convert.ToInt32(_txtStatusSequence.Text.Trim());
                        _status.StatusColor = _txtStatusColor.Text;
                    }
                    db.SubmitChanges();
                }
                // Rebinding after saving shows the new or changed row in its sequence position,
                // then the panel closes and the edit id is cleared.
                bindData();
                _pnlCreateEditStatus.Visible = false;
                Session[Consts._c_StatusId] = null;
            }
            else
            {
                _lblInvalidStatus.Visible = true;
            }
        }

        
        private void btnCreateStatus_Click(object sender, EventArgs e)
        {
            _pnlCreateEditStatus.Visible = true;
            _txtStatusName.Text = string.Empty;
            // A new status starts with sequence 1, which the user can change before saving.
            _txtStatusSequence.Text = "1";
            loadFromResources();
            Session[Consts._c_StatusId] = null;
        }
      


        #endregion

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            initializeComponent();
            _clpckStatusColor.AppKey = Consts.C_APP_KEY;
            
        }

        #region Controls

        protected System.Web.UI.WebControls.GridView _grdList;

        protected System.Web.UI.WebControls.LinkButton _btnCreateStatus;
        protected System.Web.UI.WebControls.LinkButton _btnCancel;
        protected System.Web.UI.WebControls.LinkButton _btnSave;
        protected System.Web.UI.WebControls.Panel _pnlCreateEditStatus;

        protected System.Web.UI.WebControls.TextBox _txtStatusName;
        protected System.Web.UI.WebControls.TextBox _txtStatusColor;
        protected System.Web.UI.WebControls.TextBox _txtStatusSequence;
        protected System.Web.UI.WebControls.Label _lblInvalidStatus;

        protected ZalneLix.CB.ComponentArt.Web.UI.ColorPicker _clpckStatusColor;
        protected System.Web.UI.HtmlControls.HtmlGenericControl hexoutput;
        
        #endregion

        private void loadFromResources() {
            // Every caption comes from the control's local resource file.
            _btnCreateStatus.Text = Localization.GetString("_btnCreateStatus.Text", this.LocalResourceFile);
            _btnCancel.Text = Localization.GetString("_btnCancel.Text", this.LocalResourceFile);
            _btnSave.Text = Localization.GetString("_btnSave.Text", this.LocalResourceFile);
            _lblInvalidStatus.Text = Localization.GetString("_lblInvalidStatus.Text", LocalResourceFile);
            // Hiding the error here means each caller starts with no error showing; callers that
            // report an error set it after calling this.
            _lblInvalidStatus.Visible = false;
        }
        
        #region Private Methods

        private void bindData() {

            using (CBClassesDataContext db = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
            {
                // DataBind enumerates the query while the context is still open; binding after the
                // using block would use a disposed context.
                _grdList.DataSource = db.ZalneLix_CB_OrderStatus.OrderBy(s => s.Sequence);
                _grdList.DataBind();
            }
        }

        /// <summary>
        /// Returns false and shows the "nonUnique" message when another status already has this
        /// name, ignoring case. For a new status (pId -1) any match counts. When editing, the row's
        /// own id is excluded, so saving with the same name passes. Example: renaming id 3 from
        /// "Shipped" to "shipped" matches only id 3, which is excluded, so the name counts as
        /// unique.
        /// </summary>
        private bool isUnique(Int32 pId, string pValueToCheck) {
            bool _res = true;
            using (CBClassesDataContext db = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
            {
                if (pId == -1)
                {
                    // Lowering both sides makes the comparison case-insensitive however the
                    // database collation compares text.
                    IQueryable<ZalneLix_CB_OrderStatus> _query = db.ZalneLix_CB_OrderStatus.Where(cc => cc.StatusName.ToLower() == pValueToCheck.ToLower());
                    if (_query.Count() > 0)
                    {
                        _lblInvalidStatus.Text = Localization.GetString("nonUnique", this.LocalResourceFile);
                        _lblInvalidStatus.Visible = true;
                        _res = false;
                    }
                }
                else
                {
                    IQueryable<ZalneLix_CB_OrderStatus> _query =
                        db.ZalneLix_CB_OrderStatus.Where(
                            cc => cc.StatusName.ToLower() == pValueToCheck.ToLower() && cc.StatusId != pId);
                    if (_query.Count() > 0)
                    {
                        _lblInvalidStatus.Text = Localization.GetString("nonUnique", this.LocalResourceFile);
                        _lblInvalidStatus.Visible = true;
                        _res = false;
                    }
                }
            }
            return _res;
        }

        #endregion
    }
}
