/*
 * Shows a category tree built from the comma-separated category ids stored in this module's
 * settings. On the first request, bindData looks up each stored id as a classification and copies
 * it into a DataTable of parent id, id and name. It then makes a row a root when its parent is 0
 * or its parent is not among the chosen rows. Each root becomes a site-map node, and
 * populateSubTree adds the children beneath it by recursion. Every node links to the current tab's
 * friendly URL with the category id added as a query parameter. The module menu offers one
 * settings link, and only admins can use it.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Collections;
using System.Data;
using System.Linq;
using ZalneLix.CB.Store.Utilities;
using DotNetNuke.Common;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Entities.Tabs;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Services.Localization;
using DotNetNuke.Entities;
using ZalneLix.ContentBuilder;
using ZalneLix.ContentBuilder.LINQ;
using SiteMapNode = ZalneLix.CB.ComponentArt.Web.UI.SiteMapNode;

namespace ZalneLix.CB.Store.UI
{
public class StoreCatList : DotNetNuke.Entities.Modules.PortalModuleBase, DotNetNuke.Entities.Modules.IActionable, DotNetNuke.Entities.Modules.IPortable, DotNetNuke.Entities.Modules.ISearchable
{

    #region Controls

    protected System.Web.UI.WebControls.GridView _grdList;
    protected ZalneLix.CB.ComponentArt.Web.UI.SiteMap _ctlSiteMap;
 
    #endregion
    #region Event Handlers


    private void page_Load(object sender, System.EventArgs e)
    {
        try
        {
            if (!Page.IsPostBack)
            {
                bindData();
            }
        }
        catch (Exception exc) //Module failed to load
        {
            // Any exception raised while binding goes to the platform's module-load handler
            // instead of propagating.
            Exceptions.ProcessModuleLoadException(this, exc);
        }
    }


    #endregion
    #region Optional Interfaces

    public DotNetNuke.Entities.Modules.Actions.ModuleActionCollection ModuleActions
    {
        get
        {

            DotNetNuke.Entities.Modules.Actions.ModuleActionCollection Actions = new DotNetNuke.Entities.Modules.Actions.ModuleActionCollection();
           
            // This is the only action, and it needs Admin access.
            Actions.Add(GetNextActionID(), Localization.GetString("ModuleOptions.Action", LocalResourceFile), "", "", "", EditUrl(Consts._c_Posts_CatListSettings), false, DotNetNuke.Security.SecurityAccessLevel.Admin, true, false);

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

    //Required method for Designer support - do not modify
    //the contents of this method with the code editor.
    private void initializeComponent()
    {

        _ctlSiteMap.AppKey = ZalneLix.ContentBuilder.Consts.C_APP_KEY;
        Load += page_Load;
        _grdList.RowCommand += grdList_RowCommand;
    }

    private void grdList_RowCommand(object sender, GridViewCommandEventArgs e)
    {
      
    }


    #endregion

    /// <summary>
    /// Builds the link for a category. It turns the current tab's application URL into a friendly
    /// URL using the portal settings, then appends "?key=id". For example, catID 12 gives the
    /// friendly tab URL followed by "?" + the category-id key + "=12".
    /// </summary>
    protected string returnCatUrl(object catID)
    {
        TabController oController = new TabController();
        TabInfo currentTab=oController.GetTab(this.TabId, this.PortalId, false);
        PortalSettings settings = DotNetNuke.Entities.Portals.PortalController.GetCurrentPortalSettings();
        string outputVal = Globals.ApplicationURL(currentTab.TabID);
        outputVal = Globals.FriendlyUrl(currentTab, outputVal, settings);
        outputVal += "?" + StoreConsts._c_Store_CategoryId + "=" + catID;
        return outputVal;
    }

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        initializeComponent();
    }

    private void bindData()
    {
        // When the setting is missing, the string stays empty. It then splits into one empty
        // entry, which is skipped, so the tree gets no nodes.
        string selectedCategories = "";
        if (Settings[StoreConsts._c_Store_DefaultCategory]!=null)
        { selectedCategories = Settings[StoreConsts._c_Store_DefaultCategory].ToString(); }

        using (CBClassesDataContext cntxClassif = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
        {
            System.Data.DataTable dt = new System.Data.DataTable();
            DataRow row;
            dt.Columns.Add("ParentId");
            dt.Columns.Add("Id");
            dt.Columns.Add("Name");
            // A stored value such as "3,7," splits into "3", "7" and "", and the trailing empty
            // entry is skipped below.
            string[] splitParameters = selectedCategories.Split(',');
            ArrayList arParentCat = new ArrayList();
            foreach (string paramID in splitParameters)
            {
                if (!String.IsNullOrEmpty(paramID))
                {
                    var clasificBase = from iClassification in cntxClassif.ZalneLix_CB_Classifications
                                       where iClassification.ClassificationID == Convert.ToInt32(paramID)
                                       orderby iClassification.Name

                                       select iClassification;
                    // An id with no matching classification yields null here and is skipped, so
                    // ids for deleted categories add no row.
                    var clasifObj = clasificBase.SingleOrDefault();
                    if (clasifObj != null)
                    {
                        row = dt.NewRow();
                        row["ParentId"] = clasifObj.ParentID;
                        row["Id"] = clasifObj.ClassificationID;
                        row["Name"] = clasifObj.Name;
                        dt.Rows.Add(row);
                        if (arParentCat.IndexOf(clasifObj.ParentID.ToString()) == -1) { arParentCat.Add(clasifObj.ParentID.ToString()); }
                    }
                }
            }

            foreach (DataRow dr in dt.Rows)
            {
                // Example: with rows 3 (parent 0), 7 (parent 3) and 9 (parent 5) chosen, 3 and 9
                // become roots and 7 stays under 3.
                if (dr["ParentId"].ToString() == "0")
                {
                    dr["ParentId"] = DBNull.Value;
                }
                else
                {
                    // This compares against the ids of the chosen rows, so a row whose parent is
                    // unselected becomes a root.
                    if (dt.Select("Id = '" + dr["ParentId"].ToString() + "'").Length == 0)
                    {
                       dr["ParentId"] = DBNull.Value;
                    }
                }
            }
            dt.AcceptChanges();

            // Start with the top-level nodes.
            _ctlSiteMap.Nodes.Clear();
            foreach (DataRow dbRow in dt.Rows)
            {
                // Only rows whose parent was cleared above start a branch. Rows whose parents
                // point at each other in a cycle never reach a root and are not shown.
                if (dbRow.IsNull("ParentId"))
                {
                    // Create a new tree node from the database row and add
                    // it to the Nodes collection.
                    SiteMapNode node = createNode(dbRow);
                    _ctlSiteMap.Nodes.Add(node);
                    // Add any children of this node recursively.
                    populateSubTree(dbRow, node, dt);
                }
            }
        }
    }

    /// <summary>
    /// Create a new tree node from the given database row.
    /// </summary>
    private SiteMapNode createNode(DataRow row)
    {
        SiteMapNode node = new SiteMapNode();
        // Both createNode overloads build the same node. The DataRow form is used for roots and
        // the DataRowView form for the nested rows that the view returns. The tooltip is fixed
        // English text, not a localized string.
        node.NavigateUrl = returnCatUrl(row["Id"]);
        node.Text = row["Name"].ToString();
        node.ToolTip = "Select products from category: " + row["Name"];
        return (node);
    }

    private SiteMapNode createNode(DataRowView row)
    {
        SiteMapNode node = new SiteMapNode();
        node.NavigateUrl = returnCatUrl(row["Id"]);
        node.Text = row["Name"].ToString();
        node.ToolTip = "Select products from category: " + row["Name"];
        return (node);
    }

    /// <summary>
    /// Add sub-trees corresponding to all of the children of the 
    /// given database row to the Nodes collection of the given tree node.
    /// </summary>
    private void populateSubTree(DataRow dbRow, SiteMapNode node, DataTable dt)
    {
        SiteMapNode childNode;
        // Children are the rows whose ParentId equals this row's Id. Roots hold DBNull as their
        // parent, so they never match a child filter.
        DataView dv = dt.DefaultView;
        dv.RowFilter = " ParentId = " + dbRow["Id"];
        foreach (DataRowView drv in dv)
        {
            childNode = createNode(drv);
            node.Nodes.Add(childNode);
            // Add any children of this node recursively.
            populateSubTree(drv, childNode, dt);
        }
    }

    /// <summary>
    /// Same logic as the DataRow overload, used for every level below the roots.
    /// </summary>
    private void populateSubTree(DataRowView dbRow, SiteMapNode node, DataTable dt)
    {
        SiteMapNode childNode;
        DataView dv = dt.DefaultView;
        dv.RowFilter = " ParentId = " + dbRow["Id"];
        foreach (DataRowView drv in dv)
        {
            childNode = createNode(drv);
            node.Nodes.Add(childNode);
            // Add any children of this node recursively.
            populateSubTree(drv, childNode, dt);
        }
    }
}

}
