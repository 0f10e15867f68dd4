/*
 * Runs the billing address step of checkout for the customer held in the session. On first load it
 * lists the addresses already stored for that customer, or hides the list and asks for a new
 * address if there are none. A click on a list entry or on the next button sends the chosen
 * address into SelectAddress. SelectAddress checks who owns the address, stores a new address only
 * if an identical one is not already there, and records it as the order's billing address. It then
 * redirects to the shipping methods step. The customer and order ids are shared through Session
 * keys that earlier steps must have set.
 */
using System;
using System.Collections;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Linq;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Security;
using DotNetNuke.Services.Localization;
using DotNetNuke.Services.Search;
using DotNetNuke.Services.Exceptions;
using System.Xml.Serialization;
using DotNetNuke.Entities.Modules.Actions;
using DotNetNuke.UI.Skins.Controls;

using ZalneLix.ContentBuilder;
using ZalneLix.ContentBuilder.LINQ;
using ZalneLix.ContentBuilder.Utilities;
using ZalneLix.CB.ComponentArt;
using ZalneLix.CB.ComponentArt.Web.UI;
using DotNetNuke.Common;
using DotNetNuke.Services.Mail;
using DotNetNuke.UI.Skins;
using ZalneLix.CB.Store.Utilities;
using ZalneLix.CB.Store.UI.UserControls;


namespace ZalneLix.CB.Store.UI {
    public class BillingAddress : PortalModuleBase {

        #region Controls

        /// <summary>
        /// Receives the module configuration in OnInit and is marked with ActiveAddress, so it
        /// renders the address stage of the checkout progress.
        /// </summary>
        protected OrderProgressControl _ctlOrderProgressControl;
        protected System.Web.UI.WebControls.Panel pnlSelectShippingAddress;
        protected System.Web.UI.WebControls.DataList dlAddress;
        protected System.Web.UI.WebControls.Label lEnterShippingAddress;
        protected AddressEdit AddressDisplayCtrl;
        protected System.Web.UI.WebControls.Button btnNextStep;

        #endregion

        #region Event Handlers
        #region ApplyLocalization

        private void ApplyLocalization() {

            btnNextStep.Text = Localization.GetString("Checkout.NextButton", this.LocalResourceFile);

        }
        #endregion


        #region ShippingAddress
        /// <summary>
        /// Reads the address typed into or loaded in the edit control. For an existing address it
        /// overwrites CustomerID with the owner stored in the database, so the ownership check in
        /// SelectAddress compares against stored data rather than posted data.
        /// </summary>
        private StoreAddress ShippingAddress {

            get {
                StoreAddress shippingAddress = AddressDisplayCtrl.Address;
                // An AddressID of 0 marks an address not yet saved, which has no stored owner to
                // look up. A nonzero id is assumed to exist, because d is dereferenced without a
                // null check.
                if (shippingAddress.AddressID != 0) {
                    StoreAddress d = StoreUtils.GetAddressByID(shippingAddress.AddressID);
                    shippingAddress.CustomerID = d.CustomerID;
                }
                return shippingAddress;
            }
        }
        #endregion

        #region SelectAddress (from list or from edit control

        /// <summary>
        /// Returns without any feedback on a null address or a foreign address. Otherwise it ends
        /// in a redirect, so callers never continue past this call on success.
        /// </summary>
        private void SelectAddress(StoreAddress shippingAddress) {

            if (shippingAddress == null)
                return;
            // A stored address is accepted only when it belongs to the session customer. For
            // example, address 12 owned by customer 5 is ignored when the session holds customer
            // 7.
            if (shippingAddress.AddressID != 0 &&
                shippingAddress.CustomerID != Convert.ToInt32(Session[StoreConsts._c_StoreCustomerId]))
                return;
            // A new address is given to the session customer. If FindAddress matches an existing
            // record, that record's id is reused; otherwise the inserted row's id is assigned, so
            // AddressID is nonzero from here on.
            if (shippingAddress.AddressID == 0) {
                shippingAddress.CustomerID = Convert.ToInt32(Session[StoreConsts._c_StoreCustomerId]);
                StoreAddress ad = StoreUtils.FindAddress(shippingAddress);
                if(ad != null) //check if already present - don't insert multiple times the same address
                    shippingAddress = ad;
                else
                    shippingAddress.AddressID = StoreUtils.AddNewAddress(shippingAddress);
            }



            // Convert.ToInt32 turns a missing session value into 0 instead of throwing, so a lost
            // session yields order id 0.
            int orderId = Convert.ToInt32(Session[StoreConsts._c_StoreOrderId]);



            // Links the resolved AddressID to the order as its billing address.
            StoreUtils.SetOrderBillingAddres(orderId, shippingAddress.AddressID);


            // NavigateURL gets the module id either as a separate name and value pair or as one
            // "mid=412" string, depending on the host's friendly URL setting.
            string urlAS = (DotNetNuke.Entities.Host.Host.UseFriendlyUrls
                            ? DotNetNuke.Common.Globals.NavigateURL(StoreConsts._c_StoreShippingMethods, "mid", ModuleId.ToString())
                            : DotNetNuke.Common.Globals.NavigateURL(StoreConsts._c_StoreShippingMethods,  "mid=" + ModuleId));
            // Passing true ends the response, so no code after this line runs.
            Response.Redirect(urlAS, true);

        }
        #endregion

