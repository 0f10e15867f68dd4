/*
 * A labelled date field with a popup calendar link. The Date property turns the textbox text into
 * a DateTime, or into DBNull.Value when the box is empty, and it writes dates back as short date
 * strings. The label is filled through ResourceText and ResourceHelp, and Name and ColumnName are
 * stored for the host.
 */
using System;
using System.Net.Mail;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Services.Localization;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Modules.Actions;
using DotNetNuke.Common;
using DotNetNuke.Security;
using DotNetNuke.Common.Utilities;

namespace ZalneLix.ContentBuilder.UserControls
{
    #region CB_ArticleDateEdit Class

    /// <summary>
    /// CB_ArticleDateEdit Class
    /// </summary>
    public class CB_ArticleDateEdit : DotNetNuke.Entities.Modules.PortalModuleBase
    {

        #region Controls

        /// <summary>
        /// Labels
        /// </summary>
        protected DotNetNuke.UI.UserControls.LabelControl pl_Date;

        /// <summary>
        /// Holds the date as text. The Date property is the only place that converts it.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txt_Date;

        /// <summary>
        /// Link whose URL opens the calendar popup tied to txt_Date.
        /// </summary>
        protected System.Web.UI.WebControls.HyperLink cmd_Date;

        protected System.Web.UI.WebControls.CompareValidator val_Date;

        #endregion Controls

        #region Private Attributes

        private string mName;

        private string mColumnName;

        #endregion Private Attributes

        #region Event Handlers

        /// <summary>
        /// Page_Load runs when the control is loaded
        /// </summary>
        private void Page_Load(System.Object sender, System.EventArgs e)
        {
            if (!(Page.IsPostBack))
            {
            }
            // This sits outside the IsPostBack check, so the popup URL is set on every request,
            // postbacks included.
            cmd_Date.NavigateUrl = DotNetNuke.Common.Utilities.Calendar.InvokePopupCal(txt_Date);
        }

        #endregion Event Handlers

        #region Web Form Designer generated code

        override protected void OnInit(EventArgs e)
        {
            //
            //CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        ///Required method for Designer support - do not modify
        ///the contents of this method with the code editor.
        ///</summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }

        #endregion Web Form Designer generated code

        #region Public Properties

        /// <summary>
        /// Returns DBNull.Value, not null, when the box is empty. Otherwise Convert.ToDateTime
        /// parses the text with the current culture and throws on text it cannot parse.
        /// </summary>
        public object Date
        {
            get
            {
                object tempvalue = DBNull.Value;
                if (txt_Date.Text != string.Empty)
                {
                    tempvalue = Convert.ToDateTime(txt_Date.Text);
                }
                return tempvalue;
            }
            set
            {
                try
                {
                    // The time of day is dropped: a value of 14:30 on some day shows only that
                    // day's short date. DBNull.Value makes Convert.ToDateTime throw, so the catch
                    // clears the box; this means an empty value read from Date round-trips back to
                    // an empty box.
                    txt_Date.Text = Convert.ToDateTime(value).ToShortDateString();
                }
                catch
                {
                    txt_Date.Text = string.Empty;
                }
            }
        }

        public string ResourceText
        {
            set
            {
                try
                {
                    pl_Date.Text = value;
                    // A colon is added only when the text has none, so "Start" becomes "Start:".
                    if (pl_Date.Text.IndexOf(":") == -1)
                    {
                        pl_Date.Text += ":";
                    }
                }
                catch
                {
                    // If the assignment throws, the label is left blank.
                    pl_Date.Text = string.Empty;
                }
            }
        }
        public string ResourceHelp
        {
            set
            {
                try
                {
                    // If setting the help text throws, the help is cleared.
                    pl_Date.HelpText = value;
                }
                catch
                {
                    pl_Date.HelpText = string.Empty;
                }
            }
        }
        /// <summary>
        /// Stored only for the host; this control never reads it.
        /// </summary>
        public string Name
        {
            get
            {
                return mName;
            }
            set
            {
                mName = value;
            }
        }
        /// <summary>
        /// BindDropDownListData also uses this value to pick which list to load.
        /// </summary>
        public string ColumnName
        {
            get
            {
                return mColumnName;
            }
            set
            {
                mColumnName = value;
            }
        }
        #endregion Public Properties
    }
    #endregion CB_ArticleDateEdit Class
}
