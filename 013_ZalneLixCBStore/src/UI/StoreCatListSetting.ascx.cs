/*
 * Settings screen for the category list module. On the first request, it loads every
 * classification by name into a table and fills the default-category drop-down as an indented
 * tree. It then selects the first stored id that appears in that list. On every load, the tree
 * view's web-service calls get the module id, and with AJAX installed a roles service reference is
 * registered. Update turns the ArrayList of id strings kept in session into a comma list, saves it
 * under the same setting key the category list reads, and redirects. Cancel redirects without
 * saving.
 */
using System.Xml.Serialization;
using DotNetNuke;
using DotNetNuke.Common;
using DotNetNuke.Services.Localization;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;
using System.Data.SqlClient;
using System.Data;
using ZalneLix.ContentBuilder;
using ZalneLix.ContentBuilder.LINQ;
using System.Text;
using System.Linq;
using ZalneLix.CB.Store.Utilities;

namespace ZalneLix.CB.Store.UI
{
public class StoreCatListSetting: DotNetNuke.Entities.Modules.PortalModuleBase
{
    #region Variables

    /// <summary>
    /// The session key under which updateSettings expects an ArrayList of checked category id
    /// strings.
    /// </summary>
    private String CheckedSettingsCategoriesValues = "CheckedSettingsCategoriesValues";

    #endregion

    #region Controls

    protected System.Web.UI.WebControls.LinkButton _cmdUpdate;
    protected System.Web.UI.WebControls.LinkButton _cmdCancel;
    protected System.Web.UI.WebControls.DropDownList _ddlDefaultCategory;
    protected ZalneLix.CB.ComponentArt.Web.UI.TreeView _tvNew;

  #endregion

 #region Event Handlers

    private void page_Load(System.Object sender, System.EventArgs e)
    {
        try
        {
            // The parameter has the form "[moduleId]", for example "[372]".
            _tvNew.WebServiceCustomParameter = "[" + this.ModuleId + "]";

            if (DotNetNuke.Framework.AJAX.IsInstalled() == true)
            {
                DotNetNuke.Framework.AJAX.RegisterScriptManager();
                ScriptManager SM = ScriptManager.GetCurrent(this.Page);
                ServiceReference Ref = new ServiceReference("~/DesktopModules/ZalneLix.CB.ArticleBrowser/CB_RolesService.asmx");
                if (SM != null)
                { SM.Services.Add(Ref); }
            }

            if (!Page.IsPostBack)
            {
                bindCategoriesData();
                loadSettings();
            }
        }
        catch (Exception exc) //Module failed to load
        {
            DotNetNuke.Services.Exceptions.Exceptions.ProcessModuleLoadException(this, exc);
        }
    }
    #endregion
    #region Private Functions


    private void loadSettings()
    {
        // The stored value is a comma list such as "3,7,". Assigning it to SelectedValue throws if
        // no item has exactly that value, so the first listed id that matches an item is selected.
        if (Settings[StoreConsts._c_Store_DefaultCategory] != null)
        {
            // If no stored id matches an item, the selection is left as it is, which is normally
            // the first item.
            foreach (string strId in Settings[StoreConsts._c_Store_DefaultCategory].ToString().Split(','))
            {
                ListItem item = _ddlDefaultCategory.Items.FindByValue(strId);
                if (item != null)
                {
                    _ddlDefaultCategory.SelectedValue = item.Value;
                    break;
                }
            }
        }
    }


    private void updateSettings()
    {
        DotNetNuke.Entities.Modules.ModuleController objModules = new DotNetNuke.Entities.Modules.ModuleController();
        
        // Without the session entry, the stored setting is left unchanged.
        if (Session[CheckedSettingsCategoriesValues] != null)
        {
            ArrayList arSettingsCategoriesValues = (ArrayList)Session[CheckedSettingsCategoriesValues];
            string checkedNodesvalue = "";
            foreach (string strVal in arSettingsCategoriesValues)
            {
                // Every value gets a trailing comma, so ["3","7"] is saved as "3,7,". Readers
                // split on commas and skip the empty last entry.
                checkedNodesvalue += strVal + ",";
            }
            objModules.UpdateModuleSetting(this.ModuleId, StoreConsts._c_Store_DefaultCategory, checkedNodesvalue);
        }            
    }
    #endregion
    #region Web Form Designer generated code

