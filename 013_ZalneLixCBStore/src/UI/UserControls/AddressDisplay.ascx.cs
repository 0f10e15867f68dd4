/*
 * Renders one store address as read-only HTML. Assigning Address fills the literals, hides the
 * optional panels and turns country and region codes into display names through the DotNetNuke
 * list tables. The edit and delete buttons carry the address ID as their command argument, so a
 * containing page can tell which address a click refers to. Their captions are localized on each
 * Load. The two Show flags are kept in ViewState so they survive postbacks.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using DotNetNuke.Common.Lists;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Services.Localization;
using ZalneLix.CB.Store.Utilities;

namespace ZalneLix.CB.Store.UI.UserControls
{
	public class AddressDisplay : PortalModuleBase
	{
		#region controls
		protected Literal _lFullName;
		protected Button _btnEditAddress;
		protected Button _btnDeleteAddress;
		protected Literal _lFirstName;
		protected Literal _lLastName;
		protected Literal _lEmail;
		protected Literal _lPhoneNumber;
		protected Literal _lFaxNumber;
		protected Panel _pnlCompany;
		protected Literal _lCompany;
		protected Literal _lAddress1;
		protected Panel _pnlAddress2;
		protected Literal _lAddress2;
		protected Literal _lCity;
		protected Literal _lStateProvince;
		protected Literal _lZipPostalCode;
		protected Panel _pnlCountry;
		protected Literal _lCountry;
		#endregion

		#region properties
		[System.ComponentModel.DefaultValue(false)]
		public bool ShowDeleteButton
		{
			get 
			{ 
				// A ViewState slot that was never written reads as null, so the flag falls back to
				// false, matching the declared default.
				object o = ViewState["ShowDeleteButton"];
				return (o != null && (bool)o); 
			}
			set { this.ViewState["ShowDeleteButton"] = value; }
		}

		[System.ComponentModel.DefaultValue(false)]
		public bool ShowEditButton
		{
			get 
			{ 
				object o = ViewState["ShowEditButton"];
				return (o != null && (bool)o); 
			}
			set { this.ViewState["ShowEditButton"] = value; }
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Button captions come from the control's local resource file and are reapplied on every
		/// Load.
		/// </summary>
		private void applyLocalization()
		{
			_btnEditAddress.Text = Localization.GetString("Address.Edit", LocalResourceFile);
			_btnDeleteAddress.Text = Localization.GetString("Address.Delete", LocalResourceFile);
		}
		#endregion

		#region Event Handlers
		protected void page_Load(System.Object sender, System.EventArgs e)
		{
			applyLocalization();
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

		/// <summary>
		/// This property is write-only and does nothing for null, so fields filled by an earlier
		/// assignment stay as they were. Every free-text value passes through HtmlEncode before it
		/// reaches a Literal.
		/// </summary>
		public StoreAddress Address
		{
			set
			{
				StoreAddress a = value;
				if (a != null)
				{
					// The ID becomes the command argument, so a Command handler elsewhere knows
					// which address the button acts on.
					_btnEditAddress.CommandArgument = a.AddressID.ToString();
					_btnDeleteAddress.CommandArgument = a.AddressID.ToString();

					_lFullName.Text = this.Server.HtmlEncode(string.Format("{0} {1}",a.FirstName,a.LastName));
					_lFirstName.Text = this.Server.HtmlEncode(a.FirstName);
					_lLastName.Text = this.Server.HtmlEncode(a.LastName);
					_lPhoneNumber.Text = this.Server.HtmlEncode(a.PhoneNumber);
					_lEmail.Text = this.Server.HtmlEncode(a.Email);
					_lFaxNumber.Text = this.Server.HtmlEncode(a.FaxNumber);

					if (!string.IsNullOrEmpty(a.Company))
					{
						_lCompany.Text = this.Server.HtmlEncode(a.Company);
					}
					else
					{
						// The panel is hidden rather than left blank so no empty row appears;
						// nothing here makes it visible again.
						_pnlCompany.Visible = false;
					}

					_lAddress1.Text = this.Server.HtmlEncode(a.Address1);
					if (!string.IsNullOrEmpty(a.Address2))
					{
						_lAddress2.Text = this.Server.HtmlEncode(a.Address2);
					}
					else
					{
						_pnlAddress2.Visible = false;
					}

					_lCity.Text = this.Server.HtmlEncode(a.City);

					// most of the time the country and the stateprovince do not appear on the addressdisplay
					_pnlCountry.Visible = false;

					ListController listController = new ListController();
					IEnumerable<ListEntryInfo> listEntries;

					// attempt to find the country
					listEntries = listController.GetListEntryInfoItems("Country");
					// Matching is on the stored code (Value) and the list's display Text is shown.
					// If no entry matches, the literal keeps whatever text it already had.
					foreach (ListEntryInfo entry in listEntries)
					{
						if (entry.Value == a.Country)
						{
							_lCountry.Text = entry.Text;
							break;
						}
					}

					// Regions are stored as children of their country, so the parent key is built
					// from the country code; a country value of CA gives Country.CA.
					string parentKey = "Country." + a.Country;

					// attempt to find the state province
					listEntries = listController.GetListEntryInfoItems("Region", parentKey);
					foreach (ListEntryInfo entry in listEntries)
					{
						if (entry.Value == a.StateProvince)
						{
							// Like the country name, the region name is taken from the list entry
							// and is not passed through HtmlEncode.
							_lStateProvince.Text = entry.Text;
							break;
						}
					}

					_lZipPostalCode.Text = this.Server.HtmlEncode(a.ZipPostalCode);
				}
			}
		}
	}
}
