/*
 * Runs the shipping address step of checkout. It lists the saved addresses of the session customer
 * unless that customer is anonymous, and otherwise asks for a new address. Once an address is
 * chosen, a visitor who is not logged in is registered with the address's email as username and a
 * random numeric password, then logged in. A new customer id is created for that user, the order
 * moves to it, and the session is updated. The address is then stored if new and not a duplicate,
 * set as the order's shipping address, and the user is redirected to the billing address step.
 * Session keys carry the customer, order and user ids between steps.
 */
using System;
using System.Collections;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security;

using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Entities.Users;
using DotNetNuke.Security;

using DotNetNuke.Services.Localization;
using DotNetNuke.Services.Search;
using DotNetNuke.Services.Exceptions;
using System.Xml.Serialization;
using DotNetNuke.UI.Skins.Controls;
using DotNetNuke.Entities.Modules.Actions;
using System.Linq;
using System.Web.UI.WebControls.WebParts;
using DotNetNuke.UI.Skins;
using DotNetNuke.Services.Personalization;
using DotNetNuke.Security.Membership;


using ZalneLix.ContentBuilder;
using ZalneLix.ContentBuilder.LINQ;
using ZalneLix.ContentBuilder.Utilities;
using ZalneLix.CB.ComponentArt;
using ZalneLix.CB.ComponentArt.Web.UI;
using ZalneLix.CB.Store.Utilities;
using ZalneLix.CB.Store.UI.UserControls;

using DotNetNuke.Entities.Portals;
using DotNetNuke.Common;
using System.Collections.Generic;
using DotNetNuke.Services.Mail;


namespace ZalneLix.CB.Store.UI {
    public class OrderAddress : PortalModuleBase {

