using System;
using System.Collections.Generic;
using DotNetNuke.Entities.Modules;
using ZalneLix.CB.Store.Utilities;
using ZalneLix.ContentBuilder.Utilities;

namespace ZalneLix.CB.Store.UI.UserControls
{
	/// <summary>
	/// Form for a new address in the shipping and billing address steps. Each field of the store's
	/// field list is a SimpleTextBox named "_txt" + field; the store setting for required address
	/// fields says which of them must be filled. The e-mail must always be filled.
	/// </summary>
	public class AddressEdit : PortalModuleBase
	{
		protected SimpleTextBox _txtFirstName;
		protected SimpleTextBox _txtLastName;
		protected EmailTextBox _txtEmail;
		protected SimpleTextBox _txtPhoneNumber;
		protected SimpleTextBox _txtFaxNumber;
		protected SimpleTextBox _txtCompany;
		protected SimpleTextBox _txtAddress1;
		protected SimpleTextBox _txtAddress2;
		protected SimpleTextBox _txtCity;
		protected SimpleTextBox _txtStateRegion;
		protected SimpleTextBox _txtZipCode;
		protected SimpleTextBox _txtCountry;

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			this.Load += new EventHandler(this.page_Load);
		}

		private void page_Load(object sender, EventArgs e)
		{
			List<string> required = StoreUtils.GetRequiredAddressFields(CBSettings.GetSettingValue(StoreConsts._c_StoreFieldsRequired));
			foreach (string field in StoreConsts._c_StoreRequiredFieldsList.Split('|'))
				if (field != "")
					((SimpleTextBox)FindControl("_txt" + field)).RFVEnabled = required.Contains(field);
		}

		/// <summary>The address as entered; a new address has AddressID 0.</summary>
		public StoreAddress Address
		{
			get
			{
				return new StoreAddress
				{
					FirstName = _txtFirstName.Text.Trim(),
					LastName = _txtLastName.Text.Trim(),
					Email = _txtEmail.Text.Trim(),
					PhoneNumber = _txtPhoneNumber.Text.Trim(),
					FaxNumber = _txtFaxNumber.Text.Trim(),
					Company = _txtCompany.Text.Trim(),
					Address1 = _txtAddress1.Text.Trim(),
					Address2 = _txtAddress2.Text.Trim(),
					City = _txtCity.Text.Trim(),
					StateProvince = _txtStateRegion.Text.Trim(),
					ZipPostalCode = _txtZipCode.Text.Trim(),
					Country = _txtCountry.Text.Trim()
				};
			}
		}
	}
}
