/*
 * A labelled drop-down editor whose items depend on ColumnName. The host sets ColumnName first and
 * then calls BindDropDownListData, which fills the list from Utils and preselects a default value.
 * SelectedValue reads the choice back. The label is set by resource key rather than by literal
 * text.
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
using ZalneLix.ContentBuilder.LINQ;

namespace ZalneLix.ContentBuilder.UserControls
{
    /// <summary>
    /// CB_ArticleDropDownEdit Class
    /// </summary>
    public class CB_ArticleDropDownEdit : DotNetNuke.Entities.Modules.PortalModuleBase
    {
        
        #region Controls
        /// <summary>
        /// Labels
        /// </summary>
        protected DotNetNuke.UI.UserControls.LabelControl pl_Chbx;

        /// <summary>
        /// Filled only by BindDropDownListData; until that call it holds whatever items the markup
        /// declares.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList dl_Ddl;
        
        #endregion

        private string _mName;
        private string _mColumnName;

        #region Event Handlers

        /// <summary>
        /// Page_Load runs when the control is loaded
        /// </summary>
        private void page_Load(object sender, System.EventArgs e)
        {
            if (!(Page.IsPostBack))
            {
            }
        }

        #endregion

        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.page_Load);
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Any exception while reading the selection gives "" instead.
        /// </summary>
        public string SelectedValue
        {
            get {
                    try
                    { return dl_Ddl.SelectedValue; }
                    catch
                    { return ""; }
            }
        }

        public string ResourceKey
        {
            set
            {
                try
                {
                    // The label looks up its own text from this key; if setting the key throws,
                    // its text is cleared.
                    pl_Chbx.ResourceKey = value;
                }
                catch
                {
                    pl_Chbx.Text = string.Empty;
                }
            }
        }
        public string ResourceText
        {
            set
            {
                try
                {
                    // Unlike the other editors, this setter treats its value as a resource key and
                    // does not add a colon.
                    pl_Chbx.ResourceKey = value;
                }
                catch
                {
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
                    // If setting the help text throws, the help is cleared.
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
            get { return _mName; }
            set { _mName = value; }
        }

        public string ColumnName
        {
            get { return _mColumnName; }
            set { _mColumnName = value; }
        }
        #endregion

        /// <summary>
        /// ColumnName has to be set before this call, because it chooses the source. "ContentType"
        /// and "LM_ApplicationGuid" each load a list through Utils, and any other name leaves the
        /// items untouched.
        /// </summary>
        public void BindDropDownListData(string defValue)
        {
            switch (_mColumnName)
            {
                case "ContentType":
                    Utils.BindContentTypes(dl_Ddl);
                    break;

                case "LM_ApplicationGuid":
                    Utils.BindLicenseMasterApplications(dl_Ddl);
                    break;

                default:
                    break;
            }


            // An empty default skips preselection, which leaves the list's own default selection
            // in place.
            if (defValue != "")
            {
                // FindByValue needs an exact value match; when nothing matches, the selection is
                // left as it is.
                ListItem itmDdl = dl_Ddl.Items.FindByValue(defValue);
                if (itmDdl != null) itmDdl.Selected = true;
            }
        }

    }
}
