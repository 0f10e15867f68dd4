/*
 * Admin view for the store module that lists orders in a grid and offers a status filter. On every
 * load it tags the grid's web-service calls with the tab and module ids. When the platform's AJAX
 * support is installed, it also registers the script manager and adds a reference to the store web
 * service for client script. On the first request only, it fills the order-status drop-down from
 * the database in sequence order and adds a trailing "<All>" entry. As each grid row binds, its
 * status name is wrapped in red markup. OnInit attaches all handlers before Load fires.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DotNetNuke;
using ZalneLix.CB.ComponentArt.Web.UI;
using ZalneLix.ContentBuilder;
using ZalneLix.ContentBuilder.LINQ;
using System.Linq;
using ZalneLix.CB.Store.Utilities;

namespace ZalneLix.CB.Store.UI
{
public class StoreAdmin : DotNetNuke.Entities.Modules.PortalModuleBase, DotNetNuke.Entities.Modules.IActionable
{
    #region Controls

    protected ZalneLix.CB.ComponentArt.Web.UI.Grid _grdPosts;
    protected System.Web.UI.WebControls.DropDownList _ddlOrderStatus;

    #endregion

    #region Events

    protected void page_Load(System.Object sender, System.EventArgs e)
    {
        // The parameter has the form "[tabId|moduleId]", for example "[55|372]" for tab 55 and
        // module 372, and it is set on postbacks too.
        _grdPosts.WebServiceCustomParameter = "[" + this.TabId + "|" + this.ModuleId + "]";
        if (DotNetNuke.Framework.AJAX.IsInstalled() == true)
        {
            DotNetNuke.Framework.AJAX.RegisterScriptManager();
            // GetCurrent returns null when the page has no script manager, so the reference is
            // added only when one exists.
            ScriptManager SM = ScriptManager.GetCurrent(this.Page);
            ServiceReference Ref = new ServiceReference("~/DesktopModules/ZalneLix.CB.Store/UI/Store_Service.asmx");
            if (SM != null)
            { SM.Services.Add(Ref); }
        }
        // The list is built only on the first request, so rebinding on a postback cannot rebuild
        // it and drop the user's choice.
        if (!Page.IsPostBack)
        {
            bindOrderStatus();
        }
    }

    #endregion
    #region Optional Interfaces

    //Module Action Property
    public DotNetNuke.Entities.Modules.Actions.ModuleActionCollection ModuleActions
    {
        get
        {
            DotNetNuke.Entities.Modules.Actions.ModuleActionCollection Actions = new DotNetNuke.Entities.Modules.Actions.ModuleActionCollection();
            // Both actions need Edit access. Each takes its label from the module's local resource
            // file and its target from EditUrl with a control key.
            Actions.Add(GetNextActionID(),
                        DotNetNuke.Services.Localization.Localization.GetString("ShippingMethods.Action", this.LocalResourceFile),
                        "",
                        "",
                        "",
                        EditUrl(Consts._c_Posts_PostEdit),
                        false,
                        DotNetNuke.Security.SecurityAccessLevel.Edit,
                        true,
                        false);
            Actions.Add(GetNextActionID(),
                        DotNetNuke.Services.Localization.Localization.GetString("StoreSettings.Action", this.LocalResourceFile),
                        "",
                        "",
                        "",
                        EditUrl(StoreConsts._c_StoreSettings),
                        false,
                        DotNetNuke.Security.SecurityAccessLevel.Edit,
                        true,
                        false);
            return Actions;
        }
    }

    //optional interface that will allow the module to be exported
    public string ExportModule(int moduleID)
    {
        return null;
    }

    //optional interface that will allow the module to be imported
    public void ImportModule(int moduleID, string content, string version, int userId)
    {
    }

    //optional interface for indexing module content
    public DotNetNuke.Services.Search.SearchItemInfoCollection GetSearchItems(DotNetNuke.Entities.Modules.ModuleInfo modInfo)
    {
        return null;
    }

    #endregion
    #region Web Form Designer generated code

    //Required method for Designer support - do not modify
    //the contents of this method with the code editor.
    private void initializeComponent()
    {

        // page_Load runs only because it is attached here, and OnInit calls this method before
        // Load.
        Load += page_Load;
        _grdPosts.AppKey = ZalneLix.ContentBuilder.Consts.C_APP_KEY;
        _grdPosts.ItemDataBound += _grdPosts_ItemDataBound;
    }

    private void _grdPosts_ItemDataBound(object sender, GridItemDataBoundEventArgs e)
    {
        // The bound text is read and rewritten in place, so the cell holds the markup rather than
        // the plain status name.
        e.Item["StatusName"] = "<div style=\"color:red;\">" + e.Item["StatusName"].ToString() + "</div>"; 
    }



    protected override void OnInit(EventArgs e)
    {
        // The base class initialises first, and the handlers are wired afterwards.
        base.OnInit(e);
        //
        //CODEGEN: This call is required by the ASP.NET Web Form Designer.
        //
        initializeComponent();
    }
    #endregion

    private void bindOrderStatus()
    { 
        // The data context is disposed at the end of this block, so the query must be enumerated
        // inside it; DataBind does that.
        using (CBClassesDataContext cntx = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
        {
            var oStatus = from iStatus in cntx.ZalneLix_CB_OrderStatus
                         orderby iStatus.Sequence
                         select iStatus;

            _ddlOrderStatus.DataSource = oStatus;
            _ddlOrderStatus.DataTextField = "StatusName";
            _ddlOrderStatus.DataValueField = "StatusId";
            _ddlOrderStatus.DataBind();
        }


        // The "<All>" item is appended after the bound statuses, so it comes last. Its value "-1"
        // marks it apart from the status ids.
        ListItem OpcionAll = new ListItem("<All>", "-1");
        _ddlOrderStatus.Items.Add(OpcionAll);
        _ddlOrderStatus.ClearSelection();
        // FindByValue returns the first item with value "-1", so a bound status with that id would
        // be selected instead of "<All>".
        OpcionAll = _ddlOrderStatus.Items.FindByValue("-1");
        OpcionAll.Selected = true;

    }
}

}
