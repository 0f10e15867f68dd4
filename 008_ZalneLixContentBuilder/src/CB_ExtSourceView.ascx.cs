/*
 * Lists every external source record in a grid and sends the user to the edit control for one of
 * them. The grid is bound on first load from BuildGridData, and on later grid requests through
 * NeedDataSource and NeedRebind, which use the same controller call. Before an item command opens
 * a record, the session keys that CB_ConnDatabaseEdit and CB_ExtSourceEdit use for the query
 * wizard are cleared, so the edit starts from empty state.
 */
#region Namespaces

using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using DotNetNuke;
using DotNetNuke.Security;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Services.Localization;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Modules.Actions;
using DotNetNuke.Common.Utilities;

#endregion

namespace ZalneLix.ContentBuilder
{
    public class CB_ExtSourceView : DotNetNuke.Entities.Modules.PortalModuleBase, IActionable
    {
        #region Controls

        protected ZalneLix.CB.ComponentArt.Web.UI.Grid grdList;
        protected ZalneLix.CB.ComponentArt.Web.UI.CallBack tvGridListCallback;

        #endregion

        private void Page_Load(object sender, System.EventArgs e)
        {

            try
            {
                // Only the first request binds here; later grid requests get their data through
                // the grid events below.
                if (!Page.IsPostBack)
                {
                    grdList.DataSource = BuildGridData();
                    grdList.DataBind();
                }

            }
            catch (Exception exc)
            {
                //Module failed to load
                Exceptions.ProcessModuleLoadException(this, exc);
            }
        }

        #region Optional Interfaces

        /// <summary>
        /// Adds a single add-content action pointing at EditUrl() with no ExternalSourceID, so
        /// CB_ExtSourceEdit keeps -1 and adds a new record; the action requires edit access.
        /// </summary>
        public ModuleActionCollection ModuleActions
        {
            get
            {
                ModuleActionCollection Actions = new ModuleActionCollection();

                Actions.Add(base.GetNextActionID(),
                  Localization.GetString(ModuleActionType.AddContent,
                    base.LocalResourceFile),
                  ModuleActionType.AddContent,
                  "",
                  "",
                  base.EditUrl(),
                  false,
                  DotNetNuke.Security.SecurityAccessLevel.Edit,
                  true,
                  false);

                return Actions;
            }
        }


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


        #region Web Form Designer generated code

        private void InitializeComponent()
        {
            this.grdList.NeedRebind += new ZalneLix.CB.ComponentArt.Web.UI.Grid.NeedRebindEventHandler(this.grdList_NeedRebind);
            this.grdList.NeedDataSource += new ZalneLix.CB.ComponentArt.Web.UI.Grid.NeedDataSourceEventHandler(this.grdList_NeedDataSource);
            this.grdList.PageIndexChanged += new ZalneLix.CB.ComponentArt.Web.UI.Grid.PageIndexChangedEventHandler(this.grdList_PageIndexChanged);
            this.grdList.ItemCommand += new ZalneLix.CB.ComponentArt.Web.UI.Grid.ItemCommandEventHandler(this.grdList_ItemCommand);
            this.Load += new System.EventHandler(this.Page_Load);
            this.grdList.SelectCommand += new ZalneLix.CB.ComponentArt.Web.UI.Grid.GridItemEventHandler(this.grdList_SelectCommand);
            this.tvGridListCallback.Callback += new ZalneLix.CB.ComponentArt.Web.UI.CallBack.CallbackEventHandler(this.tvGridListCallback_Callback);
        }

        #endregion

        #region Overrides
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            InitializeComponent();

            grdList.AppKey = Consts.C_APP_KEY;
            tvGridListCallback.AppKey = Consts.C_APP_KEY;

        }
        #endregion



        #region Grid Events


        protected void grdList_PageIndexChanged(object sender, ZalneLix.CB.ComponentArt.Web.UI.GridPageIndexChangedEventArgs e)
        {
            // Stores the requested page index so the next bind shows that page.
            grdList.CurrentPageIndex = e.NewIndex;
        }

        protected void grdList_NeedRebind(object sender, EventArgs e)
        {
            grdList.DataBind();
        }

        protected void grdList_NeedDataSource(object sender, EventArgs e)
        {
            grdList.DataSource = BuildGridData();
        }


        /// <summary>
        /// Clearing these keys resets the connection, database, table, column and where choices
        /// kept by the wizard controls, so the edit form does not show choices left from a
        /// previously edited record.
        /// </summary>
        private void grdList_ItemCommand(object sender, ZalneLix.CB.ComponentArt.Web.UI.GridItemCommandEventArgs e)
        {
            // Cleaning Session Variables
            Session["ConnectionID"] = null;
            Session["ConnectionString"] = null;
            Session["TableId"] = null;
            Session["CheckedColumns"] = null;
            Session["DataBaseID"] = null;
            Session["DataBaseName"] = null;
            Session["ColumnsDataSet"] = null;
            Session["ADD_SelectColumns"] = null;
            Session["ADD_WhereColumns"] = null;
            Session["SelectColumns"] = null;
            Session["WhereColumn"] = null;
            Session["DDL"] = null;

            // The LinkButton's CommandName carries the record ID; passing true ends the response
            // at the redirect.
            Response.Redirect(EditUrl("ExternalSourceID", ((LinkButton)e.Control).CommandName, "Edit"), true);
        }

        private void grdList_SelectCommand(object sender, ZalneLix.CB.ComponentArt.Web.UI.GridItemEventArgs e)
        {
            // Uses the row's ExternalSourceID field to build the edit link.
            string strEdit = EditUrl("ExternalSourceID", e.Item["ExternalSourceID"].ToString(), "edit");
            Response.Redirect(strEdit);
        }

        #endregion

        #region Object Data Source Handler

        /// <summary>
        /// Shared by the first load and NeedDataSource, so both show the same list of every
        /// external source.
        /// </summary>
        private object BuildGridData()
        {
            // obtengo una lista de datos de la base de datos
            ZalneLix.ContentBuilder.BAL.ZalneLix_CB_ExternalSourcesController _cb = new ZalneLix.ContentBuilder.BAL.ZalneLix_CB_ExternalSourcesController();
            return _cb.GetAll();

        }

        #endregion


        private void tvGridListCallback_Callback(object sender, ZalneLix.CB.ComponentArt.Web.UI.CallBackEventArgs e)
        {
            string mystring = e.Parameter;
            mystring = mystring + mystring;
        }
    }
}
