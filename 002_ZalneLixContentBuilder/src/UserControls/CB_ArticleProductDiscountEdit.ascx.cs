/*
 * Creates or edits a single product discount row. Each request reads the discount id and the post
 * id from the query string into two fields that the bind, uniqueness and save methods share. On
 * the first load it fills the user, role and product option lists before loading any existing row,
 * so that stored ids can be matched to list items. On save it checks the price, the name and that
 * the name is unique within the product. It then inserts or updates through one LINQ data context
 * and redirects to the page that opened the editor.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using DotNetNuke.Common;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Modules.Actions;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Entities.Users;
using DotNetNuke.Security;
using DotNetNuke.Security.Roles;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Services.Localization;
using DotNetNuke.Services.Log.EventLog;

using ZalneLix.ContentBuilder.LINQ;

namespace ZalneLix.ContentBuilder.UserControls
{
    public class CB_ArticleProductDiscountEdit : PortalModuleBase
    {
        #region Event Handlers

        /// <summary>
        /// Discount being edited; -1 when the request carries no discount id. Then bindData fills
        /// nothing, isUnique compares against every discount of the product, and save inserts a new
        /// row if no row matches the id.
        /// </summary>
        private int _mItemId = -1;

        /// <summary>
        /// Product the discount belongs to. It filters the option list, scopes the name uniqueness
        /// check and is written into ProductId on save.
        /// </summary>
        private int _mPostId = -1;

        private void page_Load(object sender, EventArgs e)
        {
            try
            {
                // Parsed again on every request, including postbacks, because neither id is kept
                // in ViewState. A non-numeric value throws, and the catch below reports it through
                // ProcessModuleLoadException.
                if (Request[Consts._c_DiscountId] != null) _mItemId = Convert.ToInt32(Request[Consts._c_DiscountId]);
                if (Request[Consts._c_PostId] != null) _mPostId = Convert.ToInt32(Request[Consts._c_PostId]);
                cmdStart.NavigateUrl = DotNetNuke.Common.Utilities.Calendar.InvokePopupCal(_txtStart);
                cmdStop.NavigateUrl = DotNetNuke.Common.Utilities.Calendar.InvokePopupCal(_txtStop);
                if (!Page.IsPostBack)
                {
                    // Stored only on the first load so that after postbacks Cancel and Save return
                    // to the opening page rather than this one. It is null when the browser sent
                    // no referrer, and the redirects then fall back to NavigateURL.
                    ViewState["UrlRefferer3"] = Page.Request.UrlReferrer;
                    loadFromResources();
                    // The lists are bound before bindData so that its SelectedValue assignments
                    // can find matching items. The user radio default is set before bindData so
                    // that an existing row's values override it.
                    bindUsers();
                    bindRoles();
                    bindProductOptions();
                    _rbAppliedToUser.Checked = true;
                    bindData();
                }
            }
            catch (Exception exc)
            {
                Exceptions.ProcessModuleLoadException(this, exc);
            }
        }

        private void bindProductOptions()
        {
            using (var LINQtb = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
            {
                // Only options that belong to the current product are offered, keyed by OptionId.
                var query = from cc in LINQtb.ZalneLix_CB_ProductOptions where cc.PostId == _mPostId select cc;
                _ddlProductOptions.DataValueField = "OptionId";
                _ddlProductOptions.DataTextField = "OptionName";
                _ddlProductOptions.DataSource = query;
                _ddlProductOptions.DataBind();
            }
        }

        private void bindRoles()
        {
            var rc = new RoleController();
            var arrRoles = rc.GetPortalRoles(PortalId);
            _ddlRoles.DataTextField = "RoleName";
            _ddlRoles.DataValueField = "RoleId";
            _ddlRoles.DataSource = arrRoles;
            _ddlRoles.DataBind();
        }

        private void bindUsers()
        {
            var users = UserController.GetUsers(PortalId);
            _ddlUsers.DataTextField = "Username";
            _ddlUsers.DataValueField = "UserID";
            _ddlUsers.DataSource = users;
            _ddlUsers.DataBind();
        }

        public ModuleActionCollection ModuleActions
        {
            get
            {
                var Actions = new ModuleActionCollection();
                // Registers one edit-level action that links to the CreateEditList control.
                Actions.Add(GetNextActionID(), Localization.GetString("CreateList.Action", LocalResourceFile), "AddContent.Action", "",
                    "", EditUrl("CreateEditList"), false, SecurityAccessLevel.Edit, true, false);
                return Actions;
            }
        }

        #endregion

        #region Web Form Designer generated code

        protected override void OnInit(EventArgs e)
        {
            // Handlers are wired here, in OnInit, so they are attached before the Load and Click
            // events fire.
            base.OnInit(e);
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Load += page_Load;
            _btnSave.Click += btnSave_Click;
            _btnCancel.Click += btnCancel_Click;
        }

        #endregion

        protected LinkButton _btnCancel;

        protected LinkButton _btnSave;

        protected TextBox _txtDiscountName;

        protected Label _lblInvalidDiscount;

        protected TextBox _txbPrice;

        protected RadioButton _rbAppliedToRole;

        protected RadioButton _rbAppliedToUser;

        protected RadioButton _rbGlobalAll;

        protected RadioButton _rbGlobalSelectedOption;

        protected RadioButtonList _rblType;

        protected DropDownList _ddlUsers;

        protected DropDownList _ddlRoles;

        protected DropDownList _ddlProductOptions;

        protected TextBox _txtStart;

        protected TextBox _txtStop;

        protected HyperLink cmdStart;

        protected HyperLink cmdStop;

        protected TextBox _txtDiscountCode;

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Same return path as a successful save; the true argument ends the response at once.
            if (ViewState["UrlRefferer3"] != null)
                Response.Redirect(ViewState["UrlRefferer3"].ToString(), true);
            else
                Response.Redirect(Globals.NavigateURL(), true);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Resets the label text and hides it so an earlier error does not linger. It must run
            // before the checks below, which show the label again on failure.
            loadFromResources();
            decimal amount;
            // On failure a fixed English message is shown and nothing is saved.
            if (!decimal.TryParse(_txbPrice.Text, out amount))
            {
                _lblInvalidDiscount.Text = "Price has invalid value";
                _lblInvalidDiscount.Visible = true;
                return;
            }
            // A blank or whitespace-only name skips saving and shows the localized
            // invalid-discount text set by loadFromResources.
            if (_txtDiscountName.Text.Trim() != "")
            {
                int tempId = _mItemId;
                // isUnique sets its own error message on the label, so the method simply returns
                // when the name is taken.
                if (!isUnique(tempId, _txtDiscountName.Text.Trim())) return;
                using (var LINQDB = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
                {
                    var discountQuery = from cc in LINQDB.ZalneLix_CB_ProductDiscounts where cc.DiscountId == tempId select cc;
                    int? nullValue = null;
                    // No matching row means insert; otherwise the row is updated. Single would
                    // throw if two rows shared the id.
                    if (discountQuery.Count() < 1)
                    {
                        // Role and user ids are stored only when their radio is checked, and
                        // OptionId only when the selected-option radio is checked. DiscountType
                        // keeps just the first character of the chosen list value.
                        var newDiscount = new ZalneLix_CB_ProductDiscount
                        {
                            DiscountName = _txtDiscountName.Text.Trim(),
                            DiscountCode = _txtDiscountCode.Text.Trim(),
                            Amount = Convert.ToDecimal(_txbPrice.Text),
                            ProductId = _mPostId,
                            AppliedRoleId = _rbAppliedToRole.Checked ? (int?) Convert.ToInt32(_ddlRoles.SelectedValue) : nullValue,
                            AppliedUserId =  _rbAppliedToUser.Checked ? (int?) Convert.ToInt32(_ddlUsers.SelectedValue) : nullValue,
                            DiscountType = _rblType.SelectedValue[0],
                            IsGlobal = _rbGlobalAll.Checked,
                            OptionId = _rbGlobalSelectedOption.Checked ? (int?) Convert.ToInt32(_ddlProductOptions.SelectedValue) : nullValue
                        };
                        // On insert, blank date boxes leave DateStart and DateStop unset.
                        if (_txtStart.Text.Trim() != "")
                        {
                            newDiscount.DateStart = Convert.ToDateTime(_txtStart.Text);
                        }
                        if (_txtStop.Text.Trim() != "")
                        {
                            newDiscount.DateStop = Convert.ToDateTime(_txtStop.Text);
                        }
                        LINQDB.ZalneLix_CB_ProductDiscounts.InsertOnSubmit(newDiscount);
                    }
                    else
                    {
                        var x = discountQuery.Single();
                        x.DiscountName = _txtDiscountName.Text.Trim();
                        x.DiscountCode = _txtDiscountCode.Text.Trim();
                        x.Amount = Convert.ToDecimal(_txbPrice.Text);
                        x.ProductId = _mPostId;
                        x.AppliedRoleId = _rbAppliedToRole.Checked ? (int?) Convert.ToInt32(_ddlRoles.SelectedValue) : nullValue;
                        x.AppliedUserId = _rbAppliedToUser.Checked ? (int?) Convert.ToInt32(_ddlUsers.SelectedValue) : nullValue;
                        x.DiscountType = _rblType.SelectedValue[0];
                        x.IsGlobal = _rbGlobalAll.Checked;
                        x.OptionId = _rbGlobalSelectedOption.Checked ? (int?) Convert.ToInt32(_ddlProductOptions.SelectedValue) : nullValue;
                        if (_txtStart.Text.Trim() != "")
                        {
                            x.DateStart = Convert.ToDateTime(_txtStart.Text);
                        }
                        else
                        {
                            // On update, a blank box clears the stored date, so removing a date in
                            // the form removes it from the row.
                            x.DateStart = null;
                        }
                        if (_txtStop.Text.Trim() != "")
                        {
                            x.DateStop = Convert.ToDateTime(_txtStop.Text);
                        }
                        else
                        {
                            x.DateStop = null;
                        }
                    }
                    // One SubmitChanges commits either the insert or the update.
                    LINQDB.SubmitChanges();
                }
                // Redirects only after the submit succeeds; a failed submit throws before reaching
                // this point.
                if (ViewState["UrlRefferer3"] != null)
                    Response.Redirect(ViewState["UrlRefferer3"].ToString(), true);
                else
                    Response.Redirect(Globals.NavigateURL(), true);
            }
            else
            {
                _lblInvalidDiscount.Visible = true;
            }
        }

        private void loadFromResources()
        {
            _btnCancel.Text = Localization.GetString("_btnCancel.Text", LocalResourceFile);
            _btnSave.Text = Localization.GetString("_btnSave.Text", LocalResourceFile);
            _lblInvalidDiscount.Text = Localization.GetString("_lblInvalidDiscount.Text", LocalResourceFile);
            _lblInvalidDiscount.Visible = false;
        }

        private void bindData()
        {
            // New discounts default to today's start date; an existing row's DateStart replaces it
            // below when present.
            _txtStart.Text = DateTime.Now.ToShortDateString();
            if (_mItemId == -1) return;
            var LINQDB = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString());
            try
            {
                var query = from cc in LINQDB.ZalneLix_CB_ProductDiscounts where cc.DiscountId == _mItemId select cc;
                // If no row has this id, x is null and the next line throws, which page_Load's
                // catch then reports.
                var x = query.SingleOrDefault();
                _txtDiscountName.Text = x.DiscountName;
                _txtDiscountCode.Text = x.DiscountCode;
                _txbPrice.Text = x.Amount.ToString("0.00");
                _ddlUsers.ClearSelection();
                _ddlRoles.ClearSelection();
                // A null nullable id becomes an empty string through ToString.
                _ddlUsers.SelectedValue = x.AppliedUserId.ToString();
                _ddlRoles.SelectedValue = x.AppliedRoleId.ToString();
                _rblType.SelectedValue = x.DiscountType.ToString();
                _ddlProductOptions.SelectedValue = x.OptionId.ToString();
                // The radio states are rebuilt from the row. A role or user id marks its radio,
                // and IsGlobal chooses between the all-options and the selected-option radios.
                _rbAppliedToRole.Checked = x.AppliedRoleId.HasValue;
                _rbAppliedToUser.Checked = x.AppliedUserId.HasValue;
                _rbGlobalAll.Checked = x.IsGlobal;
                _rbGlobalSelectedOption.Checked = !x.IsGlobal;
                _ddlProductOptions.SelectedValue = x.OptionId.ToString();
                if (x.DateStart != null)
                {
                    _txtStart.Text = Convert.ToDateTime(x.DateStart).ToShortDateString();
                }
                if (x.DateStop != null)
                {
                    _txtStop.Text = Convert.ToDateTime(x.DateStop).ToShortDateString();
                }
            }
            finally
            {
                // Disposing in finally releases the data context even when filling the controls
                // throws.
                LINQDB.Dispose();
            }
        }

        /// <summary>
        /// Returns false and shows the localized nonUnique message when another discount of the
        /// same product has the same name, compared case-insensitively. For example, editing
        /// discount 7 named Summer and saving it as summer passes because row 7 is excluded. A
        /// different row of that product named SUMMER would make it fail.
        /// </summary>
        private bool isUnique(int pId, string pValueToCheck)
        {
            var returnValue = true;
            using (var LINQtb = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
            {
                if (pId == -1)
                {
                    // A new discount has no row of its own to exclude, so any name match within
                    // the product counts.
                    var query = from cc in LINQtb.ZalneLix_CB_ProductDiscounts where cc.DiscountName.ToLower() == pValueToCheck.ToLower() && cc.ProductId == _mPostId select cc;
                    if (query.Count() > 0)
                    {
                        _lblInvalidDiscount.Text = Localization.GetString("nonUnique", LocalResourceFile);
                        _lblInvalidDiscount.Visible = true;
                        returnValue = false;
                    }
                }
                else
                {
                    // An existing discount excludes its own id, so saving without renaming does
                    // not count as a duplicate.
                    var query = from cc in LINQtb.ZalneLix_CB_ProductDiscounts where cc.DiscountName.ToLower() == pValueToCheck.ToLower() && cc.DiscountId != pId && cc.ProductId == _mPostId select cc;

                    if (query.Count() > 0)
                    {
                        _lblInvalidDiscount.Text = Localization.GetString("nonUnique", LocalResourceFile);
                        _lblInvalidDiscount.Visible = true;
                        returnValue = false;
                    }
                }
                return returnValue;
            }
        }
    }
}
