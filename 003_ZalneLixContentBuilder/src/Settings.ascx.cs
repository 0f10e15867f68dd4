/*
 * Builds and saves the settings form for a DotNetNuke module whose items have five fixed fields:
 * First Name, Last Name, Email, Title and Created Date. Each field gets a table row with a
 * "display" checkbox, a character-count textbox and three search-option checkboxes; width, height,
 * page size and an AND/OR search operator sit beside the table. On every request buildMainTable
 * recreates these dynamic controls with stable IDs and keeps them in parallel lists. On the first
 * request LoadSettings fills them from the tab-module settings, using each control's ID as the
 * setting key. Update writes everything back through ModuleController and redirects; Cancel
 * redirects without saving.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DotNetNuke;
using DotNetNuke.Common;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Entities.Modules.Actions;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Security;
using DotNetNuke.Services.Localization;

namespace ZalneLix.ContentBuilder
{
    /// <summary>
    /// Settings control for the authors browser module
    /// </summary>
    public abstract class CB_AuthorsBrowserSettings : PortalModuleBase
    {
        #region Web Controls

        protected System.Web.UI.WebControls.LinkButton lnkUpdate;
        protected System.Web.UI.WebControls.LinkButton lnkCancel;
        protected System.Web.UI.WebControls.TextBox txtWidth;
        protected System.Web.UI.WebControls.TextBox txtPageSize;
        protected System.Web.UI.WebControls.Table mainTable;
        protected System.Web.UI.WebControls.RadioButtonList rblSearchOperator;
        /// <summary>
        /// Character-count textboxes, one per field, in the same order as _chk so index i refers to
        /// the same field in both lists.
        /// </summary>
        private ArrayList _txt;
        #endregion

        protected System.Web.UI.WebControls.TextBox txtHeight;
        protected System.Web.UI.WebControls.RadioButtonList rblDetailView;
        /// <summary>
        /// Display checkboxes, one per field in buildDataSource order; each ID doubles as the
        /// settings key that stores "True" or "False".
        /// </summary>
        private ArrayList _chk;
        /// <summary>
        /// _sf1, _sf2 and _sf3 hold the checkboxes of the three search-option columns, one per
        /// field, in the same order as _chk; each column is cleared by its own unselect button.
        /// </summary>
        private ArrayList _sf1;
        private ArrayList _sf3;
        private ArrayList _sf2;
        #region Event Handlers
        protected LinkButton unselect3;
        protected LinkButton unselect2;
        protected HyperLink HyperLink1;
        protected RadioButtonList rblAllowEdit;
        protected LinkButton unselect1;

        override protected void OnInit(EventArgs e)
        {
            // Hooks Page_Load before the base class runs its init, so the Load handler is in place
            // when the Load event fires.
            InitializeComponent();
            InitEvents();
            base.OnInit(e);
        }

        /// <summary>
        /// Sets button and radio labels from the module's resource file; the search operator list
        /// must already hold at least two items, with index 0 shown as "And" and index 1 as "Or".
        /// </summary>
        private void LoadFromResource()
        {
            unselect1.Text = Localization.GetString("unselect.Text", LocalResourceFile);
            unselect2.Text = Localization.GetString("unselect.Text", LocalResourceFile);
            unselect3.Text = Localization.GetString("unselect.Text", LocalResourceFile);

            lnkCancel.Text = Localization.GetString("Cancel.Text", LocalResourceFile);
            lnkUpdate.Text = Localization.GetString("Update.Text", LocalResourceFile);
            rblSearchOperator.Items[0].Text = Localization.GetString("And.Text", LocalResourceFile);
            rblSearchOperator.Items[1].Text = Localization.GetString("Or.Text", LocalResourceFile);
        }

        private void InitEvents()
        {
            lnkUpdate.Click += new EventHandler(lnkUpdate_Click);
            lnkCancel.Click += new EventHandler(lnkCancel_Click);
            unselect1.Click += new System.EventHandler(this.unselect1_Click);
            unselect2.Click += new System.EventHandler(this.unselect2_Click);
            unselect3.Click += new System.EventHandler(this.unselect3_Click);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }

        #endregion

        #region Event Handlers

        private void Page_Load(object sender, System.EventArgs e)
        {
            InitEvents();

            // The dynamic controls are rebuilt on every request, postbacks included, so their IDs
            // match the posted form and UpdateSettings and the unselect handlers find filled
            // lists.
            buildMainTable();
            // On a postback the stored settings are not reloaded, so the values the user just
            // posted are not overwritten before Update reads them.
            if (!IsPostBack)
            {
                LoadFromResource();

                LoadSettings();
            }
        }

        /// <summary>
        /// Adds one five-cell row to mainTable per field. Cell 1 holds the display checkbox, cell 2
        /// the character-count textbox, and cells 3 to 5 the three search-option checkboxes. Each
        /// control is also appended to its list.
        /// </summary>
        private void buildMainTable()
        {
            DataTable fields = this.buildDataSource();

            //create a list for storing the controls to be added table
            _chk = new ArrayList();
            _txt = new ArrayList();
            _sf1 = new ArrayList();
            _sf2 = new ArrayList();
            _sf3 = new ArrayList();

            //for each fields, 1 row will be made (1 checkbox)
            //this row will be added to mainTable
            foreach (DataRow dr in fields.Rows)
            {
                //row
                TableRow tr = new TableRow();
                //one cell for the checkbox
                TableCell tc1 = new TableCell();

                TableCell tc2 = new TableCell();
                TableCell tc3 = new TableCell();
                TableCell tc4 = new TableCell();
                TableCell tc5 = new TableCell();
                tc1.CssClass = "Normal";
                tc2.CssClass = "Normal";
                tc1.Attributes.Add("vertical-align", "top");
                tc2.Attributes.Add("vertical-align", "top");
                tc3.Style.Add("text-align", "center");
                tc4.Style.Add("text-align", "center");
                tc5.Style.Add("text-align", "center");


                // adding search option 1
                CheckBox check_sf1 = new CheckBox();
                // Spaces are stripped from the field name to form the ID. For example, "Created
                // Date" gives "chksf1_CreatedDate", "chksf2_CreatedDate" and "chksf3_CreatedDate".
                check_sf1.ID = "chksf1_" + dr[0].ToString().Replace(" ","");
                _sf1.Add(check_sf1);
                tc3.Controls.Add(check_sf1);

                // adding search option 2
                CheckBox check_sf2 = new CheckBox();
                check_sf2.ID = "chksf2_" + dr[0].ToString().Replace(" ", "");
                _sf2.Add(check_sf2);
                tc4.Controls.Add(check_sf2);

                // adding search option 3
                CheckBox check_sf3 = new CheckBox();
                check_sf3.ID = "chksf3_" + dr[0].ToString().Replace(" ", "");
                _sf3.Add(check_sf3);
                tc5.Controls.Add(check_sf3);

                // adding row information
                tr.Cells.Add(tc1);
                tr.Cells.Add(tc2);
                tr.Cells.Add(tc3);
                tr.Cells.Add(tc4);
                tr.Cells.Add(tc5);

                

                // The display checkbox shows the field name as its label, and its ID (for example
                // "chkFirstName") is the key under which its state is saved.
                CheckBox check = new CheckBox();
                //control stored in the arraylist
                _chk.Add(check);
                //checkbox added to 1st cell
                tc1.Controls.Add(check);
                //checkbox represent 1 field
                //Text = the unique identifier of the field
                //So we can use this variable to track selected field and adding/updating
                check.Text = dr[0].ToString();
                check.ID = "chk" + dr[0].ToString().Replace(" ", "");

                //the cell2 use to display the textbox in order to 
                //set number of characters that it may be displayed
                TextBox txt = new TextBox();
                // The textbox starts empty and is filled later by LoadSettings; its ID, for
                // example "txtEmail", is its settings key.
                txt.Width = new Unit(50, UnitType.Pixel);
                _txt.Add(txt);
                txt.Text = "";
                txt.ID = "txt" + dr[0].ToString().Replace(" ", "");
                tc2.Controls.Add(txt);

                //add row information to mainTable
                mainTable.Rows.Add(tr);

                // Table layout is reassigned on each pass of the loop; the end result is the same
                // as setting it once.
                mainTable.Width = new Unit(100, UnitType.Percentage);
                mainTable.CellPadding = 2;
                mainTable.CellSpacing = 2;
            }
        }

        /// <summary>
        /// AddRow method helps to add new row to a datatable
        /// </summary>
        private void AddRow(string val, DataTable ret)
        {
            // Writes the value into the first column, which in buildDataSource is the only column,
            // "name".
            DataRow row1 = ret.NewRow();
            row1[0] = val;
            ret.Rows.Add(row1);
        }


        /// <summary>
        /// This method helps to display settings on 1st time setup
        /// </summary>
        public void LoadSettings()
        {
            
            // search operator
            if ( Settings["searchoperator"] != null && Settings["searchoperator"].ToString() == "AND")
            {
                // Only the exact stored value "AND" selects AND; a missing or any other value
                // falls back to OR. Both items must exist with these values, or FindByValue
                // returns nothing.
                rblSearchOperator.Items.FindByValue("AND").Selected = true;
            }
            else
            {
                rblSearchOperator.Items.FindByValue("OR").Selected = true;
            }

            // width
            if (Settings["width"] != null)
            {
                // Settings are stored as strings, so the value is cast directly. Without a stored
                // width the form shows 700; height defaults to 300 and page size to 15.
                this.txtWidth.Text = (string)Settings["width"];
            }
            else
            {
                this.txtWidth.Text = "700";
            }

            // height
            if (Settings["height"] != null)
            {
                this.txtHeight.Text = (string)Settings["height"];
            }
            else
            {
                this.txtHeight.Text = "300";
            }

            if (Settings["pagesize"] != null)
            {
                this.txtPageSize.Text = (string)Settings["pagesize"];
            }
            else
            {
                this.txtPageSize.Text = "15";
            }           

            try
            {
                //only executed when Page IS NOT POSTBACK
                if (!this.Page.IsPostBack)
                {
                    loadSearchFieldsSettings(_sf1);
                    loadSearchFieldsSettings(_sf2);
                    loadSearchFieldsSettings(_sf3);

                    //load checkboxes (displayed fields)
                    if (_chk != null)
                    {
                        for (int i = 0; i < _chk.Count; i++)
                        {
                            CheckBox curChk = _chk[i] as CheckBox;

                            if (Settings[curChk.ID] != null)
                            {
                                // Compares against Boolean.ToString of true, "True", which is
                                // exactly the text UpdateSettings writes for a checked box; any
                                // other stored text leaves the box unchecked.
                                if (Settings[curChk.ID].ToString() == true.ToString())
                                {
                                    curChk.Checked = true;
                                }
                            }
                        }
                    }

                    //load textbox (number of characters)
                    if (_txt != null)
                    {
                        for (int i = 0; i < _txt.Count; i++)
                        {
                            TextBox curTxt = _txt[i] as TextBox;
                            if (Settings[curTxt.ID] != null)
                            {
                                // A stored count is shown as is; a field with no setting keeps the
                                // empty text set in buildMainTable.
                                curTxt.Text = Settings[curTxt.ID] as string;
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Any failure while loading is passed to DotNetNuke's module exception handling
                // instead of propagating.
                Exceptions.ProcessModuleLoadException(this, exc);
            }
        }

        /// <summary>
        /// Unlike display checkboxes, a search checkbox with no stored setting starts checked. So
        /// on a fresh module all three search columns are on for every field, and only an explicit
        /// stored "False" clears one.
        /// </summary>
        private void loadSearchFieldsSettings(ArrayList sf) {
            if (sf != null)
            {
                for (int i = 0; i < sf.Count; i++)
                {
                    CheckBox curChk = sf[i] as CheckBox;

                    if (Settings[curChk.ID] != null)
                    {
                        if (Settings[curChk.ID].ToString() == true.ToString())
                        {
                            curChk.Checked = true;
                        }
                    }
                    else
                    {
                        curChk.Checked = true;
                    }
                }
            }

        }

        /// <summary>
        /// When one selected field option is changed
        /// corresponding varialbe in DB will get updated
        /// </summary>
        public void UpdateSettings()
        {
            try
            {
                // Every control is written under this tab-module's ID, so each placement of the
                // module keeps its own settings.
                ModuleController mc = new ModuleController();

                // adding search option 1
                for (int i = 0; i < _sf1.Count; i++)
                {
                    CheckBox curSF1 = _sf1[i] as CheckBox;
                    // Saves "True" or "False" under the control's ID, which is the key
                    // LoadSettings reads back.
                    mc.UpdateTabModuleSetting(this.TabModuleId, curSF1.ID, curSF1.Checked.ToString());
                }
  
                // adding search option 2
                for (int i = 0; i < _sf2.Count; i++)
                {
                    CheckBox curSF2 = _sf2[i] as CheckBox;
                    mc.UpdateTabModuleSetting(this.TabModuleId, curSF2.ID, curSF2.Checked.ToString());
                }
                
                // adding search option 3
                for (int i = 0; i < _sf3.Count; i++)
                {
                    CheckBox curSF3 = _sf3[i] as CheckBox;
                    mc.UpdateTabModuleSetting(this.TabModuleId, curSF3.ID, curSF3.Checked.ToString());
                }

                //update selected field checkboxes
                for (int i = 0; i < _chk.Count; i++)
                {
                    CheckBox curChk = _chk[i] as CheckBox;
                    mc.UpdateTabModuleSetting(this.TabModuleId, curChk.ID, curChk.Checked.ToString());
                }

                //update textboxes - numbers of characters of fields will be display in the directory list
                for (int i = 0; i < _chk.Count; i++)
                {
                    TextBox txtChk = _txt[i] as TextBox;
                    int num;
                    try
                    {
                        //num: number of characters of fields will be display in the directory list
                        num = Int32.Parse(txtChk.Text);
                        mc.UpdateTabModuleSetting(this.TabModuleId, txtChk.ID, num.ToString());
                    }
                    catch
                    {
                        //not a number
                        mc.UpdateTabModuleSetting(this.TabModuleId, txtChk.ID, "");
                    }
                }

                //update width
                if (txtWidth.Text != "")
                {
                    mc.UpdateTabModuleSetting(this.TabModuleId, "width", txtWidth.Text);
                }

                //update height
                if (txtHeight.Text != "")
                {
                    mc.UpdateTabModuleSetting(this.TabModuleId, "height", txtHeight.Text);
                }

                // update page size
                if(txtPageSize.Text != "")
                {
                    mc.UpdateTabModuleSetting(this.TabModuleId, "pagesize", txtPageSize.Text);
                }

                //update search operator
                mc.UpdateTabModuleSetting(this.TabModuleId, "searchoperator", rblSearchOperator.SelectedValue);

                // Returns to the module's page once every setting has been written.
                Response.Redirect(Globals.NavigateURL(), true);
            }
            catch (Exception exc)
            {
                Exceptions.ProcessModuleLoadException(this, exc);
            }
        }

        private void lnkUpdate_Click(object sender, EventArgs e)
        {
            UpdateSettings();
        }

        private void lnkCancel_Click(object sender, EventArgs e)
        {
            // Leaves without writing anything, so edits made in the form are discarded.
            Response.Redirect(Globals.NavigateURL(), true);
        }

        /// <summary>
        /// buildDataSource helps to build a data source (DataTable)
        /// </summary>
        private DataTable buildDataSource()
        {
            // Builds the fixed field list with a single string column, "name". The row order here
            // sets the row order in mainTable and the index order in every control list.
            DataTable fields = new DataTable("");
            DataColumn column;
            column = new DataColumn("name", typeof(string));
            fields.Columns.Add(column);

            AddRow("First Name", fields);
            AddRow("Last Name", fields);
            AddRow("Email", fields);
            AddRow("Title", fields);
            AddRow("Created Date", fields);

            return fields;
        }
        #endregion

        #region unselect event handlers

        private void unselect1_Click(object sender, System.EventArgs e)
        {
            unselectAll(this._sf1);
        }

        /// <summary>
        /// Only unticks the boxes in the form; nothing is stored until Update is clicked.
        /// </summary>
        private void unselectAll(ArrayList chks)
        {
            for (int i = 0; i < chks.Count; i++)
            {
                CheckBox c = (CheckBox)chks[i];
                c.Checked = false;
            }
        }

        private void unselect2_Click(object sender, System.EventArgs e)
        {
            unselectAll(this._sf2);
        }

        private void unselect3_Click(object sender, System.EventArgs e)
        {
            unselectAll(this._sf3);
        }




        #endregion
    }
}
