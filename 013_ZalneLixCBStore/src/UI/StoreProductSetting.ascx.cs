/*
 * Edits the product-listing settings of one module instance. On the first request it builds an
 * indented category drop-down from the classification table, then fills the controls from saved
 * module settings, falling back to 9 items per page, 3 columns and an unchecked box. On update the
 * page size is reset to 9 if it is not an integer, and the settings are written through
 * ModuleController before redirecting. The default category is written from an ArrayList held in
 * session, not from the drop-down selection. The recursive tree fill shares the level field for
 * indentation.
 */
using System;
using System.Data;
using System.Collections;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using DotNetNuke;
using DotNetNuke.Common;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Security;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Entities.Users;
using DotNetNuke.Entities.Modules;

using BrandonHaynes.ModelAdapter;

using ZalneLix.CB.ComponentArt.Web.UI;

using ZalneLix.ContentBuilder;
using ZalneLix.CB.Store.Utilities;

namespace ZalneLix.CB.Store.UI
{
    public class StoreProductSetting : PortalModuleBase
	{
		protected System.Web.UI.WebControls.LinkButton _cmdUpdate;
		protected System.Web.UI.WebControls.LinkButton _cmdCancel;
		protected System.Web.UI.WebControls.DropDownList _ddlDefaultCategory;
		protected System.Web.UI.WebControls.CheckBox _chkDefaultCategoryOnly;
		protected System.Web.UI.WebControls.TextBox _txtPageSize;
		protected ZalneLix.CB.ComponentArt.Web.UI.TreeView _tvNew;
		protected System.Web.UI.WebControls.TextBox _txtNumberOfColumns;

		#region Web Form Designer
			/// <summary>
			/// InitializeComponent runs before base.OnInit, so the Load and Click handlers are
			/// attached before those events fire.
			/// </summary>
			override protected void OnInit(EventArgs e)
			{
				//
				// CODEGEN: This call is required by the ASP.NET Web Form Designer.
				//
				InitializeComponent();
				base.OnInit(e);

				// The tree view's AppKey is set after base initialisation and before Load.
				_tvNew.AppKey = ZalneLix.ContentBuilder.Consts.C_APP_KEY;
			}
			private void InitializeComponent()
			{    
				this.Load += new System.EventHandler(this.page_Load);
				_cmdUpdate.Click += new System.EventHandler(this.cmdUpdate_Click);
				_cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			}
		#endregion

		#region Event Handlers
			private void page_Load(object sender, System.EventArgs e)
			{
				try 
				{
					// The tree view's web service receives the module id in brackets; for example,
					// module 412 gives "[412]".
					_tvNew.WebServiceCustomParameter = "[" + base.ModuleId.ToString() + "]";


					if (DotNetNuke.Framework.AJAX.IsInstalled())
					{
						DotNetNuke.Framework.AJAX.RegisterScriptManager();


						// GetCurrent can return null, so the service reference is added only when
						// a ScriptManager exists on the page.
						ScriptManager sm = ScriptManager.GetCurrent(this.Page);

						System.Web.UI.ServiceReference s =
							new ServiceReference("~/DesktopModules/ZalneLix.CB.ArticleBrowser/CB_RolesService.asmx");

						if (sm != null)
						{
							sm.Services.Add(s);
						}
					}

					// The drop-down must be filled before loadSettings runs, because loadSettings
					// selects the saved category with FindByValue; in the reverse order no item
					// would match and nothing would be selected.
					if (!Page.IsPostBack)
					{
                        bindCategoriesData();
						loadSettings();

					}

				} 
				catch (Exception exc) //Module failed to load
				{
					Exceptions.ProcessModuleLoadException(this, exc);
				}
			}

			private void loadSettings() 
			{
				// These defaults apply when no saved setting exists for a control.
				_chkDefaultCategoryOnly.Checked = false;
				_txtPageSize.Text = "9";
				_txtNumberOfColumns.Text = "3";
				
				if (Settings[StoreConsts._c_Store_DefaultCategory] != null ) 
				{
					// updateSettings stores categories as a comma list with a trailing comma, so
					// only the first id is selected; for example, "5,8," selects "5". An empty
					// stored value yields "", which matches no item and leaves the selection
					// unchanged.
					string defaultCategory = Settings[StoreConsts._c_Store_DefaultCategory].ToString().Split(',')[0];
					if (_ddlDefaultCategory.Items.FindByValue(defaultCategory) != null)
						_ddlDefaultCategory.SelectedValue = defaultCategory;
				}

				// Convert.ToBoolean throws on anything other than a boolean string; the exception
				// is handled by the catch in page_Load.
				if (Settings[StoreConsts._c_Store_DefaultCategoryOnly] != null ) 
					_chkDefaultCategoryOnly.Checked = Convert.ToBoolean(Settings[StoreConsts._c_Store_DefaultCategoryOnly]);

				if (Settings[StoreConsts._c_Store_PageSize] != null ) 
					_txtPageSize.Text = Settings[StoreConsts._c_Store_PageSize].ToString();
				
				if (Settings[StoreConsts._c_Store_NumberOfColumns] != null ) 
					_txtNumberOfColumns.Text = Settings[StoreConsts._c_Store_NumberOfColumns].ToString();
			}