        #region Other

        /// <summary>
        /// Builds the data source for dlAddress: one StoreAddress per stored address row of the
        /// session customer, copying only the listed fields. An empty list means the customer has
        /// no saved addresses.
        /// </summary>
        protected ArrayList getAllowedShippingAddresses() {

            ArrayList addresses = new ArrayList();
            int customerId = Convert.ToInt32(Session[StoreConsts._c_StoreCustomerId]);
            // The LINQ query runs lazily, so it is enumerated inside the using block, before the
            // data context is disposed.
            using (CBClassesDataContext db = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString())) {
                
                var selAddr =   from c in db.ZalneLix_CB_StoreAddresses
                                    where c.CustomerId == customerId
                                    select c;
                foreach (ZalneLix_CB_StoreAddress addr in selAddr) {

                    StoreAddress shippingAddress = new StoreAddress();
                    shippingAddress.Address1 = addr.Address1;
                    shippingAddress.Address2 = addr.Address2;
                    shippingAddress.AddressID = addr.AddressId;
                    shippingAddress.City = addr.City;
                    shippingAddress.Company = addr.Company;
                    shippingAddress.Country = addr.Country;
                    shippingAddress.Email = addr.Email;
                    shippingAddress.FaxNumber = addr.Fax;
                    shippingAddress.FirstName = addr.FirstName;
                    shippingAddress.LastName = addr.LastName;
                    shippingAddress.CustomerID = addr.CustomerId;
                    addresses.Add(shippingAddress);
                }
            }
            return addresses;
        }

        #endregion
        #endregion

        #region UI Handlers



        #region btnNextStep_Command
        /// <summary>
        /// CommandArgument carries the address id of the clicked list entry; int.Parse throws if it
        /// is not numeric. An unknown id yields null, which SelectAddress ignores.
        /// </summary>
        protected void btnSelect_Command(object sender, CommandEventArgs e) {

            if (Page.IsValid) {

                int addressId = int.Parse(e.CommandArgument.ToString());

                StoreAddress shippingAddress = StoreUtils.GetAddressByID(addressId);

                if (shippingAddress != null) {
                    StoreAddress d = StoreUtils.GetAddressByID(shippingAddress.AddressID);
                }

                SelectAddress(shippingAddress);

            }

        }
        #endregion

        #region btnNextStep_Click
        /// <summary>
        /// Takes the address from the edit control through the ShippingAddress property, which
        /// fills in the stored owner, and hands it to the same selection path as the list.
        /// </summary>
        protected void btnNextStep_Click(object sender, EventArgs e) {

            if (Page.IsValid) {

                StoreAddress shippingAddress = ShippingAddress;
                SelectAddress(shippingAddress);
            }
        }
        #endregion


        #region Page_Load

        /// <summary>
        /// Localizes the button on every request, but binds the address list only on the first
        /// load; on postbacks the list comes back from view state.
        /// </summary>
        protected void page_Load(object sender, EventArgs e) {

            ApplyLocalization();

            if (!Page.IsPostBack) {
                ArrayList prevCustomerAddresses = getAllowedShippingAddresses();
                // With saved addresses the list stays visible and the label offers entering a new
                // one instead; with none the list panel is hidden.
                if (prevCustomerAddresses.Count > 0) {
                    dlAddress.DataSource = prevCustomerAddresses;
                    dlAddress.DataBind();
                    lEnterShippingAddress.Text = Localization.GetString("Checkout.OrEnterNewAddress", this.LocalResourceFile);
                } else {
                    pnlSelectShippingAddress.Visible = false;
                    lEnterShippingAddress.Text = Localization.GetString("Checkout.EnterShippingAddress", this.LocalResourceFile);
                }
            }

        }
        #endregion

        #region Optional Interfaces

        /// <summary>
        /// ExportModule returns null, ImportModule does nothing, and GetSearchItems returns null.
        /// </summary>
        public string ExportModule(int moduleID) {
            return null;
        }

        public void ImportModule(int moduleID, string content, string version, int userId) {

        }

        public DotNetNuke.Services.Search.SearchItemInfoCollection GetSearchItems(DotNetNuke.Entities.Modules.ModuleInfo modInfo) {

            return null;

        }

        #endregion
        #endregion

        #region Web Form Designer generated code

        /// <summary>
        /// InitializeComponent runs before base.OnInit so the Load handler is attached in time. The
        /// progress control is configured after the base init.
        /// </summary>
        override protected void OnInit(EventArgs e) {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //


            InitializeComponent();
            base.OnInit(e);
            _ctlOrderProgressControl.ModuleConfiguration = ModuleConfiguration;
            _ctlOrderProgressControl.ActiveAddress = true;
            
        }

        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        private void InitializeComponent() {

            this.Load += new System.EventHandler(this.page_Load);

        }
        #endregion
    }
}
