/*
 * Edits one external source record (a name, a description, a SQL query text and a saved
 * connection) and helps the user compose that query. Page_Load reads ExternalSourceID from the
 * request and, on first load, fills the form and the embedded connection control. cmdUpdate_Click
 * then adds the record when that ID is -1 and updates it otherwise. The query wizard shares state
 * with CB_ConnDatabaseEdit through Session keys: that control fills ConnectionString, TableName
 * and CheckedColumns, the callback here turns them into the select and where lists, Button1_Click
 * writes the query text from them, and cmdPreview_Click runs that text into GridView1.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using DotNetNuke;
using DotNetNuke.Common.Utilities;

using System.Data.SqlClient;

using Microsoft.ApplicationBlocks.Data;

namespace ZalneLix.ContentBuilder
{
    public class CB_ExtSourceEdit : DotNetNuke.Entities.Modules.PortalModuleBase
    {
        #region Controls

        protected DotNetNuke.UI.UserControls.LabelControl plQuery;
        protected DotNetNuke.UI.UserControls.LabelControl plDescription;
        protected DotNetNuke.UI.UserControls.LabelControl lbQueryWizard;
        protected TextBox txtDescription;
        protected TextBox txtQuery;
        protected LinkButton cmdUpdate;
        protected LinkButton cmdCancel;
        protected LinkButton cmdPreview;
        protected RequiredFieldValidator reqvalQuery;
        protected ListBox lbxSelectedColumns;
        protected ListBox lbxWhereColumns;
        protected DropDownList ddlWhere;
        protected TextBox txtWhereCondition;
        protected CheckBox cbTop10Rows;
        protected ZalneLix.CB.ComponentArt.Web.UI.CallBack selectWizardCallback;
        protected UserControls.CB_ConnDatabaseEdit ctlConnDatabase;
        protected PlaceHolder PlaceHolder1;
        protected Button Button1;
        protected GridView GridView1;

        #endregion

        #region Private Memeber

        /// <summary>
        /// -1 marks a new record. The field is not kept between requests, so Page_Load sets it
        /// again on every request, postbacks included, before cmdUpdate_Click uses it to choose
        /// between Add and Update.
        /// </summary>
        private int mExternalSourceID = -1;
        #endregion

        #region Page Events

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Handed down on every request, ahead of the ConnectionID assignment below that makes
            // the child control query its saved connections.
            ctlConnDatabase.ModuleConfiguration = this.ModuleConfiguration;

            // A missing parameter leaves -1, which means a new record; a non-numeric value makes
            // int.Parse throw a FormatException.
            if (Request["ExternalSourceID"] != null)
            {
                mExternalSourceID = int.Parse(Request["ExternalSourceID"].ToString());
            }
            // Only the first request for an existing record loads stored values; on postbacks the
            // text boxes keep what the user typed.
            if ((!Page.IsPostBack) &&
                  (mExternalSourceID != -1))
            {

                ZalneLix.ContentBuilder.BAL.ZalneLix_CB_ExternalSourcesController externalSourcesController = new ZalneLix.ContentBuilder.BAL.ZalneLix_CB_ExternalSourcesController();
                
                ZalneLix.ContentBuilder.BAL.ZalneLix_CB_ExternalSourcesInfo externalSource = externalSourcesController.GetItem(mExternalSourceID);
                if (externalSource != null)
                {
                    ctlConnDatabase.SourceName = externalSource.SourceName;
                    // Setting ConnectionID makes the child control rebind its connection list,
                    // select this connection and load its string and name.
                    ctlConnDatabase.ConnectionID = externalSource.ConnectionID;
                    txtQuery.Text = externalSource.SourceDefinition;
                    txtDescription.Text = externalSource.SourceDescription;
                }
            }
        }

        #endregion

        #region Event Handlers

        private void cmdCancel_Click(object sender, System.EventArgs e)
        {
            // Leaves without saving; passing true ends the response here so nothing after the
            // redirect runs.
            Response.Redirect(DotNetNuke.Common.Globals.NavigateURL(), true);
        }

        private void cmdUpdate_Click(object sender, System.EventArgs e)
        {
            // Saves only when every validator on the page has passed.
            if (Page.IsValid == true)
            {

                ZalneLix.ContentBuilder.BAL.ZalneLix_CB_ExternalSourcesController externalSourcesController = new ZalneLix.ContentBuilder.BAL.ZalneLix_CB_ExternalSourcesController();
                ZalneLix.ContentBuilder.BAL.ZalneLix_CB_ExternalSourcesInfo externalSource = new ZalneLix.ContentBuilder.BAL.ZalneLix_CB_ExternalSourcesInfo();
                externalSource.ExternalSourceID = mExternalSourceID;
                externalSource.SourceName = ctlConnDatabase.SourceName.Trim();
                externalSource.SourceDefinition = txtQuery.Text.Trim();
                externalSource.SourceDescription = txtDescription.Text.Trim();
                // The connection comes from the session value set when a connection is chosen or
                // saved in CB_ConnDatabaseEdit, not from the record loaded in Page_Load; with no
                // such value ConnectionID stays as the new info object sets it.
                if (Session["ConnectionID"] != null)
                {
                    externalSource.ConnectionID = Convert.ToInt32(Session["ConnectionID"].ToString());
                }
                
                  


                // -1 means no ExternalSourceID arrived in the request, so a new record is added;
                // otherwise the record with the loaded ID is updated.
                if (mExternalSourceID == -1)
                {
                    externalSourcesController.Add(externalSource);
                }
                else
                {
                    externalSourcesController.Update(externalSource);
                }
                Response.Redirect(DotNetNuke.Common.Globals.NavigateURL(), true);
            }
        }

        #endregion

        #region Web Form Designer generated code

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            this.cmdUpdate.Click += new System.EventHandler(this.cmdUpdate_Click);
            this.selectWizardCallback.Callback += new ZalneLix.CB.ComponentArt.Web.UI.CallBack.CallbackEventHandler(this.selectWizardCallback_Callback);
            this.Button1.Click += new System.EventHandler(this.Button1_Click);
            this.cmdPreview.Click += new System.EventHandler(this.cmdPreview_Click);
        }

        #endregion

        #region Overrides

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            InitializeComponent();

            // The callback control gets the shared application key after the handlers are wired.
            selectWizardCallback.AppKey = Consts.C_APP_KEY;
        }

        #endregion

        #region Call backs

        /// <summary>
        /// Handles client callbacks from the query wizard, where the parameter has the form
        /// ACTION:value. The text before the first colon picks the action; a parameter with no
        /// colon matches no case, but the list boxes below are still rebuilt. After the switch both
        /// list boxes are rebuilt from session and PlaceHolder1 is rendered into the callback
        /// output, so the client receives the refreshed HTML without a full postback.
        /// </summary>
        private void selectWizardCallback_Callback(object sender, ZalneLix.CB.ComponentArt.Web.UI.CallBackEventArgs e)
        {
            string action = "";

            if (e.Parameter.IndexOf(":") != -1)
            {
                action = e.Parameter.Substring(0, e.Parameter.IndexOf(":"));
            }

            switch (action)
            {
                // Copies the columns ticked in the connection control into the select list;
                // nothing changes when none have been ticked.
                case "ADD_SELECT":
                    if (Session["CheckedColumns"] != null)
                    {
                        Session["ADD_SelectColumns"] = Session["CheckedColumns"];
                    }
                    break;
                case "ADD_WHERE":
                    if (Session["CheckedColumns"] != null)
                    {
                        Session["ADD_WhereColumns"] = Session["CheckedColumns"];
                    }
                    break;
                case "SELECT":
                    {
                        // Toggles one column in the semicolon-terminated SelectColumns list.
                        // Prefixing ';' lets the first entry match like the others: with 'A;B;'
                        // and 'A', ';A;B;' contains ';A;', the replace gives ';B;' and
                        // Substring(1) gives 'B;'; with 'C' the value is appended, giving
                        // 'A;B;C;'.
                        e.Parameter = e.Parameter.Replace("SELECT:", "");

                        string selColumns = "";

                        if (Session["SelectColumns"] != null)
                        {
                            selColumns = Session["SelectColumns"].ToString();
                        }

                        if ((";" + selColumns).IndexOf(";" + e.Parameter + ";") != -1)
                        {
                            selColumns = (";" + selColumns).Replace(";" + e.Parameter + ";", ";").Substring(1);
                        }
                        else
                        {
                            selColumns = selColumns + e.Parameter + ";";
                        }
                        Session["SelectColumns"] = selColumns;
                    }
                    break;
                case "WHERE":
                    {
                        e.Parameter = e.Parameter.Replace("WHERE:", "");
                        // Only one where column is kept; a new choice replaces the previous one.
                        Session["WhereColumn"] = e.Parameter;

                    }
                    break;
                case "DDL":
                    {
                        e.Parameter = e.Parameter.Replace("DDL:", "");
                        // Stores the comparison choice that Button1_Click maps to '=' or 'like'.
                        Session["DDL"] = e.Parameter;
                    }
                    break;

            }

            if (Session["ADD_SelectColumns"] != null)
            {
                lbxSelectedColumns.Items.Clear();
                // Splitting a semicolon-terminated list leaves a trailing empty entry, which the
                // check below skips; clearing first keeps each column listed once per rebuild.
                string[] selCols = Session["ADD_SelectColumns"].ToString().Split(";".ToCharArray());
                foreach (string col in selCols)
                {
                    if (col != string.Empty)
                    {
                        lbxSelectedColumns.Items.Add(col);
                    }
                }
                // Re-marks as selected each listed column recorded by the SELECT toggles, since
                // the list was just rebuilt from scratch.
                if (Session["SelectColumns"] != null)
                {
                    string[] selectedCols = Session["SelectColumns"].ToString().Split(";".ToCharArray());
                    foreach (string s in selectedCols)
                    {
                        for (int i = 0; i < lbxSelectedColumns.Items.Count; i++)
                        {
                            if (lbxSelectedColumns.Items[i].Text.Equals(s))
                            {
                                lbxSelectedColumns.Items[i].Selected = true;
                            }
                        }
                    }
                }
            }
            if (Session["ADD_WhereColumns"] != null)
            {
                lbxWhereColumns.Items.Clear();
                string[] whereCols = Session["ADD_WhereColumns"].ToString().Split(";".ToCharArray());
                foreach (string col in whereCols)
                {
                    if (col != string.Empty)
                    {
                        lbxWhereColumns.Items.Add(col);
                    }
                }

                if (Session["WhereColumn"] != null)
                {
                    for (int i = 0; i < lbxWhereColumns.Items.Count; i++)
                    {
                        if (lbxWhereColumns.Items[i].Text.Equals(Session["WhereColumn"].ToString()))
                        {
                            lbxWhereColumns.Items[i].Selected = true;
                        }
                    }
                }
            }

            // Only the placeholder's markup is sent back to the client for the callback.
            PlaceHolder1.RenderControl(e.Output);
        }
        #endregion





        /// <summary>
        /// Builds the query text from the wizard state. Example: ADD_SelectColumns 'Name;Age;',
        /// ADD_WhereColumns 'Name;', DDL 'equal', typed value a'b and TableName 'Sales' give
        /// "select Name, Age from Sales where Name = 'a''b' ", with a line break after the comma.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {

            string selCols = "";
            string whereCols = "";
            string dataTable = "";

            if (Session["ADD_SelectColumns"] != null)
            {
                // Each ';' becomes ',' plus a line break, so 'Name;Age;' becomes
                // 'Name,\r\nAge,\r\n'; the next step cuts the last three characters, the trailing
                // comma and line break.
                selCols = Session["ADD_SelectColumns"].ToString().Replace(";", ",\r\n");
            }

            if (selCols.Length > 3)
                selCols = selCols.Substring(0, selCols.Length - 3);

            if (Session["ADD_WhereColumns"] != null)
            {
                // Separators are removed; a single column 'Name;' becomes 'Name'.
                whereCols = Session["ADD_WhereColumns"].ToString().Replace(";", "");
            }

            // Defaults the comparison to equality when no DDL callback has arrived; the value
            // stays in the session for later clicks.
            if (Session["DDL"] == null)
                Session["DDL"] = "equal";


            if (Session["DDL"] != null && whereCols != string.Empty)
            {
                // Single quotes are doubled so the typed value stays within the SQL string
                // literal: a'b becomes a''b.
                string whereValue = txtWhereCondition.Text.Replace("'", "''");
                switch (Session["DDL"].ToString())
                {
                    case "equal":
                        whereCols += " = '" + whereValue + "' ";
                        break;
                    case "contains":
                        whereCols += " like '%" + whereValue + "%' ";
                        break;
                }
            }

            if (Session["TableName"] != null)
            {
                // TableName is set by CB_ConnDatabaseEdit when a table is selected; without it the
                // FROM clause is empty.
                dataTable = Session["TableName"].ToString();
            }

            // With no chosen columns the query selects all columns.
            if (selCols == string.Empty)
                selCols = "*";

            // Prepended after the '*' fallback so 'top 10' applies to either form, for example
            // 'select  top 10 * from Sales'.
            if (cbTop10Rows.Checked)
                selCols = " top 10 " + selCols;

            txtQuery.Text = "select " + selCols + " from " + dataTable + (whereCols != string.Empty ? " where " + whereCols : "");
             
        }


        // this method simply shows the results of the 
        // database extra source query stament
        protected void cmdPreview_Click(object sender, EventArgs e)
        {
            // Needs a connection string placed in the session by CB_ConnDatabaseEdit and a
            // non-empty query; otherwise the click does nothing.
            if (Session["ConnectionString"] != null && txtQuery.Text != string.Empty)
            {
                try
                {
                    // Runs the query text exactly as it stands in the text box.
                    SqlDataReader dr = SqlHelper.ExecuteReader(Session["ConnectionString"].ToString(), CommandType.Text, txtQuery.Text);

                    // The reader is bound before it is closed, because DataBind reads the rows
                    // while the reader is open.
                    GridView1.DataSource = dr;
                    GridView1.DataBind();
                    GridView1.Visible = true;

                    dr.Close();
                    dr = null;
                }
                catch (Exception ex)
                {
                    // Errors such as a failing query show on the connection control's public
                    // warning label, which that control hides again on its next load.
                    ctlConnDatabase.lblWarning.Text = ex.Message;
                    ctlConnDatabase.lblWarning.Visible = true;
                }
            }
        }
    }
}
