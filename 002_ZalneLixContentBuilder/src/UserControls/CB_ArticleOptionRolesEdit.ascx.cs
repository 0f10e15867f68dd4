/*
 * Lets an editor attach portal roles to a product option and remove them again. The option id and
 * post id are read from the request on every load. On the first load the control binds the portal
 * list, then the roles of the selected portal, then the roles already attached to the option.
 * Adding and deleting each write through the LINQ data context inside a TransactionScope, then
 * rebuild the attached-role list for the portal still selected in _ddlPortals. The referring URL
 * is kept in ViewState so the back link can return to it.
 */
using System;
using System.Collections;
using System.Linq;
using System.Data;
using System.Web;
using ZalneLix.ContentBuilder.LINQ;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Entities.Users;
using DotNetNuke.Security.Roles;
using DotNetNuke.Common;
using System.Web.UI.WebControls;
using DotNetNuke.Entities.Modules;
using System.Transactions;

namespace ZalneLix.ContentBuilder.UserControls
{
    /// <summary>
    ///		Edits the roles granted by a product option.
    /// </summary>
    public partial class CB_ArticleOptionRolesEdit : PortalModuleBase
    {
        #region Private Members
        /// <summary>
        /// Option id from the request, or -1 when the request has none; this value is also passed
        /// to the data provider when the attached roles are listed.
        /// </summary>
        private int _mItemId = -1;
        /// <summary>
        /// Post id from the request, copied into each new option-role row; it stays -1 when absent.
        /// </summary>
        private int _mPostId = -1;

        private void Page_Load(object sender, EventArgs e)
        {
            // Fields are not kept between requests, so both ids are read again on every request,
            // postbacks included; Convert.ToInt32 throws on a value that is not numeric.
            if (Request[Consts._c_OptionId] != null)
                _mItemId = Convert.ToInt32(Request[Consts._c_OptionId]);

            if (Request[Consts._c_PostId] != null)
                _mPostId = Convert.ToInt32(Request[Consts._c_PostId]);

            // The referrer is stored only on the first load, so after postbacks it still points at
            // the page that opened this control, not at this page.
            if (!Page.IsPostBack)
            {
                ViewState["UrlRefferer2"] = Request.UrlReferrer;
                // Binding happens only once; on postbacks the lists keep their items and selection
                // from view state.
                GetPortalsData();
            }
        }
        #endregion

        #region Base Method Implementations
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }
        #endregion

