/*
 * Wraps a labelled rich text editor for one article field. Text reads and writes the editor's
 * HTML, ResourceText and ResourceHelp set the caption, and Width and Height pass through to the
 * editor. Name, ColumnName and TextToCopy are plain strings stored for the host page.
 */
using System;

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZalneLix.ContentBuilder.BAL;
using DotNetNuke.Security;
namespace ZalneLix.ContentBuilder.UserControls
{
    using global::System.Data.SqlClient;

    using DotNetNuke.Entities.Modules;
    using System.Diagnostics.CodeAnalysis;

    public class CB_ArticleRichTextEditorEdit : PortalModuleBase
    {
        protected DotNetNuke.UI.UserControls.LabelControl _pl_Ted;
        protected DotNetNuke.UI.UserControls.TextEditor _rd_Ted;
        private string _mTextToCopy;
        private string _mName;
        private string _mColumnName;
        private void page_Load(object sender, EventArgs e)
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
            this.Load += new System.EventHandler(this.page_Load);
        }
        /// <summary>
        /// Whitespace-only content reads as an empty string. Any other content is returned
        /// untrimmed, so " &lt;p&gt;a&lt;/p&gt; " comes back with its spaces.
        /// </summary>
        public string Text
        {
            get
            {
                if (!string.IsNullOrEmpty(_rd_Ted.Text.Trim())) return _rd_Ted.Text;
                else return string.Empty;
            }
            set
            {
                // The incoming value is HTML-decoded before display, so encoded markup such as
                // &lt;p&gt; shows in the editor as real tags.
                _rd_Ted.Text = Server.HtmlDecode(value);
            }
        }
        /// <summary>
        /// Only stored here; nothing in this control reads it.
        /// </summary>
        public string TextToCopy
        {
            get
            {
                return _mTextToCopy;
            }
            set
            {
                _mTextToCopy = value;
            }
        }
        public System.Web.UI.WebControls.Unit Width
        {
            get
            {
                return _rd_Ted.Width;
            }
            set
            {
                _rd_Ted.Width = value;
            }
        }
        public System.Web.UI.WebControls.Unit Height
        {
            get
            {
                return _rd_Ted.Height;
            }
            set
            {
                _rd_Ted.Height = value;
            }
        }
        /// <summary>
        /// Sets the caption and adds a colon when none is present, so "Body" becomes "Body:". An
        /// exception leaves an empty caption.
        /// </summary>
        public string ResourceText
        {
            set
            {
                try
                {
                    _pl_Ted.Text = value;
                    if (_pl_Ted.Text.IndexOf(":") == -1)
                        _pl_Ted.Text = _pl_Ted.Text + ":";
                }
                catch (Exception ex)
                {
                    _pl_Ted.Text = string.Empty;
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
                    _pl_Ted.HelpText = value;

                }
                catch (Exception ex)
                {
                    _pl_Ted.HelpText = string.Empty;

                }
            }
        }
        /// <summary>
        /// Name and ColumnName are kept in plain fields, so they last only for the current request.
        /// </summary>
        public string Name
        {
            get
            {
                return _mName;
            }
            set
            {
                _mName = value;
            }
        }
        public string ColumnName
        {
            get
            {
                return _mColumnName;
            }
            set
            {
                _mColumnName = value;
            }
        }
    }
}
