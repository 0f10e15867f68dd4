/*
 * Wraps one text box and a required-field validator in a reusable control. Its properties read and
 * write the two child controls directly and keep no state of their own. page_Load does nothing,
 * and OnInit only subscribes it to Load. The required check can be switched off through RFVEnabled
 * while the text box stays usable.
 */
using System;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Users;
using DotNetNuke.Common.Utilities;

using System.Web.UI;
using System.Web.UI.WebControls;

namespace ZalneLix.CB.Store.UI.UserControls
{
    /// <summary>
    /// Summary description for SimpleTextBox.
    /// </summary>
    public class SimpleTextBox : DotNetNuke.Entities.Modules.PortalModuleBase
    {
        protected TextBox _txtValue;
        protected RequiredFieldValidator _rfvValue;

        protected void page_Load(object sender, EventArgs e) { }

        #region Web Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void initializeComponent()
        {
            this.Load += new System.EventHandler(this.page_Load);
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            initializeComponent();
        }
        #endregion

        public string Text
        {
            get { return this._txtValue.Text; }
            set { this._txtValue.Text = value; }
        }

        public string ErrorMessage
        {
            get { return this._rfvValue.ErrorMessage; }
            set { this._rfvValue.ErrorMessage = value; }
        }

        public bool Enabled
        {
            get { return this._txtValue.Enabled; }
            set { _txtValue.Enabled = value; }
        }

        public Unit Width
        {
            get { return _txtValue.Width; }
            set { _txtValue.Width = value; }
        }

        public Unit Height
        {
            get { return _txtValue.Height; }
            set { _txtValue.Height = value; }
        }

        public TextBoxMode TextMode
        {
            get { return _txtValue.TextMode; }
            set { _txtValue.TextMode = value; }
        }

        /// <summary>
        /// Setting puts both controls in the same group, so the validator fires with whatever
        /// button validates that group; the getter reports only the validator's group.
        /// </summary>
        public string ValidationGroup
        {
            get { return this._rfvValue.ValidationGroup; }
            set 
            {
                this._txtValue.ValidationGroup = value;
                this._rfvValue.ValidationGroup = value; 
            }
        }

        /// <summary>
        /// Overridden so that a skin id set on this control styles the inner text box rather than
        /// the user control itself.
        /// </summary>
        public override string SkinID
        {
            get { return this._txtValue.SkinID; }
            set { this._txtValue.SkinID = value; }
        }

        public AutoCompleteType AutoCompleteType
        {
            get { return _txtValue.AutoCompleteType; }
            set { _txtValue.AutoCompleteType = value; }
        }

        /// <summary>
        /// Turns the required check on or off without touching the text box; ErrorMessage is the
        /// text the validator shows when the field is left empty.
        /// </summary>
        public bool RFVEnabled
        {
            get { return _rfvValue.Enabled; }
            set { _rfvValue.Enabled = value; }
        }
    }
}