        #region Web Form Designer generated code
        /// <summary>
        /// initialize components
        /// </summary>
        private void InitializeComponent()
        {
            Load += new EventHandler(Page_Load);
            _ddlPortals.SelectedIndexChanged += new EventHandler(_ddlPortals_SelectedIndexChanged);
            _lnkDelete.Click += new EventHandler(_lnkDelete_Click);
            _lnkBack.Click += new EventHandler(_lnkBack_Click);
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// back
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _lnkBack_Click(object sender, EventArgs e)
        {
            // Falls back to the portal's default navigation URL when no referrer was recorded, for
            // example when the page was opened directly.
            object referrer = ViewState["UrlRefferer2"];
            Response.Redirect(referrer != null ? referrer.ToString() : Globals.NavigateURL(), true);
        }

        /// <summary>
        /// delete the role
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void _lnkDelete_Click(object sender, EventArgs e)
        {
            // With no attached role selected there is nothing to delete.
            if (string.IsNullOrEmpty(_lbcArtRoles.SelectedValue))
                return;

            using (var dc = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
            {
                using (var scope = new TransactionScope())
                {
                    // The list item's value is the OptionRoleId set in bindArticleRoles, so at
                    // most one row matches.
                    var query =
                        (from cc in dc.ZalneLix_CB_ProductOptionRoles
                         where cc.OptionRoleId == Convert.ToInt32(_lbcArtRoles.SelectedValue)
                         select cc).SingleOrDefault();
                    dc.ZalneLix_CB_ProductOptionRoles.DeleteOnSubmit(query);
                    dc.SubmitChanges();
                    // Complete lets the transaction commit when the scope is disposed; without it
                    // the deletion would be rolled back.
                    scope.Complete();
                }
            }
            // Rebinds the list so the removed role disappears, keeping the currently selected
            // portal.
            bindArticleRoles(Convert.ToInt32(_ddlPortals.SelectedValue));
        }

        /// <summary>
        /// add the role
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void _lnkUpdate_Click(object sender, EventArgs e)
        {
            using (var dc = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
            {
                using (var scope = new TransactionScope())
                {
                    // MonthYear and SetRoleOption come from the selected radio values, and
                    // Convert.ToChar needs each of them to be exactly one character.
                    // NumberOfMonthYear must be an integer, or Convert.ToInt32 throws. RoleId
                    // comes from _ddlRoles, which lists only the roles of the selected portal.
                    var optionRole = new ZalneLix_CB_ProductOptionRole
                    {
                        MonthYear = Convert.ToChar(_rlbExpiryMonthYear.SelectedValue),
                        NumberOfMonthYear = Convert.ToInt32(_txtSubscriptionTime.Text),
                        PostId = _mPostId,
                        RoleId = Convert.ToInt32(_ddlRoles.SelectedValue),
                        OptionId = _mItemId,
                        SetRoleOption = Convert.ToChar(_rblRoleOption.SelectedValue)
                    };


                    dc.ZalneLix_CB_ProductOptionRoles.InsertOnSubmit(optionRole);
                    dc.SubmitChanges();
                    // Commits the insert when the scope is disposed; without this call the new row
                    // would be rolled back.
                    scope.Complete();
                }

            }
            bindArticleRoles(Convert.ToInt32(_ddlPortals.SelectedValue));
        }

        /// <summary>
        /// select different portal
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _ddlPortals_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Switching portal reloads both the roles that can be picked and the roles already
            // attached to this option in that portal.
            bindPortalRoles(Convert.ToInt32(_ddlPortals.SelectedValue));
            bindArticleRoles(Convert.ToInt32(_ddlPortals.SelectedValue));
        }

        #endregion

        #region Methods

        /// <summary>
        /// Order matters: the portal drop-down is bound first because both role bindings read its
        /// selected value, which right after DataBind is the first portal in the list.
        /// </summary>
        public void GetPortalsData()
        {
            GetAllPortals();
            SetArticlesPortals();
            bindPortalRoles(Convert.ToInt32(_ddlPortals.SelectedValue));
            bindArticleRoles(Convert.ToInt32(_ddlPortals.SelectedValue));
        }

        private void GetAllPortals()
        {
            PortalSettings pS = (PortalSettings)HttpContext.Current.Items["PortalSettings"];
            bool isSuper = Utils.UserIsSuperUser(pS.PortalId, Context.User.Identity.Name);
            UserController uc = new UserController();
            int currentUserId = UserController.GetUserByName(PortalId, Context.User.Identity.Name).UserID;
            PortalController pc = new PortalController();
            ArrayList portals = pc.GetPortals();
            ArrayList userPortals = new ArrayList();
            // A superuser is offered every portal; any other user is offered only the portals
            // whose AdministratorId equals their user id.
            foreach (PortalInfo p in portals)
            {
                if (currentUserId == p.AdministratorId || isSuper)
                {
                    userPortals.Add(p);
                }
            }
            // When nothing matched, only the current portal is offered, so the drop-down is never
            // empty and its selected value can still be parsed.
            if (userPortals.Count == 0)
            {
                userPortals.Add(pc.GetPortal(PortalId));
            }

            _ddlPortals.DataValueField = "PortalId";
            _ddlPortals.DataTextField = "PortalName";
            _ddlPortals.DataSource = userPortals;
            _ddlPortals.DataBind();
        }

        private void SetArticlesPortals()
        {
            PortalSettings ps = (PortalSettings)HttpContext.Current.Items["PortalSettings"];
            UserInfo uInfo =  UserController.GetCurrentUserInfo();
            bool isAdmin = uInfo.IsInRole(ps.AdministratorRoleName.ToString());
            bool isSuper = Utils.UserIsSuperUser(ps.PortalId, Context.User.Identity.Name);
        }

        /// <summary>
        /// Fills the role picker with the roles of portal prtId; each item's value is the RoleId
        /// that _lnkUpdate_Click stores on a new row.
        /// </summary>
        private void bindPortalRoles(int prtId)
        {
            RoleController rc = new RoleController();
            ArrayList portalRoles = rc.GetPortalRoles(prtId);
            _ddlRoles.DataTextField = "RoleName";
            _ddlRoles.DataValueField = "RoleId";
            _ddlRoles.DataSource = portalRoles;
            _ddlRoles.DataBind();
        }

        private void bindArticleRoles(int prtId)
        {
            // Items are appended below, so the list is cleared first; otherwise a rebind after an
            // add or a delete would show duplicates.
            _lbcArtRoles.Items.Clear();
            IDataReader dr = DataProvider.Instance().ZalneLix_CB_OptionRoles_GetByOptionId(_mItemId, prtId);
            DataTable roleData = DotNetNuke.Common.Globals.ConvertDataReaderToDataTable(dr);
            foreach (DataRow r in roleData.Rows)
            {
                string itemText = "'{0}', expires in {1} {2} from purchase date";// 'Admin', expires in 10 Month from purchase date
                // Example: RoleName Admin, NumberOfMonthYear 10 and MonthYear "M" give "'Admin',
                // expires in 10 Month from purchase date"; any MonthYear other than "M" prints
                // Year.
                itemText = string.Format(itemText, r["RoleName"], r["NumberOfMonthYear"],
                                         ((r["MonthYear"].ToString() == "M") ? "Month" : "Year"));
                // The item value is the OptionRoleId, which _lnkDelete_Click reads to find the row
                // to remove.
                ListItem li = new ListItem(itemText, r["OptionRoleId"].ToString());
                _lbcArtRoles.Items.Add(li);
            }
        }
        #endregion
    }
}
