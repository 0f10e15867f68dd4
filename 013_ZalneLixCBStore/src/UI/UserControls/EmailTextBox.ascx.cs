/*
 * Wraps a text box for email entry together with a required-field validator and a
 * regular-expression validator. It exposes the text, width, enabled state and validation group as
 * its own properties.
 */
using System;
using DotNetNuke.Services.Localization;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Services.Exceptions;
using ZalneLix.CB.Store.Utilities;
using System.Web.UI.WebControls;

namespace ZalneLix.CB.Store.UI.UserControls
{
	public class EmailTextBox : PortalModuleBase
	{
		#region Controls
		protected TextBox _txtValue;
		protected RequiredFieldValidator _rfvValue;
		protected RegularExpressionValidator _revValue;
		#endregion

		#region Properties
		public string Text
		{
			get { return this._txtValue.Text; }
			set { this._txtValue.Text = value; }
		}

		public Unit Width
		{
			get { return this._txtValue.Width; }
			set { this._txtValue.Width = value; }
		}

		/// <summary>
		/// Setting the group applies it to the box and both validators so they fire together; the
		/// getter reads it back from the required validator only.
		/// </summary>
		public string ValidationGroup
		{
			get { return _rfvValue.ValidationGroup; }
			set 
			{ 
				_txtValue.ValidationGroup = value; 
				_rfvValue.ValidationGroup = value; 
				_revValue.ValidationGroup = value; 
			}
		}

		public bool Enabled
		{
			get { return _txtValue.Enabled; }
			set { _txtValue.Enabled = value; }
		}
		#endregion

		#region Private Methods
		private void ApplyLocalization()
		{
			// This is set on every Load as a fixed English message, not read from a resource file.
			this._revValue.Text = "Wrong Email Format";
		}

		#endregion

		#region Event Handlers

		protected void page_Load(System.Object sender, System.EventArgs e)
		{
			ApplyLocalization();
		}

		#endregion

		#region ASCX Control Methods
		private void initializeComponent()
		{
			this.Load += new EventHandler(this.page_Load);
		}

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			initializeComponent();
		}
		#endregion
	}
}
