/*
 * Provides a labelled text box for money amounts on an article edit form. The host page sets the
 * caption through ResourceText and ResourceHelp, and reads or writes the value through Text. It
 * checks IsMoneyValid before trusting Text, and that check also shows or hides the warning label.
 * Name and ColumnName are plain strings that the page stores here and reads back.
 */
using System;

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace ZalneLix.ContentBuilder.UserControls
{
    using global::System.Diagnostics;
    using global::System.Diagnostics.CodeAnalysis;
    using global::System.Globalization;

    using global::DotNetNuke.Entities.Modules;

    public class CB_ArticleMoneyBoxEdit : PortalModuleBase
    {
        protected DotNetNuke.UI.UserControls.LabelControl pl_Tbx;
        protected System.Web.UI.WebControls.TextBox txt_Tbx;
        protected System.Web.UI.WebControls.Label _lblWarning;
        private string mName;
        private string mColumnName;
        private void Page_Load(object sender, EventArgs e)
        {
            if (Page.IsPostBack) { }
        }
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }

        /// <summary>
        /// Each read resets the warning and then runs double.TryParse with the current culture. In
        /// a culture with '.' as the decimal sign, "12.50" is valid, while "abc" or an empty box
        /// fails and shows the warning. Reading this property therefore changes the label.
        /// </summary>
        public bool IsMoneyValid
        {
            get
            {
                _lblWarning.Text = "";
                _lblWarning.Visible = false;
                double value;
                if (!double.TryParse(txt_Tbx.Text, out value))
                {
                    _lblWarning.Text = "Entered value is not valid";
                    _lblWarning.Visible = true;

                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Passes the raw text straight through, with no parsing or trimming. Callers should check
        /// IsMoneyValid before converting it.
        /// </summary>
        public string Text
        {
            get
            {
                return txt_Tbx.Text;
            }
            set
            {
                txt_Tbx.Text = value;
            }
        }
        public System.Web.UI.WebControls.Unit Width
        {
            get
            {
                return txt_Tbx.Width;
            }
            set
            {
                txt_Tbx.Width = value;
            }
        }
        public System.Web.UI.WebControls.Unit Height
        {
            get
            {
                return txt_Tbx.Height;
            }
            set
            {
                txt_Tbx.Height = value;
            }
        }
        /// <summary>
        /// Reads as true only for MultiLine. Any other mode, such as Password, reads as false, and
        /// assigning false always switches the box to SingleLine.
        /// </summary>
        public bool IsMultilineMode
        {
            get
            {
                return txt_Tbx.TextMode == TextBoxMode.MultiLine;
            }
            set
            {
                if (value)
                    txt_Tbx.TextMode = TextBoxMode.MultiLine;
                else
                    txt_Tbx.TextMode = TextBoxMode.SingleLine;
            }
        }
        /// <summary>
        /// Sets the caption and adds a colon when none is present, so "Price" becomes "Price:". An
        /// exception clears the caption instead.
        /// </summary>
        public string ResourceText
        {
            set
            {
                try
                {
                    pl_Tbx.Text = value;
                    if (pl_Tbx.Text.IndexOf(":") == -1)
                        pl_Tbx.Text = pl_Tbx.Text + ":";
                }
                catch (Exception ex)
                {
                    pl_Tbx.Text = string.Empty;
                }
            }
        }
        /// <summary>
        /// If setting the help text throws, the help text is cleared.
        /// </summary>
        public string ResourceHelp
        {
            set
            {
                try
                {
                    pl_Tbx.HelpText = value;

                }
                catch (Exception ex)
                {
                    pl_Tbx.HelpText = string.Empty;

                }
            }
        }
        /// <summary>
        /// Name and ColumnName live in plain fields, not view state, so the page must set them
        /// again on each request.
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
    }
}