        #region Controls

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
        /// For an existing address, replaces CustomerID with the owner stored in the database, so
        /// the ownership check in SelectAddress is made against stored data. A nonzero id must
        /// exist, since d is dereferenced directly.
        /// </summary>
        private StoreAddress ShippingAddress {

            get {
                StoreAddress shippingAddress = AddressDisplayCtrl.Address;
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
        /// Returns without feedback on a null or foreign address and after a failed registration.
        /// On success it ends in a redirect. Registration comes before saving the address, so a new
        /// address is filed under the new customer id.
        /// </summary>
        private void SelectAddress(StoreAddress shippingAddress) {

            if (shippingAddress == null)
                return;

            // A saved address is accepted only when its owner equals the session customer. The
            // check uses the customer id from before any registration below.
            if (shippingAddress.AddressID != 0 &&
                shippingAddress.CustomerID != Convert.ToInt32(Session[StoreConsts._c_StoreCustomerId]))
                return;

            // check to see if user is logged in: if not, create a user
            if (!Request.IsAuthenticated)
            {
                #region Register a new user
                // On failure the message describes the failed user creation status; it is shown as
                // a warning and the step stops before any session or order change.
                string messageRegister = "";
                if (!(registerUser(shippingAddress, out messageRegister)))
                {
                    Skin.AddModuleMessage(this, messageRegister, ModuleMessage.ModuleMessageType.YellowWarning);
                    return;
                }
                #endregion

                #region Login new user
                // Logs in with the password that registerUser kept in Session; loginUser returns
                // -1 if the login fails, and that value is then stored.
                int userid = loginUser(shippingAddress);
                Session[StoreConsts._c_StoreUserId] = userid;
                #endregion

                #region Add the new user as customer
                // Creates a new customer id tied to the user and moves the order from the old
                // session customer to it. Session customer id then points to the new id, which the
                // address code below reads.
                int customerId = Convert.ToInt32(Session[StoreConsts._c_StoreCustomerId]);
                int newCustomerId = StoreUtils.ReturnNextCustomerId();
                StoreUtils.AddCustomerUserReference(newCustomerId, userid);
                StoreUtils.SetNewCustomerOrder(customerId, newCustomerId, Convert.ToInt32(Session[StoreConsts._c_StoreOrderId]));
                Session[StoreConsts._c_StoreCustomerId] = newCustomerId;
                #endregion

            }


            // Runs after any registration, so the address is assigned to the current session
            // customer. A matching existing address is reused instead of inserting a duplicate
            // row.
            if (shippingAddress.AddressID == 0) {
                shippingAddress.CustomerID = Convert.ToInt32(Session[StoreConsts._c_StoreCustomerId]);
                StoreAddress ad = StoreUtils.FindAddress(shippingAddress);
                if(ad != null) //check if already present - don't insert multiple times the same address
                    shippingAddress = ad;
                else
                    shippingAddress.AddressID = StoreUtils.AddNewAddress(shippingAddress);
            }



            // A missing session value converts to 0, so the order id is 0 without a session.
            int orderId = Convert.ToInt32(Session[StoreConsts._c_StoreOrderId]);



            //after setting shipping address, we jump directly to billing address selection

            StoreUtils.SetOrderShippingAddres(orderId, shippingAddress.AddressID);


            // Builds the billing address step URL with this module's id, either as a separate
            // "mid" parameter or as "mid=412" depending on friendly URLs. The redirect ends the
            // response.
            string urlAS = (DotNetNuke.Entities.Host.Host.UseFriendlyUrls
                            ? DotNetNuke.Common.Globals.NavigateURL(StoreConsts._c_StoreBillingAddress, "mid", ModuleId.ToString())
                            : DotNetNuke.Common.Globals.NavigateURL(StoreConsts._c_StoreBillingAddress,  "mid=" + ModuleId));
            Response.Redirect(urlAS, true);

        }
        #endregion

        #region Register and login

        /// <summary>
        /// Creates an approved portal user from the address: names, email as both email and
        /// username, and profile city, country, postal code, phone and street. Returns true on
        /// Success, or false with the creation status message otherwise, for example when the
        /// username already exists.
        /// </summary>
        private bool registerUser(StoreAddress shippingAddress, out string messageRegister)
        {
            UserInfo newUser = new UserInfo();
            newUser.Profile.InitialiseProfile(this.PortalId);
            newUser.PortalID = this.PortalId;
            newUser.FirstName = shippingAddress.FirstName;
            newUser.LastName = shippingAddress.LastName;
            newUser.Email = shippingAddress.Email;
            newUser.Username = shippingAddress.Email;



            // Four bytes from the cryptographic generator become the password digits.
            byte[] randomBytes = new byte[4];
            using (System.Security.Cryptography.RNGCryptoServiceProvider rng = new System.Security.Cryptography.RNGCryptoServiceProvider())
            {
                rng.GetBytes(randomBytes);
            }

            // The mask clears the sign bit, so the text is a non-negative number up to 2147483647.
            // For example, the int 0x80000001 masks to 1, giving "1". It is kept in Session so
            // loginUser can use it.
            Session["UserPassord"] = Convert.ToString(BitConverter.ToInt32(randomBytes, 0) & int.MaxValue);

            newUser.Membership.Password = Session["UserPassord"].ToString();
            newUser.Membership.Approved = true;

            newUser.DisplayName = shippingAddress.FirstName + " " + shippingAddress.LastName;

            newUser.Profile.City = shippingAddress.City;
            newUser.Profile.Country = shippingAddress.Country;
            newUser.Profile.PostalCode = shippingAddress.ZipPostalCode;
            newUser.Profile.Telephone = shippingAddress.PhoneNumber;
            newUser.Profile.Street = shippingAddress.Address1;


            // CreateUser takes the user by reference; only the returned status decides success
            // here.
            DotNetNuke.Security.Membership.UserCreateStatus userCreateStatus = UserController.CreateUser(ref newUser);

            if (userCreateStatus == DotNetNuke.Security.Membership.UserCreateStatus.Success)
            {
                // User Created Successfully
                messageRegister = "";
                return true;
            }

            // User Could Not be Created - Check the Status enumeration list
            messageRegister = DotNetNuke.Entities.Users.UserController.GetUserCreateStatus(userCreateStatus);
            // Turns the failed status into readable text for the warning shown by SelectAddress.
            return false;

        }
        #endregion

        /// <summary>
        /// Logs in with the address email and the session password. Returns the user id on success,
        /// including superuser logins, or -1 when the membership provider reports any other status.
        /// </summary>
        private int loginUser(StoreAddress shippingAddress)
        {
            int _userid = -1;

            UserLoginStatus loginStatus = UserLoginStatus.LOGIN_FAILURE; 

            // The login status is passed by reference and starts as failure, so it stays a failure
            // unless the provider sets it otherwise.
            DotNetNuke.Security.Membership.MembershipProvider.Instance().UserLogin(PortalSettings.PortalId, shippingAddress.Email, Session["UserPassord"].ToString(), "", ref loginStatus);


            if (loginStatus == UserLoginStatus.LOGIN_SUCCESS || loginStatus == UserLoginStatus.LOGIN_SUPERUSER)
            {
                DateTime dt = System.DateTime.Now;
                UserInfo userInfo = UserController.GetUserByName(PortalSettings.PortalId, shippingAddress.Email);
                // A one-hour, non-persistent ticket whose user data is the portal alias id; the
                // encrypted result is not stored or sent.
                FormsAuthenticationTicket ticket = new FormsAuthenticationTicket(1, shippingAddress.Email, dt, dt.AddHours(1), false, PortalSettings.PortalAlias.PortalAliasID.ToString());
                // encrypt ticket
                FormsAuthentication.Encrypt(ticket);


                // Replaces any UserInfo already cached for the request, so later code in the same
                // request sees the new user.
                Context.Items.Remove("UserInfo");
                Context.Items.Add("UserInfo", userInfo);
                // Signs the user in for the portal alias of the current request.
                UserController.UserLogin(PortalSettings.PortalId, userInfo, PortalSettings.PortalName, PortalSettings.PortalAlias.HTTPAlias, true);

                // Loads the user's personalization profile into the current context.
                PersonalizationController personalizationCtrl = new PersonalizationController();
                personalizationCtrl.LoadProfile(Context, userInfo.UserID, userInfo.PortalID);

                _userid = userInfo.UserID;
            }

            // -1 marks a failed login.
            return _userid;
        }

        #region Other

        /// <summary>
        /// Returns the saved addresses of the session customer, or an empty list when the customer
        /// is linked to user id -1. That hides the address list and shows only the entry form.
        /// </summary>
        protected ArrayList getAllowedShippingAddresses() {

            ArrayList addresses = new ArrayList();
            int customerId = Convert.ToInt32(Session[StoreConsts._c_StoreCustomerId]);
            using (CBClassesDataContext db = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString())) {
                
                // SingleOrDefault returns null when no link row matches and throws when more than
                // one matches.
                var selCustomer = (from c in db.ZalneLix_CB_CustomersUsers
                                   where c.UserId == (-1) && c.CustomerId == customerId
                                   select c).SingleOrDefault();

                // Addresses are read only when the customer has no -1 user link; the deferred
                // query is enumerated before the context is disposed.
                if (selCustomer == null)
                {
                    var selAddr = from c in db.ZalneLix_CB_StoreAddresses
                                  where c.CustomerId == customerId
                                  select c;
                    foreach (ZalneLix_CB_StoreAddress addr in selAddr)
                    {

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
            }
            return addresses;
        }

        #endregion
        #endregion

        #region UI Handlers

        #region btnNextStep_Command
        /// <summary>
        /// The clicked entry's CommandArgument is parsed as the address id; an unknown id yields
        /// null, which SelectAddress ignores.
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
        /// Uses the edit control's address, with its stored owner filled in by ShippingAddress,
        /// through the same path as a list selection.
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
        /// Localizes the button on each request but binds the address list only on first load. With
        /// no addresses, the list panel is hidden and the entry prompt changes.
        /// </summary>
        protected void page_Load(object sender, EventArgs e) {

            ApplyLocalization();

            if (!Page.IsPostBack) {
                ArrayList prevCustomerAddresses = getAllowedShippingAddresses();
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
        /// progress control then gets the module configuration and is set to the address stage.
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
