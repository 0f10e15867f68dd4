/*
 * Draws a checkout progress bar of six step labels, each styled ActiveStep or InactiveStep
 * according to a matching boolean flag. The flags are plain properties and are not kept in
 * ViewState. A host page must therefore set them on each request before this control's Load runs,
 * or call ReLoad afterward to restyle the labels.
 */
using System;
using System.Web.UI.WebControls;
using DotNetNuke;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Services.Search;
using DotNetNuke.Entities.Modules;

namespace ZalneLix.CB.Store.UI.UserControls
{
	public class OrderProgressControl : PortalModuleBase
	{
		#region Controls
		protected Label _lblCart;
		protected Label _lblAddress;
		protected Label _lblShipping;
		protected Label _lblPayment;
		protected Label _lblConfirm;
		protected Label _lblComplete;
		#endregion
		
		private void page_Load(object sender, System.EventArgs e)
		{
			try
			{
				bool isPostBack = Page.IsPostBack;

				setActiveInactive();
			}
			catch (Exception exc)
			{
				// Errors while styling are passed to the DotNetNuke module-load exception handler
				// instead of propagating to the page.
				DotNetNuke.Services.Exceptions.Exceptions.ProcessModuleLoadException(this, exc);
			}
		}

		#region Properties
		public bool ActiveCart { get; set; }

		public bool ActiveAddress { get; set; }

		public bool ActiveShipping { get; set; }

		public bool ActivePayment { get; set; }

		public bool ActiveConfirm { get; set; }

		public bool ActiveComplete { get; set; }
		#endregion

		#region Private Methods

		/// <summary>
		/// Each flag is read on its own, so several steps, or none, may be highlighted at once.
		/// </summary>
		private void setActiveInactive()
		{
			_lblCart.CssClass = ActiveCart == true ? "ActiveStep" : "InactiveStep";
			_lblAddress.CssClass = ActiveAddress == true ? "ActiveStep" : "InactiveStep";
			_lblShipping.CssClass = ActiveShipping == true ? "ActiveStep" : "InactiveStep";
			_lblPayment.CssClass = ActivePayment == true ? "ActiveStep" : "InactiveStep";
			_lblConfirm.CssClass = ActiveConfirm == true ? "ActiveStep" : "InactiveStep";
			_lblComplete.CssClass = ActiveComplete == true ? "ActiveStep" : "InactiveStep";
		}

		public void ReLoad()
		{
			// Re-runs the Load handler directly so flags changed after Load still reach the
			// labels.
			this.page_Load(this, new System.EventArgs());
		}
		#endregion

		#region Module Members

		public string ExportModule(int moduleID)
		{
			return null;
		}

		public void ImportModule(int moduleID, string content, string version, int userId)
		{
		}

		public SearchItemInfoCollection GetSearchItems(ModuleInfo modInfo)
		{
			return null;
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
