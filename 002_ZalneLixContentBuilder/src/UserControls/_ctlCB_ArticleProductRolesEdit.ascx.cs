/*
 * Links roles to a product post (ItemID) as timed subscriptions. The user picks a portal, which
 * fills the roles dropdown with that portal's roles and the list box with the post's existing role
 * links for that portal. Update always inserts a new link with a month-or-year unit and a count,
 * and Delete removes the selected link; both then refresh the list box. The host must set ItemID
 * before calling GetPortalsData, which fills the portal dropdown and then binds both lists for the
 * selected portal.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;

using System.Transactions;
using System.Web;

using DotNetNuke.Common;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Security.Roles;
using DotNetNuke.Services.Localization;
using ZalneLix.ContentBuilder.LINQ;
using DotNetNuke.Entities.Users;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Security;

namespace ZalneLix.ContentBuilder.UserControls
{
    public class CB_ArticleProductRolesEdit : PortalModuleBase
    {
        protected DotNetNuke.UI.UserControls.LabelControl pl_Chbx;
        protected System.Web.UI.WebControls.DropDownList _ddlPortals;
        protected System.Web.UI.WebControls.DropDownList _ddlRoles;
        protected System.Web.UI.WebControls.RadioButtonList _rlbExpiryMonthYear;
        protected System.Web.UI.WebControls.LinkButton _lnkUpdate;
        protected System.Web.UI.WebControls.TextBox _txtSubscriptionTime;
        protected System.Web.UI.WebControls.ListBox _lbcArtRoles;
        protected System.Web.UI.WebControls.LinkButton _lnkDelete;

        /// <summary>
        /// Stays -1 until the host sets ItemID. It is used both when inserting links and when
        /// listing them.
        /// </summary>
        int mItemID = -1;
        string mName;
        void Page_Load(object sender, EventArgs e)
        {
        }

        protected override void OnInit(EventArgs e)
        {
            // Handlers are attached before base.OnInit, so they are in place before Load fires.
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            Load += new System.EventHandler(this.Page_Load);
            _ddlPortals.SelectedIndexChanged += new EventHandler(_ddlPortals_SelectedIndexChanged);
            _lnkDelete.Click += new EventHandler(_lnkDelete_Click) ;
        }
        //delete
        protected void _lnkDelete_Click(object sender, EventArgs e)
        {
            // Does nothing when no link is selected in the list box.
            if(string.IsNullOrEmpty(_lbcArtRoles.SelectedValue))
                return;
            using (CBClassesDataContext db = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
            using (TransactionScope scope = new TransactionScope())
            {

                // The list item value is PostRoleId, as set in bindArticleRoles.
                ZalneLix.ContentBuilder.LINQ.ZalneLix_CB_ProductRole d = db.ZalneLix_CB_ProductRoles.Where(cc => cc.PostRoleId == Convert.ToInt32(_lbcArtRoles.SelectedValue)).SingleOrDefault();
                db.ZalneLix_CB_ProductRoles.DeleteOnSubmit(d);

                db.SubmitChanges();

                scope.Complete();
            }

            // Refreshes the link list for the current portal so the removed entry disappears.
            bindArticleRoles(Convert.ToInt32(_ddlPortals.SelectedValue));
        }

        protected void _lnkUpdate_Click(object sender, EventArgs e)
        {
            //everyTime do insert
            using (CBClassesDataContext db = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
            using (TransactionScope scope = new TransactionScope())
            {

                // Convert.ToChar needs a single-character radio value, such as "M", and
                // Convert.ToInt32 needs numeric text, such as "6" for six months. If either
                // throws, this happens before SubmitChanges and nothing is saved.
                ZalneLix_CB_ProductRole entity = new ZalneLix_CB_ProductRole
                {
                    MonthYear = Convert.ToChar(_rlbExpiryMonthYear.SelectedValue),
                    NumberOfMonthYear = Convert.ToInt32(_txtSubscriptionTime.Text),
                    PostId = ItemID,
                    RoleId = Convert.ToInt32(_ddlRoles.SelectedValue)
                };
                db.ZalneLix_CB_ProductRoles.InsertOnSubmit(entity);

                db.SubmitChanges();

                scope.Complete();
            }
            // Refreshes the link list for the current portal so the new entry shows.
            bindArticleRoles(Convert.ToInt32( _ddlPortals.SelectedValue));
 
        }


        //portals DropDown changed
        void _ddlPortals_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The roles dropdown and the link list both follow the chosen portal, so both are
            // rebound.
            bindPortalRoles( Convert.ToInt32(_ddlPortals.SelectedValue));

            //bind selected articles
            bindArticleRoles(Convert.ToInt32(_ddlPortals.SelectedValue));
        }




        public int ItemID
        {
            get { return mItemID; }
            set { mItemID = value; }
        }
        #region Public Methods

        public void GetPortalsData()
        {

            // After DataBind the portal dropdown has a selected value, which the two following
            // binds read. Calling them before the portals are bound would leave nothing to select.
            GetAllPortals();
            SetArticlesPortals();
            bindPortalRoles( Convert.ToInt32(_ddlPortals.SelectedValue));
            bindArticleRoles(Convert.ToInt32(_ddlPortals.SelectedValue));
        }


        public string ResourceText
        {
            set
            {
                try
                {
                    pl_Chbx.Text = value;
                    // Adds a trailing colon when the text has none. For example, "Role" becomes
                    // "Role:" and "Role:" stays as it is.
                    if (pl_Chbx.Text.IndexOf(":") == -1)
                        pl_Chbx.Text += ":";
                }
                catch
                {
                    // If setting the text throws, the label is left empty.
                    pl_Chbx.Text = string.Empty;
                }

            }
        }

        public string ResourceHelp
        {
            set
            {
                try
                {
                    pl_Chbx.HelpText = value;
                }
                catch
                {
                    pl_Chbx.HelpText = string.Empty;
                }

            }
        }
        public string Name
        {
            get { return mName; }
            set { mName = value; }
        }
        #endregion



        private void GetAllPortals()
        {
            // Reads the current portal's settings from the request items, where DotNetNuke stores
            // them.
            PortalSettings portalSettings = ((PortalSettings)HttpContext.Current.Items["PortalSettings"]);
            bool isSuperUser = Utils.UserIsSuperUser(portalSettings.PortalId, Context.User.Identity.Name);

            
            UserController userController = new UserController();
            // Looks up the current user in the current portal. Their UserID is compared with each
            // portal's AdministratorId below.
            DotNetNuke.Entities.Users.UserInfo userInfo = UserController.GetUserByName(PortalId, Context.User.Identity.Name);

            

            int userId = userInfo.UserID;
            var pc = new PortalController();
            var portals = pc.GetPortals();
            ArrayList userPortals = new ArrayList();

            foreach (PortalInfo pi in portals)
            {
                // Super users get every portal. Other users get only the portals they administer.
                if (userId == pi.AdministratorId || isSuperUser)
                {
                    userPortals.Add(pi);
                }
            }

            // Falls back to the current portal so the dropdown is never empty for a user who
            // administers none.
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

            bool isAdminRole = UserController.GetCurrentUserInfo().IsInRole(ps.AdministratorRoleName.ToString());

            bool isSuperUser = Utils.UserIsSuperUser(ps.PortalId, Context.User.Identity.Name);
        }

        private void bindPortalRoles(int prtId)
        {
            
            ArrayList portalRoles = new RoleController().GetPortalRoles(prtId);
            _ddlRoles.DataTextField = "RoleName";
            _ddlRoles.DataValueField = "RoleId";
            _ddlRoles.DataSource = portalRoles;
            _ddlRoles.DataBind();

        }

        private void bindArticleRoles(int prtId)
        {
            // Clears the list first so that rebinding after a portal change or an edit does not
            // append duplicates.
            _lbcArtRoles.Items.Clear();

            // Loads the links for this post and portal, then copies the reader into a DataTable
            // for row-by-row formatting.
            IDataReader dr = DataProvider.Instance().ZalneLix_CB_ProductRoles_GetByArticleId(ItemID, prtId);
            DataTable _dt = DotNetNuke.Common.Globals.ConvertDataReaderToDataTable(dr);
            string txtdesBase = "'{0}', expires in {1} {2} from purchase date";
            foreach (DataRow row in _dt.Rows)
            {
                // Builds the display text for one link. For example, RoleName "Gold",
                // NumberOfMonthYear 6 and MonthYear "M" give "'Gold', expires in 6 Month from
                // purchase date"; any unit other than "M" shows "Year".
                string txtdes = string.Format(txtdesBase, row["RoleName"], row["NumberOfMonthYear"], (row["MonthYear"].ToString()=="M"?"Month":"Year"));
                System.Web.UI.WebControls.ListItem li = new System.Web.UI.WebControls.ListItem(txtdes, row["PostRoleId"].ToString());         
                _lbcArtRoles.Items.Add(li);
            }
            

        }



        public void SaveSelectedArticlesPortlas()
        {




        }



    }
}
