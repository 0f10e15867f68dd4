/*
 * A labelled checkbox editor that a host form sets up through its properties. IsChecked reads and
 * writes the checkbox directly, and ResourceText and ResourceHelp fill the label. Name and
 * ColumnName are only stored here, for the host to read back.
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

namespace ZalneLix.ContentBuilder.UserControls
{
    /// <summary>
    /// CB_ArticleCheckboxEdit Class
    /// </summary>
    public class CB_ArticleCheckboxEdit : DotNetNuke.Entities.Modules.PortalModuleBase
    {
        
        #region Controls
        /// <summary>
        /// Labels
        /// </summary>
        protected DotNetNuke.UI.UserControls.LabelControl pl_Chbx;

        /// <summary>
        /// The checkbox whose Checked state IsChecked exposes. After a postback it holds the posted
        /// value.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox ch_Chbx;
        #endregion

        /// <summary>
        /// Stored for the host and never read inside this control; the same holds for mColumnName.
        /// </summary>
        private string mName;
        private string mColumnName;
        
        #region Event Handlers

        /// <summary>
        /// Page_Load runs when the control is loaded
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Nothing happens on first load, because all values arrive from the host through the
            // properties.
            if (!(Page.IsPostBack))
            {
            }
        }

        #endregion

        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
        {
            //
            //CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            // Load is wired up before the base OnInit runs, so Page_Load takes part in the same
            // request.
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
        #endregion

        #region Public Properties
        /// <summary>
        /// There is no field behind this property; it reads the checkbox every time, so its value
        /// is whatever the checkbox holds at that point in the page cycle.
        /// </summary>
        public bool IsChecked
        {
            get { return ch_Chbx.Checked; }
            set { ch_Chbx.Checked = value; }
        }
        public string ResourceText
        {
            set
            {
                try
                {
                    // A colon is added only when the text has none anywhere, so "Active" becomes
                    // "Active:" and "Time: now" stays as it is.
                    pl_Chbx.Text = value;
                    if (pl_Chbx.Text.IndexOf(":") == -1)
                    {
                        pl_Chbx.Text += ":";
                    }
                }
                catch
                {
                    // If the assignment throws, the label is left blank instead of the error
                    // reaching the host.
                    pl_Chbx.Text = string.Empty;
                }
            }
        }
        public string ResourceHelp
        {
            set
            {
                try
                {
                    // The help text goes straight to the label; if setting it throws, the help is
                    // cleared.
                    pl_Chbx.HelpText = value;
                }
                catch
                {
                    pl_Chbx.HelpText = string.Empty;
                }
            }
        }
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
        #endregion
    }
}