    //Required method for Designer support - do not modify
    //the contents of this method with the code editor.
    private void initializeComponent()
    {

        Load += page_Load;
        _cmdUpdate.Click += cmdUpdate_Click;
        _cmdCancel.Click += cmdCancel_Click;
    }


    private void cmdCancel_Click(object sender, EventArgs e)
    {
        // Passing true ends the current response after the redirect.
        Response.Redirect(Globals.NavigateURL(), true);
    }

    private void cmdUpdate_Click(object sender, EventArgs e)
    {
        updateSettings();
        Response.Redirect(Globals.NavigateURL(), true);
    }

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        //
        //CODEGEN: This call is required by the ASP.NET Web Form Designer.
        //
        initializeComponent();
        // AppKey is set after the handlers are wired but still before Load runs.
        _tvNew.AppKey = ZalneLix.ContentBuilder.Consts.C_APP_KEY;
    }

    #endregion

    private void bindCategoriesData()
    {
        using (CBClassesDataContext cntx = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
        {
            var CatOrder = from cat in cntx.ZalneLix_CB_Classifications
                           orderby cat.Name
                           select cat;

            System.Data.DataTable temdt = new System.Data.DataTable();
            temdt.Columns.Add("Name");
            temdt.Columns.Add("ParentId");
            temdt.Columns.Add("ClassId");
            DataRow temdRow;
            foreach (var classif in CatOrder)
            {
                temdRow = temdt.NewRow();
                temdRow["Name"] = classif.Name;
                // A null parent becomes "0", so top-level categories match the first
                // recursiveFillTree call, which starts at 0.
                temdRow["ParentId"] = (classif.ParentID ?? 0).ToString();
                temdRow["ClassId"] = classif.ClassificationID.ToString();
                temdt.Rows.Add(temdRow); 
            }

            recursiveFillTree(temdt, 0);
        }
    }

    // Recursively fills the default category list
    // from the category hierarchy
    private int level = -1;
    /// <summary>
    /// The level field starts at -1 and is raised on entry, so top-level items are at level 0 with
    /// no prefix. It is lowered on exit to stay balanced across recursion. At level 2, the prefix
    /// is eight "&amp;nbsp;" entities plus "|__".
    /// </summary>
    private void recursiveFillTree(System.Data.DataTable dtParent, int parentID)
    {
        // Build an indentation string.
        level++;
        System.Text.StringBuilder spaces = new System.Text.StringBuilder();
        for (int j = 0; j < level; j++)
            spaces.Append("&nbsp;&nbsp;&nbsp;&nbsp;");
        if (level > 0)
            spaces.Append("|__");

        // Get immediate child elements of parentID
        DataView dvCategories = new DataView(dtParent);
        // The row filter selects the immediate children of parentID, for example "ParentId = 0"
        // for the top level.
        dvCategories.RowFilter = String.Format("ParentId = {0}", parentID);

        // Recurse through the immediate children
        if (dvCategories.Count > 0)
        {
            for (int i = 0; i < dvCategories.Count; i++)
            {
                // HtmlDecode turns the "&nbsp;" entities into non-breaking space characters, so
                // the indentation shows in the option text. The item's value is the category id.
                _ddlDefaultCategory.Items.Add(new ListItem(Server.HtmlDecode(spaces.ToString() + dvCategories[i]["Name"].ToString()), dvCategories[i]["ClassId"].ToString()));
                // Each child is added right before its own descendants, giving a depth-first order
                // in which children follow their parent.
                recursiveFillTree(dtParent, int.Parse(dvCategories[i]["ClassId"].ToString()));
            }
        }
        level--;
    }

}

}
