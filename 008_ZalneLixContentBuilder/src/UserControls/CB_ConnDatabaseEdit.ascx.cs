/*
 * Lets the user pick or create a database connection and browse its databases, tables and columns,
 * keeping the choices in Session for CB_ExtSourceEdit. Saved connections fill
 * lbxDefinedConnections; a connectionsCallback carrying an ID selects one, while 'LISTDB:' builds
 * a connection string to master from the site's own data provider and lists its databases.
 * tablesListCallback then handles 'DATABASE:', 'TABLE:' and 'COLUMN:' requests: choosing a
 * database rewrites the session connection string and saves it as a connection, choosing a table
 * stores TableId and TableName, and ticking columns toggles them in CheckedColumns. Each callback
 * re-renders a placeholder so the client gets the refreshed lists.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

using DotNetNuke;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Framework.Providers;


using Microsoft.ApplicationBlocks.Data;

namespace ZalneLix.ContentBuilder.UserControls
{
    public class CB_ConnDatabaseEdit : DotNetNuke.Entities.Modules.PortalModuleBase
    {

        #region Controls

        protected DotNetNuke.UI.UserControls.LabelControl plEditText;
        protected TextBox txtEditText;
        protected TextBox txtConnectionstring;
        protected RequiredFieldValidator reqvalName;
        protected DotNetNuke.UI.UserControls.LabelControl plDefinedConnections;
        protected ListBox lbxDefinedConnections;
        protected RadioButton rbLocal;
        protected RadioButton rbRemote;
        protected ZalneLix.CB.ComponentArt.Web.UI.CallBack connectionsCallback;
        protected PlaceHolder PlaceHolder1;
        protected PlaceHolder PlaceHolder2;
        protected PlaceHolder PlaceHolder3;
        protected LinkButton cmdConnectToDatabase;
        /// <summary>
        /// Public so CB_ExtSourceEdit can show preview errors here.
        /// </summary>
        public Label lblWarning;
        protected ListBox lbxTables;
        public ListBox lbxColumns;
        protected DotNetNuke.UI.UserControls.LabelControl lbTables;
        protected ZalneLix.CB.ComponentArt.Web.UI.CallBack tablesListCallback;
        protected Button btnSelectColumns;
        protected DotNetNuke.UI.UserControls.LabelControl plConnectionName;
        protected TextBox txtConnectionName;
        protected RequiredFieldValidator reqConnectionName;
        protected ListBox lbxDataBases;

        #endregion

        #region Private Members

        private string mSourceName;
        /// <summary>
        /// Per-request copy of the connection string in use; GetTablesList and GetDatabasesList
        /// query with it, so it must be set from Session before they run.
        /// </summary>
        private string mConnString;
      
        /// <summary>
        /// -1 means no saved connection. Like the other fields it starts over on each request;
        /// callbacks and the save path restore it from Session["ConnectionID"].
        /// </summary>
        private int mConnectionID = -1;
      

        #endregion

        #region Public Methods
        /// <summary>
        /// Reading returns the trimmed text box contents and overwrites the field with them, so a
        /// value assigned earlier is replaced by whatever the box holds.
        /// </summary>
        public string ConnString
        {
            get
            {
                mConnString = txtConnectionstring.Text.Trim();
                return mConnString;
            }
            set
            {
                mConnString = value;
                txtConnectionstring.Text = mConnString;
            }
        }

        /// <summary>
        /// Same pattern as ConnString, backed by txtEditText; CB_ExtSourceEdit reads it when saving
        /// the source name.
        /// </summary>
        public string SourceName
        {
            get
            {
                mSourceName = txtEditText.Text.Trim();
                return mSourceName;
            }
            set
            {
                mSourceName = value;
                txtEditText.Text = mSourceName;
            }
        }


        public int ConnectionID
        {
            get { return mConnectionID; }
            // Setting the ID rebinds the connection list at once, selecting the matching entry and
            // loading its fields.
            set
            {
                mConnectionID = value;
                GetDefinedConnections();
            }
        }

        #endregion

        #region Page Events

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Cleared on each request, so a warning appears only in the response that set it.
            lblWarning.Visible = false;
            lblWarning.Text = "";

            if (!Page.IsPostBack)
            {
                GetDefinedConnections();
            }
        }

        #endregion

        #region Web Form Designer generated code

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.connectionsCallback.Callback += new ZalneLix.CB.ComponentArt.Web.UI.CallBack.CallbackEventHandler(this.connectionsCallback_Callback);
            this.cmdConnectToDatabase.Click += new System.EventHandler(this.cmdConnectToDatabase_Click);
            this.tablesListCallback.Callback += new ZalneLix.CB.ComponentArt.Web.UI.CallBack.CallbackEventHandler(this.tablesListCallback_Callback);
        }
        #endregion


        #region Overrides
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            InitializeComponent();

            connectionsCallback.AppKey = Consts.C_APP_KEY;
            tablesListCallback.AppKey = Consts.C_APP_KEY;

        }
        #endregion



        #region Methods

        /// <summary>
        /// Binds every saved connection, with names as text and IDs as values. When mConnectionID
        /// is set and found in the list, that entry is selected and its Local flag, string and name
        /// are copied into the form; an ID that is not in the list loads nothing.
        /// </summary>
        private void GetDefinedConnections()
        {
            ZalneLix.ContentBuilder.BAL.ZalneLix_CB_ConnectionsController connectionsController = new ZalneLix.ContentBuilder.BAL.ZalneLix_CB_ConnectionsController();
            lbxDefinedConnections.DataSource = connectionsController.GetAll();
            lbxDefinedConnections.DataTextField = "ConnectionName";
            lbxDefinedConnections.DataValueField = "ConnectionID";
            lbxDefinedConnections.DataBind();

            if (mConnectionID != -1)
            {
                ListItem li = lbxDefinedConnections.Items.FindByValue(mConnectionID.ToString());
                if (li != null)
                {
                    li.Selected = true;
                    ZalneLix.ContentBuilder.BAL.ZalneLix_CB_ConnectionsInfo _cbConn = connectionsController.GetItem(mConnectionID);

                    if (_cbConn != null)
                    {
                        rbLocal.Checked = _cbConn.Local;
                        // The two radio buttons are set to opposite values, so exactly one
                        // reflects the stored flag.
                        rbRemote.Checked = !_cbConn.Local;

                        txtConnectionstring.Text = _cbConn.ConnectionString;
                        txtConnectionName.Text = _cbConn.ConnectionName;

                    }
                }
            }

        }

        #endregion

        #region Call Backs

        private void connectionsCallback_Callback(object sender, ZalneLix.CB.ComponentArt.Web.UI.CallBackEventArgs e)
        {
            // 'LISTDB:' anywhere in the parameter lists the databases on the site's own server;
            // any other parameter must be a whole connection ID, or Convert.ToInt32 throws.
            if (e.Parameter.IndexOf("LISTDB:") != -1)
            {
                MakeLocalConnectionString();
                // Reads back what MakeLocalConnectionString stored, since GetDatabasesList queries
                // with the field.
                mConnString = Session["ConnectionString"].ToString();
                GetDatabasesList();
                rbLocal.Checked = true;
                PlaceHolder1.RenderControl(e.Output);
            }
            else
            {
                mConnectionID = Convert.ToInt32(e.Parameter);
                // Kept in Session so later callbacks, saves and CB_ExtSourceEdit's update know
                // which connection is chosen.
                Session["ConnectionID"] = mConnectionID;
                GetDefinedConnections();
                PlaceHolder1.RenderControl(e.Output);
            }

        }

        private void cmdConnectToDatabase_Click(object sender, System.EventArgs e)
        {
            // Only a local connection is built and saved here; with rbRemote checked the click
            // does nothing.
            if ((Page.IsValid == true) &&
                   (rbLocal.Checked == true))
            {
                MakeLocalConnectionString();
                ConnectToDatabaseAndSaveConnection(false);
            }
        }

        /// <summary>
        /// Handles the browsing callbacks. After the TABLE, COLUMN or DATABASE step it reloads the
        /// table list from the session connection string, reselects the stored table, reloads its
        /// columns, re-marks the ticked ones, and renders PlaceHolder2 back to the client.
        /// </summary>
        private void tablesListCallback_Callback(object sender, ZalneLix.CB.ComponentArt.Web.UI.CallBackEventArgs e)
        {
            string checkedColumns;

            if (e.Parameter.IndexOf("TABLE:") != -1)
            {

                e.Parameter = e.Parameter.Replace("TABLE:", "");

                if ((Session["ConnectionString"] != null) &&
                    (mConnString != string.Empty) &&
                    (e.Parameter != string.Empty))
                {
                    // Table IDs are the numeric sysobjects ids bound as list values in
                    // GetTablesList.
                    Session["TableId"] = Convert.ToInt32(e.Parameter);
                }
            }
            else
            {
                if (e.Parameter.IndexOf("COLUMN:") != -1)
                {
                    e.Parameter = e.Parameter.Replace("COLUMN:", "");
                    checkedColumns = "";

                    if (Session["CheckedColumns"] != null)
                    {
                        checkedColumns = Session["CheckedColumns"].ToString();
                    }

                    // Same toggle as the SELECT action in CB_ExtSourceEdit: with 'A;B;' another
                    // click on 'A' leaves 'B;', and a click on 'C' gives 'A;B;C;'. Column names
                    // are the list values, so FindByValue below can match these entries.
                    if ((";" + checkedColumns).IndexOf(";" + e.Parameter + ";") != -1)
                    {
                        checkedColumns = (";" + checkedColumns).Replace(";" + e.Parameter + ";", ";").Substring(1);
                    }
                    else
                    {
                        checkedColumns = checkedColumns + e.Parameter + ";";
                    }
                    Session["CheckedColumns"] = checkedColumns;
                }
            }

            if (e.Parameter.IndexOf("DATABASE:") != -1)
            {
                // A new database drops the earlier where and select choices made in
                // CB_ExtSourceEdit.
                Session["ADD_WhereColumns"] = null;
                Session["SelectColumns"] = null;
                Session["WhereColumn"] = null;
                Session["DDL"] = null;

                // 'DATABASE:5:Sales' splits into DATABASE, 5 and Sales; positions 1 and 2 become
                // DataBaseID and DataBaseName, and any further parts are ignored.
                string[] parameters = e.Parameter.Split(":".ToCharArray());
                int Cont = 0;
                foreach (string s in parameters)
                {
                    if (Cont == 1)
                    {
                        Session["DataBaseID"] = s;
                    }
                    else
                        if (Cont == 2)
                        {
                            Session["DataBaseName"] = s;
                        }
                    Cont++;
                }

                string Conn = "";
                Conn = Session["ConnectionString"].ToString();
                // Replaces the first segment naming a database, checking Database before Initial
                // Catalog within each segment: 'Data Source=srv;Initial Catalog=master;...'
                // becomes 'Data Source=srv;Initial Catalog=Sales;...'. The match is
                // case-sensitive; with no such segment the string is saved unchanged.
                string[] split = Conn.Split(";".ToCharArray());                
                foreach (string s in split)
                {
                    if (s.IndexOf("Database") != -1)
                    {
                        Conn = Conn.Replace(s, "Database=" + Session["DataBaseName"]);
                        break;
                    }
                    else
                    {
                        if (s.IndexOf("Initial Catalog") != -1)
                        {
                            Conn = Conn.Replace(s, "Initial Catalog=" + Session["DataBaseName"]);
                            break;
                        }
                    }
                }
                Session["ConnectionString"] = Conn;
                // Passing true means the name and Local flag are not taken from the form; only the
                // new string is written.
                ConnectToDatabaseAndSaveConnection(true);
            }


            mConnString = Session["ConnectionString"].ToString();
            GetTablesList();

            if (Session["TableId"] != null)
            {
                ListItem li = lbxTables.Items.FindByValue(Session["TableId"].ToString());
                if (li != null)
                {
                    li.Selected = true;
                    // TableName is what CB_ExtSourceEdit puts after FROM when it builds the query.
                    Session["TableName"] = li.Text;
                    BuildColumnsData();
                    if (Session["CheckedColumns"] != null)
                    {
                        string[] myColumns = Session["CheckedColumns"].ToString().Split(";".ToCharArray());
                        foreach (string s in myColumns)
                        {
                            ListItem lic = lbxColumns.Items.FindByValue(s);
                            if (lic != null)
                            {
                                lic.Selected = true;
                            }
                        }
                    }
                }
            }
            PlaceHolder2.RenderControl(e.Output);
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// Lists user tables (sysobjects type 'U') by name, with the object id as value; nothing is
        /// bound when mConnString is empty.
        /// </summary>
        private void GetTablesList()
        {
            if (mConnString != string.Empty)
            {
                SqlDataReader dr = SqlHelper.ExecuteReader(mConnString, CommandType.Text, "select id, name from dbo.sysobjects where type = 'U' order by name");
                lbxTables.DataSource = dr;
                lbxTables.DataValueField = "id";
                lbxTables.DataTextField = "name";
                lbxTables.DataBind();
                dr.Close();
            }

        }

        private void GetDatabasesList()
        {
            if (mConnString != string.Empty)
            {
                // Lists every database on the server from master.dbo.sysdatabases, with dbid as
                // value.
                SqlDataReader dr = SqlHelper.ExecuteReader(mConnString, CommandType.Text, "select dbid, name from master.dbo.sysdatabases order by name");
                lbxDataBases.DataSource = dr;
                lbxDataBases.DataValueField = "dbid";
                lbxDataBases.DataTextField = "name";
                lbxDataBases.DataBind();
                dr.Close();
            }

        }

        /// <summary>
        /// Loads the columns of the stored TableId into lbxColumns, with the name as both text and
        /// value, and returns null when TableId or the connection string is missing. The reader is
        /// converted to a DataSet so the rows can stay in Session["ColumnsDataSet"] after the
        /// reader is gone; Selector is an added bit column that is 0 in every row.
        /// </summary>
        private DataSet BuildColumnsData()
        {
            DataSet ds = null;
            SqlDataReader dr = null;

            if ((Session["TableId"] != null) && (Session["ConnectionString"] != null))
            {
                dr = SqlHelper.ExecuteReader(Session["ConnectionString"].ToString(), CommandType.Text, "select id, ColumnName = name, Selector = cast(0 as bit) from dbo.syscolumns where id = " + Session["TableId"].ToString() + " order by name");
                ds = DotNetNuke.Common.Globals.ConvertDataReaderToDataSet(dr);
                // casting it back to an object for serialization
                Session["ColumnsDataSet"] = ds;

                lbxColumns.DataSource = ds;
                lbxColumns.DataValueField = "ColumnName";
                lbxColumns.DataTextField = "ColumnName";
                lbxColumns.DataBind();
            }
            return ds;
        }


        /// <summary>
        /// Opens the session connection string to test it; only an opened connection is saved. A
        /// new record (ID -1) is added and the returned ID is kept, otherwise the stored record is
        /// updated. After a button click the name (when not blank) and the Local flag come from the
        /// form; after a callback they stay as loaded. Any exception, including a failed open,
        /// becomes the warning text, and an open connection is closed in finally.
        /// </summary>
        private void ConnectToDatabaseAndSaveConnection(bool fromCallback)
        {
            SqlConnection conn = null;
            string ConnString = Session["ConnectionString"].ToString();

            try
            {
                conn = new SqlConnection(ConnString);
                conn.Open();

                if (Session["ConnectionID"] != null)
                {
                    // Session overrides the field, which is -1 at the start of each request.
                    mConnectionID = Convert.ToInt32(Session["ConnectionID"]);
                }
                if (conn.State == ConnectionState.Open)
                {
                    ZalneLix.ContentBuilder.BAL.ZalneLix_CB_ConnectionsController _cb = new ZalneLix.ContentBuilder.BAL.ZalneLix_CB_ConnectionsController();
                    ZalneLix.ContentBuilder.BAL.ZalneLix_CB_ConnectionsInfo _cbConn = null;
                    if (mConnectionID == -1)
                    {
                        _cbConn = new ZalneLix.ContentBuilder.BAL.ZalneLix_CB_ConnectionsInfo();
                    }
                    else
                    {
                        _cbConn = _cb.GetItem(mConnectionID);
                    }
                    _cbConn.ConnectionID = mConnectionID;

                    _cbConn.ConnectionString = ConnString;

                    if (!fromCallback)
                    {
                        if (txtConnectionName.Text.Trim() != string.Empty)
                        {
                            _cbConn.ConnectionName = txtConnectionName.Text.Trim();
                        }
                        _cbConn.Local = rbLocal.Checked;
                    }
                    if (mConnectionID == -1)
                    {
                        mConnectionID = _cb.Add(_cbConn);
                    }
                    else
                    {
                        _cb.Update(_cbConn);
                    }

                    mConnString = ConnString;
                    Session["ConnectionString"] = mConnString;
                    if (mConnectionID != -1)
                    {
                        Session["ConnectionID"] = mConnectionID;
                    }

                    // Refreshes the database list for the connection just saved.
                    GetDatabasesList();

                }
            }
            catch (Exception ex)
            {

                lblWarning.Visible = true;
                lblWarning.Text = ex.Message;
            }
            finally
            {
                if ((conn != null) && (conn.State == ConnectionState.Open))
                {
                    conn.Close();
                    conn.Dispose();
                    conn = null;
                }
            }

        }



        /// <summary>
        /// Builds a connection to the master database of the site's own server. The string comes
        /// from the default 'data' provider: from its connectionStringName entry in the
        /// configuration connection strings when that attribute is set and the entry is non-empty,
        /// otherwise from its connectionString attribute.
        /// </summary>
        private void MakeLocalConnectionString()
        {

            string connectionString = "";

            ProviderConfiguration providerConfig = ProviderConfiguration.GetProviderConfiguration("data");
            Provider p = (Provider)providerConfig.Providers[providerConfig.DefaultProvider];

            if (!string.IsNullOrEmpty(p.Attributes["connectionStringName"]) &&
                System.Configuration.ConfigurationManager.ConnectionStrings[p.Attributes["connectionStringName"]].ConnectionString != "")
            {
                connectionString = System.Configuration.ConfigurationManager.ConnectionStrings[p.Attributes["connectionStringName"]].ConnectionString;
            }
            else
                {
                connectionString = p.Attributes["connectionString"];
            }

            // 'Server=.;Database=Site;Trusted_Connection=True' becomes
            // 'Server=.;Database=master;Trusted_Connection=True'. Session is written only when a
            // Database or Initial Catalog segment is found; otherwise it keeps its earlier value.
            string[] split = connectionString.Split(";".ToCharArray());
            foreach (string s in split)
            {
                if (s.IndexOf("Database") != -1)
                {
                    connectionString = connectionString.Replace(s, "Database=master");
                    Session["ConnectionString"] = connectionString;
                    break;
                }
                else
                {
                    if (s.IndexOf("Initial Catalog") != -1)
                    {
                        connectionString = connectionString.Replace(s, "Initial Catalog=master");
                        Session["ConnectionString"] = connectionString;
                        break;
                    }
                }

            }
        }


        #endregion

    }
}
