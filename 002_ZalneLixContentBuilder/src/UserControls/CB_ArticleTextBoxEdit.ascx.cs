/*
 * A labelled text field editor whose text, size and single- or multi-line mode pass straight
 * through to the textbox. The label is filled through ResourceText and ResourceHelp, and Name and
 * ColumnName are stored for the host to read back.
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
    /// CB_ArticleTextBoxEdit Class
    /// </summary>
    public class CB_ArticleTextBoxEdit : DotNetNuke.Entities.Modules.PortalModuleBase
    {
        
        #region Controls
        /// <summary>
        /// Labels
        /// </summary>
        protected DotNetNuke.UI.UserControls.LabelControl pl_Tbx;

        /// <summary>
        /// The textbox behind Text, Width, Height and IsMultilineMode; none of them keeps its own
        /// copy.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txt_Tbx;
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
            // Nothing happens on first load, because the host supplies every value through the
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
            // Load is wired up before the base OnInit runs.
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
        /// Reads the textbox directly, so after a postback it returns the posted text.
        /// </summary>
        public string Text
        {
            get { return txt_Tbx.Text; }
            set { txt_Tbx.Text = value; }

        }

        /// <summary>
        /// Width and Height go straight to the textbox, and a Unit value such as 300px is applied
        /// as it is.
        /// </summary>
        public Unit Width
        {
            get { return txt_Tbx.Width; }
            set { txt_Tbx.Width = value; }
        }

        public Unit Height
        {
            get { return txt_Tbx.Height; }
            set { txt_Tbx.Height = value; }
        }

        /// <summary>
        /// True only for MultiLine. A textbox in Password mode reads as false, and setting false
        /// switches it to SingleLine.
        /// </summary>
        public bool IsMultilineMode
        {
            get { return (txt_Tbx.TextMode == TextBoxMode.MultiLine); }
            set 
            {
                if (value)
                    txt_Tbx.TextMode = TextBoxMode.MultiLine;
                else
                    txt_Tbx.TextMode = TextBoxMode.SingleLine;
            }
        }
        public string ResourceText
        {
            set
            {
                try
                {
                    pl_Tbx.Text = value;
                    // A colon is added only when the text has none, so "Title" becomes "Title:".
                    if (pl_Tbx.Text.IndexOf(":") == -1)
                    {
                        pl_Tbx.Text += ":";
                    }
                }
                catch
                {
                    // If the assignment throws, the label is left blank.
                    pl_Tbx.Text = string.Empty;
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
                    pl_Tbx.HelpText = value;
                }
                catch
                {
                    pl_Tbx.HelpText = string.Empty;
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