			private void updateSettings() 
			{
				
				ModuleController objModules = new ModuleController();

                // The default category is written only when the session holds the ArrayList, with
                // each value followed by a comma; for example, {"5","8"} becomes "5,8,". An empty
                // list writes "".
                if (Session[CheckedSettingsCategoriesValues] != null)
                {
                    ArrayList arrValues = (ArrayList)Session[CheckedSettingsCategoriesValues];
                    string categories = "";
                    foreach (string s in arrValues)
                    {
                        categories += s + ",";
                    }
                    objModules.UpdateModuleSetting(base.ModuleId, StoreConsts._c_Store_DefaultCategory, categories);
                }

				objModules.UpdateModuleSetting(base.ModuleId, StoreConsts._c_Store_DefaultCategoryOnly, _chkDefaultCategoryOnly.Checked.ToString());
				// Page size and column count are stored as raw text, and the column count is not
				// checked anywhere here.
				objModules.UpdateModuleSetting(base.ModuleId, StoreConsts._c_Store_PageSize, _txtPageSize.Text);
				objModules.UpdateModuleSetting(base.ModuleId, StoreConsts._c_Store_NumberOfColumns, _txtNumberOfColumns.Text);
			
			}

			private void cmdCancel_Click(object sender, System.EventArgs e)
			{
				Response.Redirect(Globals.NavigateURL()); 
			}

			private void cmdUpdate_Click(object sender, System.EventArgs e)
			{

				int i = 0;
				// Only the page size is checked: non-integer text is replaced by "9" before
				// saving. Zero or negative numbers still pass.
				if (!(int.TryParse(_txtPageSize.Text, out i)))
				{
					_txtPageSize.Text = "9";
				}
				
				updateSettings();
				Response.Redirect(Globals.NavigateURL()); 
			}
		#endregion

        private void bindCategoriesData()
        {
            using (ContentBuilder.LINQ.CBClassesDataContext ctx = new ContentBuilder.LINQ.CBClassesDataContext(ContentBuilder.LINQ.CBLINQUtils.ReturnCurrentConnectionString()))
            {
                var query = from c in ctx.ZalneLix_CB_Classifications
                            orderby c.Name
                            select c;


                DataTable dtAll = new DataTable();
                dtAll.Columns.Add("Name");
                dtAll.Columns.Add("ParentId");
                dtAll.Columns.Add("ClassId");

                foreach (ContentBuilder.LINQ.ZalneLix_CB_Classification rec in query)
                {
                    DataRow dr = dtAll.NewRow();
                    dr["Name"] = rec.Name;
                    // A null parent becomes 0, so root categories match the first recursive call,
                    // which uses parentID 0.
                    dr["ParentId"] = (rec.ParentID ?? 0).ToString();
                    dr["ClassId"] = rec.ClassificationID.ToString();

                    dtAll.Rows.Add(dr);
                }

                recursiveFillTree(dtAll, 0);
            }
        }


        /// <summary>
        /// Starts at -1 so the first recursive call raises it to 0, which leaves root items
        /// unindented.
        /// </summary>
        int level = -1;
        string CheckedSettingsCategoriesValues = "CheckedSettingsCategoriesValues";


        /// <summary>
        /// Walks depth-first: for each row whose ParentId equals parentID, it adds the item and
        /// then recurses into that item, so children are listed directly under their parent.
        /// </summary>
        private void recursiveFillTree(DataTable dtParent, int parentID)
        {
            level++;

            StringBuilder spaces = new StringBuilder();
            for (int i = 0; i < level; i++)
            {
                // Each level adds four &nbsp; entities and non-root items get "|__"; for example,
                // level 2 gives eight entities followed by "|__".
                spaces.Append("&nbsp;&nbsp;&nbsp;&nbsp;");
            }

            if (level > 0)
            {
                spaces.Append("|__");
            }


            DataView dv = new DataView(dtParent);
            dv.RowFilter = string.Format("ParentId = {0}", parentID);

            if (dv.Count > 0)
            {
                for (int i = 0; i < dv.Count; i++)
                {
                    // HtmlDecode turns the entities into non-breaking space characters, so the
                    // item text shows blank space instead of literal "&nbsp;" when it is encoded
                    // on render.
                    _ddlDefaultCategory.Items.Add(new ListItem(Server.HtmlDecode(spaces.ToString() + dv[i]["Name"].ToString()), dv[i]["ClassId"].ToString()));

                    recursiveFillTree(dtParent, int.Parse(dv[i]["ClassId"].ToString()));
                }
            }

            // Restores the depth on return so siblings that follow get the same indentation as
            // this call's items.
            level--;
        }


    }
}
