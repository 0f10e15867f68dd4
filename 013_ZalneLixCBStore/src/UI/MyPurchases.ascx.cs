/*
 * Shows the current user's orders in a grid that fetches its rows through the store web service,
 * with a drop-down for filtering by order status. On every load the grid is given the tab, module
 * and user ids, and when AJAX is available the service reference is registered. On first load the
 * status list is filled from the status table, ordered by sequence, with an "<All>" entry appended
 * and selected.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Security;

using DotNetNuke.Services.Localization;
using DotNetNuke.Services.Search;
using DotNetNuke.Services.Exceptions;
using System.Xml.Serialization;
using System.IO;
using DotNetNuke.UI.Skins.Controls;
using DotNetNuke.Entities.Modules.Actions;
using System.Data.SqlClient;
using System.Linq;
using ZalneLix.CB.ComponentArt;
using ZalneLix.CB.ComponentArt.Web.UI;
using ZalneLix.ContentBuilder;
using ZalneLix.ContentBuilder.LINQ;
using ZalneLix.ContentBuilder.Utilities;


namespace ZalneLix.CB.Store.UI
{
    public class MyPurchases : PortalModuleBase, IActionable
    {
        #region   Controls and Variables

        protected ZalneLix.CB.ComponentArt.Web.UI.Grid _grdPosts;
        protected System.Web.UI.WebControls.DropDownList _ddlOrderStatus;

        #endregion

        #region  UI Handlers

        #region Page_Load

        protected void page_Load(object sender, EventArgs e)
        {
          
            // Packs the context into one bracketed string, for example "[56|412|7]" for tab 56,
            // module 412 and user 7, which is passed with the grid's web service calls.
            _grdPosts.WebServiceCustomParameter = "[" +
                     TabId + "|" +
                     ModuleId + "|" +
                     UserId +
                     "]";

            // The script manager is registered before it is fetched, so the service path can be
            // added to it.
            if (DotNetNuke.Framework.AJAX.IsInstalled())
            {
                DotNetNuke.Framework.AJAX.RegisterScriptManager();
                ScriptManager scriptManager = ScriptManager.GetCurrent(Page);
                ServiceReference serviceRef = new ServiceReference();
                serviceRef.Path = "~/DesktopModules/ZalneLix.CB.Store/UI/Store_Service.asmx";

                // GetCurrent returns null when the page has no script manager, so the service
                // reference is then skipped.
                if (scriptManager != null)
                {
                    scriptManager.Services.Add(serviceRef);
                }
            }
            // The status list is bound once; postbacks keep the items and the user's selection
            // through view state.
            if (!Page.IsPostBack)
            {
                bindOrderStatus();
            }
        }

        #endregion
        #endregion


        #region Optional Interfaces
        public string ExportModule(int moduleID)
        {
            return null;
        }

        public void ImportModule(int moduleID, string content, string version, int userId)
        {

        }

        public DotNetNuke.Services.Search.SearchItemInfoCollection GetSearchItems(DotNetNuke.Entities.Modules.ModuleInfo modInfo)
        {

            return null;

        }


        #endregion

        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        #region Web Form Designer generated code

        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.page_Load);

            _grdPosts.AppKey = Consts.C_APP_KEY;
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Binds the status names as text and their ids as values, then adds "&lt;All&gt;" with
        /// value -1 at the end of the list and makes it the only selected item.
        /// </summary>
        private void bindOrderStatus(){
            // DataBind enumerates the deferred query, so it has to run inside the using block,
            // before the data context is disposed.
            using (CBClassesDataContext db = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
            {
                var selection = from c in db.ZalneLix_CB_OrderStatus orderby c.Sequence select c;
                _ddlOrderStatus.DataSource = selection;
                _ddlOrderStatus.DataTextField = "StatusName";
                _ddlOrderStatus.DataValueField = "StatusId";
                _ddlOrderStatus.DataBind();
               
            }
            // Value -1 stands outside the status ids bound above and marks "no status filter".
            ListItem item = new ListItem("<All>", "-1");
            _ddlOrderStatus.Items.Add(item);
            _ddlOrderStatus.ClearSelection();
            item = _ddlOrderStatus.Items.FindByValue("-1");
            item.Selected = true;
        }

        /// <summary>
        /// Returns a new, empty collection on every access, so the module adds no entries to the
        /// action menu.
        /// </summary>
        public ModuleActionCollection ModuleActions
        {
            get
            {
                ModuleActionCollection Actions = new ModuleActionCollection();

                return Actions;
            }
        }

        #endregion
    }

}
