/*
 * Shows a checkbox list for choosing the portals an article appears on. The page sets ItemID and
 * then calls GetPortalsData. That call binds the list to the portals the user may manage and ticks
 * those already linked to the article, or the current portal for a new article. It also locks the
 * list for users who are neither administrators nor superusers. SaveSelectedArticlesPortlas then
 * rewrites the article's links for every listed portal from the current ticks.
 */
using System;

using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace ZalneLix.ContentBuilder.UserControls
{
    using global::DotNetNuke.Entities.Modules;

    public class CB_ArticlePortalsEdit : PortalModuleBase
    {
        protected DotNetNuke.UI.UserControls.LabelControl pl_Chbx;
        protected System.Web.UI.WebControls.CheckBoxList chlbxArticlesPortals;
        private void Page_Load(object sender, EventArgs e)
        {
            if (Page.IsPostBack) { }
        }
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        /// <summary>
        /// The default of -1 marks a new article, which SetArticlesPortals treats by pre-ticking
        /// only the current portal.
        /// </summary>
        int mItemID = -1;
        public int ItemID
        {
            get
            {
                return mItemID;
            }
            set
            {
                mItemID = value;
            }
        }
        /// <summary>
        /// Order matters, because SetArticlesPortals ticks the items that GetAllPortals has just
        /// bound.
        /// </summary>
        public void GetPortalsData()
        {
            GetAllPortals();
            SetArticlesPortals();
        }
        /// <summary>
        /// Sets the caption and adds a colon when none is present; an exception clears the caption.
        /// </summary>
        public string ResourceText
        {
            set
            {
                try
                {
                    pl_Chbx.Text = value;
                    if (pl_Chbx.Text.IndexOf(":") == -1)
                        pl_Chbx.Text = pl_Chbx.Text + ":";
                }
                catch (Exception ex)
                {
                    pl_Chbx.Text = string.Empty;
                }
            }
        }
        /// <summary>
        /// If setting the help text throws, the help text is cleared.
        /// </summary>
        public string ResourceHelp
        {
            set
            {
                try
                {
                    pl_Chbx.HelpText = value;

                }
                catch (Exception ex)
                {
                    pl_Chbx.HelpText = string.Empty;

                }
            }
        }

        private string mName;
        public string Name
        {
            get
            {
                return mName;
            }

            set
            {
                mName = value;
            }
        }
        /// <summary>
        /// A superuser is offered every portal. Other users are offered only the portals whose
        /// AdministratorId equals their user id. If that leaves nothing, the current portal is
        /// bound alone.
        /// </summary>
        private void GetAllPortals()
        {

            DotNetNuke.Entities.Portals.PortalSettings _portalSettings = (DotNetNuke.Entities.Portals.PortalSettings)HttpContext.Current.Items["PortalSettings"];
            bool isSuperUser = Utils.UserIsSuperUser(_portalSettings.PortalId, Context.User.Identity.Name);
            int userId = DotNetNuke.Entities.Users.UserController.GetUserByName(this.PortalId, Context.User.Identity.Name).UserID;
            DotNetNuke.Entities.Portals.PortalController pc = new DotNetNuke.Entities.Portals.PortalController();
            ArrayList availablePortals = pc.GetPortals();
            ArrayList finalPortals = new ArrayList();
            foreach (DotNetNuke.Entities.Portals.PortalInfo pi in availablePortals)
            {
                if (userId == pi.AdministratorId || isSuperUser)
                    finalPortals.Add(pi);
            }
            if (finalPortals.Count == 0)
                finalPortals.Add(pc.GetPortal(this.PortalId));

            // Each item's Value is the PortalId as text, which the methods below convert back with
            // Convert.ToInt32.
            chlbxArticlesPortals.DataValueField = "PortalId";
            chlbxArticlesPortals.DataTextField = "PortalName";
            chlbxArticlesPortals.DataSource = finalPortals;
            chlbxArticlesPortals.DataBind();
        }
        private void SetArticlesPortals()
        {
            DotNetNuke.Entities.Portals.PortalSettings _portalSettings = DotNetNuke.Common.Globals.GetPortalSettings();
            bool _isAdmin = DotNetNuke.Entities.Users.UserController.GetCurrentUserInfo().IsInRole(_portalSettings.AdministratorRoleName);
            bool _isSuperUser = Utils.UserIsSuperUser(_portalSettings.PortalId, Context.User.Identity.Name);

            // For an existing article, each listed portal is ticked exactly when the controller's
            // GetItem finds a link for that portal and this article.
            if (ItemID != -1)
            {
                ZalneLix.ContentBuilder.BAL.ZalneLix_CB_ArticlesPortalsController ctrl = new ZalneLix.ContentBuilder.BAL.ZalneLix_CB_ArticlesPortalsController();
                for (int pi = 0; pi < chlbxArticlesPortals.Items.Count; pi++)
                    chlbxArticlesPortals.Items[pi].Selected = (ctrl.GetItem(Convert.ToInt32(chlbxArticlesPortals.Items[pi].Value), ItemID) != null);
            }
            else
            {
                // For a new article, only the current portal is ticked, and only if it is in the
                // bound list.
                ListItem liPortal = chlbxArticlesPortals.Items.FindByValue(PortalId.ToString());
                if (liPortal != null)
                    liPortal.Selected = true;
            }

            // Users who are neither portal administrators nor superusers see the ticks but cannot
            // change them.
            if (!_isAdmin && !_isSuperUser)
                chlbxArticlesPortals.Enabled = false;
        }
        /// <summary>
        /// Uses ItemID as it stands, so it must already hold the article's id. The list is enabled
        /// while links are rewritten, and the previous state is restored in finally, even if a
        /// controller call throws.
        /// </summary>
        public void SaveSelectedArticlesPortlas()
        {
            bool prevEnabledStatus = chlbxArticlesPortals.Enabled;
            try
            {
                chlbxArticlesPortals.Enabled = true;
                ZalneLix.ContentBuilder.BAL.ZalneLix_CB_ArticlesPortalsController ctrl = new ZalneLix.ContentBuilder.BAL.ZalneLix_CB_ArticlesPortalsController();
                // Deletes links only for portals shown in the list. Links to portals this user was
                // not offered stay untouched.
                for (int pi = 0; pi < chlbxArticlesPortals.Items.Count; pi++)
                    ctrl.Delete(Convert.ToInt32(chlbxArticlesPortals.Items[pi].Value), ItemID);

                // Adds one link for each ticked portal. For example, with portals 0, 1 and 2
                // listed and 0 and 2 ticked, all three links are deleted and then links for 0 and
                // 2 are added back.
                for (int pi = 0; pi < chlbxArticlesPortals.Items.Count; pi++)
                    if (chlbxArticlesPortals.Items[pi].Selected)
                    {
                        ZalneLix.ContentBuilder.BAL.ZalneLix_CB_ArticlesPortalsInfo AP = new ZalneLix.ContentBuilder.BAL.ZalneLix_CB_ArticlesPortalsInfo();
                        AP.PortalId = Convert.ToInt32(chlbxArticlesPortals.Items[pi].Value);
                        AP.ArticleId = ItemID;
                        ctrl.Add(AP);
                    }
            }
            finally
            {
                chlbxArticlesPortals.Enabled = prevEnabledStatus;
            }
        }
    }
}
