/*
 * Builds the settings editor for an article browser module: width, height and page-size fields
 * plus one checkbox and one width box for each column name read from the database. On every
 * request page_Load rebuilds the column controls into _phColumns and keeps them in the _chk and
 * _txt lists, which are paired by index. Only on the first load are the button labels localized
 * and the saved values copied in. Update writes every value back as tab-module settings keyed by
 * the control IDs and then redirects; Cancel redirects without saving.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using DotNetNuke;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Users;
using System.Data.SqlClient;


namespace ZalneLix.ContentBuilder
{
    public abstract class CB_ArticleBrowserSettings : DotNetNuke.Entities.Modules.PortalModuleBase
    {
        protected LinkButton lnkUpdate;
        protected LinkButton lnkCancel;

        protected TextBox txtWidth;
        protected TextBox txtPageSize;

        protected TextBox txtHeight;
        protected Table mainTable;
        protected PlaceHolder _phColumns;

        /// <summary>
        /// _txt and _chk hold the dynamic column controls in creation order, so index i of each
        /// belongs to the same column. Both stay null until buildMainTable runs.
        /// </summary>
        ArrayList _txt;
        ArrayList _chk;



        #region Override methods

        /// <summary>
        /// Wires the Load handler and the button clicks before the base initialization runs.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            InitEvents();
            base.OnInit(e);
        }

        #endregion








        private void LoadFromResource()
        {
            lnkCancel.Text = DotNetNuke.Services.Localization.Localization.GetString("Cancel.Text", LocalResourceFile);
            lnkUpdate.Text = DotNetNuke.Services.Localization.Localization.GetString("Update.Text", LocalResourceFile);

        }

        #region Events

        private void InitEvents()
        {




            this.lnkUpdate.Click += new System.EventHandler(this.lnkUpdate_Click);
            this.lnkCancel.Click += new System.EventHandler(this.lnkCancel_Click);
        }

        #endregion

        #region Web Form Designer generated code





        private void InitializeComponent()
        {

            this.Load += new System.EventHandler(this.page_Load);

        }
        #endregion



        #region Methods

        private void page_Load(System.Object sender, System.EventArgs e)
        {
            InitEvents();

            // The column controls are recreated on postbacks too, so that ASP.NET can restore
            // their posted checked state and text before lnkUpdate_Click reads them.
            buildMainTable();
            // Saved values are copied in only on the first load; on a postback they would
            // overwrite what the user just entered.
            if (!IsPostBack)
            {
                LoadFromResource();
                LoadSettings();
            }
            


        }

        private void buildMainTable()
        {

            


            DataTable dt = buildDataSource();



            _chk = new ArrayList();
            _txt = new ArrayList();



            foreach (DataRow dr in dt.Rows)
            {

                HtmlGenericControl _content = new HtmlGenericControl("div");

                CheckBox _chkName = new CheckBox();
                _chk.Add(_chkName);
                _content.Controls.Add(_chkName);
                _chkName.Text = dr[0].ToString();
                // The control ID doubles as the settings key, e.g. a column named Title gives
                // chkTitle and txtTitle. It must stay the same between requests, and two columns
                // with the same name would share IDs and keys.
                _chkName.ID = "chk" + dr[0].ToString();

                TextBox widthBox = new TextBox();
                widthBox.Width = new Unit(50, UnitType.Pixel);
                _txt.Add(widthBox);
                // Left empty here; LoadSettings fills it from the saved setting on the first load.
                widthBox.Text = "";
                widthBox.ID = "txt" + dr[0].ToString();

                _content.Controls.Add(widthBox);

                _content.Attributes["class"] = "dnnFormItem";
                _phColumns.Controls.Add(_content);
            }






        }


        /// <summary>
        /// Returns a one-column table with one row per row of the column list query, in the order
        /// the reader returns them.
        /// </summary>
        private DataTable buildDataSource()
        {
            DataTable dt = new DataTable("");
            DataColumn dc = new DataColumn("name", System.Type.GetType("System.String"));
            dt.Columns.Add(dc);

            // Each row's first field is taken as a column name; the reader is closed once read.
            using (SqlDataReader dr = (SqlDataReader)DataProvider.Instance().ZalneLix_CB_ArticlesBrowserSEttings_ColumnList())
            {
                while (dr.Read())
                {
                    AddRow(dr[0].ToString(), dt);
                }
            }
            return dt;
        }


        /// <summary>
        /// Appends one row whose first field holds val.
        /// </summary>
        private void AddRow(string val, DataTable ret)
        {
            DataRow dr = ret.NewRow();
            dr[0] = val;
            ret.Rows.Add(dr);
        }

        public void LoadSettings()
        {
            // Each fixed field shows its saved value or falls back to a default: 500 for width,
            // 300 for height and 15 rows per page.
            if (Settings["width"] != null)
            {
                txtWidth.Text = (string)Settings["width"];
            }
            else
            {
                txtWidth.Text = "500";
            }

            if (Settings["height"] != null)
            {
                txtHeight.Text = (string)Settings["height"];
            }
            else
            {
                txtHeight.Text = "300";
            }

            if (Settings["pagesize"] != null)
            {
                txtPageSize.Text = (string)Settings["pagesize"];
            }
            else
            {
                txtPageSize.Text = "15";
            }

            try
            {

                // page_Load already calls this only on the first request; this check keeps a
                // postback call from resetting the column controls.
                if (!Page.IsPostBack)
                {

                    if (_chk != null)
                    {
                        for (int i = 0; i < _chk.Count; i++)
                        {
                            CheckBox _temp = _chk[i] as CheckBox;
                            if (_temp != null)
                            {
                                if (Settings[_temp.ID] != null)
                                {
                                    // UpdateSettings stores Checked.ToString(), so a saved True
                                    // ticks the box. Any other value leaves it unchecked.
                                    if (Settings[_temp.ID].ToString() == true.ToString())
                                    {
                                        _temp.Checked = true;
                                    }
                                }
                            }
                        }
                    }

                    if (_txt != null)
                    {
                        for (int i = 0; i < _txt.Count; i++)
                        {
                            TextBox _temp = _txt[i] as TextBox;
                            if (_temp != null)
                            {
                                if (Settings[_temp.ID] != null)
                                {
                                    // The text is used as stored, which may be an empty string
                                    // that UpdateSettings wrote for an invalid width.
                                    _temp.Text =  Settings[_temp.ID] as string;
                                }
                            }
                        }
                    }




                }
            }
            catch (Exception exc)
            {
                //Module failed to load
                DotNetNuke.Services.Exceptions.Exceptions.ProcessModuleLoadException(this, exc);
            }

        }


        private void loadSearchFieldsSettings(ArrayList sf)
        {
            if (sf != null)
            {
                for (int i = 0; i < sf.Count; i++)
                {
                    CheckBox _temp = sf[i] as CheckBox;
                    if (_temp != null)
                    {
                        if (Settings[_temp.ID] != null)
                        {
                            if (Settings[_temp.ID].ToString() == true.ToString())
                            {
                                _temp.Checked = true;
                            }
                        }
                        else
                        {
                            _temp.Checked = true;
                        }
                    }
                }

            }
        }
        public void UpdateSettings()
        {
            try
            {
                DotNetNuke.Entities.Modules.ModuleController objModules = new DotNetNuke.Entities.Modules.ModuleController();

                // An empty field is skipped, so the previously saved value stays in place instead
                // of being cleared.
                if (txtWidth.Text != "")
                {
                    objModules.UpdateTabModuleSetting(TabModuleId, "width", txtWidth.Text);
                }
                if (txtHeight.Text != "")
                {
                    objModules.UpdateTabModuleSetting(TabModuleId, "height", txtHeight.Text);
                }
                if (txtPageSize.Text != "")
                {
                    objModules.UpdateTabModuleSetting(TabModuleId, "pagesize", txtPageSize.Text);
                }

                int i;
                for (i = 0; i < _chk.Count; i++)
                {
                    CheckBox _chkName = _chk[i] as CheckBox;

                    if (_chkName != null)
                    {
                        // Stores True or False under the checkbox ID for every column, including
                        // unticked ones.
                        objModules.UpdateTabModuleSetting(TabModuleId, _chkName.ID, _chkName.Checked.ToString());
                    }

                }

                //going to use the same int
                for (i = 0; i < _chk.Count; i++)
                {
                    // Indexes _txt by the _chk count; buildMainTable fills both lists in the same
                    // loop, so they have equal length.
                    TextBox _textValue = _txt[i] as TextBox;
                    try
                    {
                        if (_textValue != null)
                        {
                            // Only whole numbers are kept: 120, or 120 with surrounding spaces, is
                            // stored as 120. Input such as abc, or an empty box, throws, and the
                            // catch stores an empty string instead.
                            int _tempWidth = int.Parse(_textValue.Text);
                            objModules.UpdateTabModuleSetting(TabModuleId, _textValue.ID, _tempWidth.ToString());

                        }
                    }
                    catch
                    {
                        if (_textValue != null)
                        {
                            objModules.UpdateTabModuleSetting(TabModuleId, _textValue.ID, "");
                        }
                    }

                }



                // After saving, leaves the settings page through the URL from NavigateURL and ends
                // the response.
                Response.Redirect(DotNetNuke.Common.Globals.NavigateURL(), true);
            }
            catch (Exception exc)
            {
                DotNetNuke.Services.Exceptions.Exceptions.ProcessModuleLoadException(this, exc);

            }

        }

    




        #endregion

        #region Events

        private void lnkUpdate_Click(object sender, System.EventArgs e)
        {
            UpdateSettings();
        }

        private void lnkCancel_Click(object sender, System.EventArgs e)
        {
            // Discards edits by redirecting without calling UpdateSettings.
            Response.Redirect(DotNetNuke.Common.Globals.NavigateURL(), true);
        }
        #endregion

    }
}
