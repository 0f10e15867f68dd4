/*
 * Drives the confirm step of checkout. On a first load it handles a return from PayPal, and on
 * submit it confirms the session's current order and branches by payment type. A PayPal order is
 * marked payment-pending and the browser goes to a PayPal URL whose success and cancel addresses
 * point back to this page with a PayPalExit value. On a return with PayPalExit=lreturn,
 * validatePayPal completes and accepts the order, grants roles, sends notifications and clears the
 * order from session. A cash-on-delivery order goes straight to the order-complete view.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;

using DotNetNuke;
using DotNetNuke.Common;
using DotNetNuke.Security;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Modules.Actions;
using DotNetNuke.Framework;
using DotNetNuke.Entities.Users;
using DotNetNuke.Services.Localization;

using ZalneLix.ContentBuilder;
using ZalneLix.ContentBuilder.LINQ;
using ZalneLix.ContentBuilder.Utilities;
using ZalneLix.ContentBuilder.SCSTools;

using ZalneLix.CB.Store.Utilities;
using ZalneLix.CB.Store.UI.UserControls;

namespace ZalneLix.CB.Store.UI
{
    /// <summary>
    /// State carried from the PayPal leg to the return lives in Session rather than in fields,
    /// because the return arrives as a separate request.
    /// </summary>
    public class OrderConfirm : PortalModuleBase
    {
        #region Controls

        /// <summary>
        /// OnInit gives this progress indicator the module configuration and flags the confirm step
        /// as the active one.
        /// </summary>
        protected OrderProgressControl _ctlOrderProgressControl;
        protected Button btnNextStep;
        protected CheckBox _chkAcceptTerms;
        protected Label _lblAcceptTerms;

        #endregion

        #region Private Methods

        /// <summary>
        /// Runs on every load, postbacks included, so texts are set before rendering. The checkbox
        /// text is cleared because the wording comes from the label, whose resource string is a
        /// format with slots {0} and {1` filled by the sales-agreement and license-conditions URLs
        /// from store settings.
        /// </summary>
        private void ApplyLocalization()
        {
            btnNextStep.Text = Localization.GetString("Checkout.NextButton", LocalResourceFile);

            //translate terms panel
            _chkAcceptTerms.Text = "";

            string href1 = CBSettings.GetSettingValue(StoreConsts._c_SalesAgreementUrl);
            string href2 = CBSettings.GetSettingValue(StoreConsts._c_LicenseConditionsUrl);
            _lblAcceptTerms.Text = string.Format(Localization.GetString("_lblAcceptTerms", this.LocalResourceFile), href1, href2);
        }

        /// <summary>
        /// Builds the PayPal request for one order and leaves the page by redirect, which ends the
        /// response. The amount is the total from GetOrderSummary, reduced by the tax when store
        /// tax is disabled: a total of 121.00 with tax 21.00 sends 100.00.
        /// </summary>
        private void processPaypal(int orderId)
        {
            decimal order_total = new decimal(0);

            //build the notify url
            string notifyurl = "http://" + this.Request.Url.Host + this.ResolveUrl("~/DesktopModules/ZalneLix.CB.Store/UI/Notify.aspx");

            notifyurl = String.Empty;

            //get paypal url, from settings
            bool _useSandbox = CBSettings.GetSettingValueBool(StoreConsts._sett_PayPalUseSandbox);
            // Sandbox mode replaces the configured payment URL with a fixed sandbox constant.
            string paypalurl = (_useSandbox) ? StoreConsts._const_PayPal_SandboxPaymentURL : CBSettings.GetSettingValue(StoreConsts._sett_PayPalPaymentURL);

            string paypalLanguage = CBSettings.GetSettingValue(StoreConsts._sett_PayPalLanguage);


            //Subtotal, ShippingAndHandling, Total, TotalTax, taxRateValue
            decimal PriceSubTotal, PriceShippingAndHandling, PriceTotal, TotalTax, taxRateValue;
            StoreUtils.GetOrderSummary(orderId, out PriceSubTotal, out PriceShippingAndHandling, out PriceTotal, out TotalTax, out taxRateValue);

            //TAX: should be not taxed!
            if (!(CBSettings.GetSettingValueBool(StoreConsts._c_StoreSettTaxEnabled)))
                PriceTotal -= TotalTax;

            order_total = PriceTotal;

            //build the payment request data
            string storeItem = "ZalneLix.com - order no: " + orderId;

            // Custom joins order id, user id and portal id with underscores, so order 42, user 7
            // and portal 0 give 42_7_0. The success and cancel URLs append to the full current URL
            // with '&', so the current URL is expected to already carry a query string.
            PayPalHelper payPal = new PayPalHelper()
            {
                PayPalBaseUrl = paypalurl,
                AccountEmail = CBSettings.GetSettingValue(StoreConsts._sett_PayPalID),
                BuyerEmail = this.UserInfo.Email,
                Amount = order_total,
                ItemName = storeItem,
                Currency = CBSettings.GetSettingValue(StoreConsts._sett_PayPalCurrency),
                FirstName = this.UserInfo.FirstName,
                LastName = this.UserInfo.LastName,
                Address1 = this.UserInfo.Profile.Street,
                Address2 = this.UserInfo.Profile.Unit,
                City = this.UserInfo.Profile.City,
                Zip = this.UserInfo.Profile.PostalCode,
                Country = this.UserInfo.Profile.Country,
                SuccessUrl = Request.Url + "&PayPalExit=lreturn",
                CancelUrl = Request.Url + "&PayPalExit=cancel",
                NotifyUrl = notifyurl,
                Custom = orderId + "_" + this.UserId + "_" + this.PortalId,
                Language = paypalLanguage          
            };
                        
            //set payment pending for this order...will be completed later when the paypal response confirm succesfull operation, after the IPN sends the 
            //confirmation to our pay task
            StoreUtils.SetOrderPaymentPending(orderId);

            // The order was marked payment-pending just above, before leaving, and it stays
            // pending if the buyer never returns.
            Response.Redirect(payPal.GetSubmitUrl());
        }

        /// <summary>
        /// PayPalExit=lreturn is the success return. Any other non-null value, such as cancel,
        /// leads to the order-complete view with item=none. With no PayPalExit at all the method
        /// does nothing and the confirm page renders normally.
        /// </summary>
        private void validatePayPal()
        {
            if (Request.QueryString["PayPalExit"] == "lreturn")
            {
                //validate response paramters here
                if (Session[StoreConsts._c_StoreOrderId] != null)
                {
                    //store the response in the text log
                    StringBuilder sbverbose = new StringBuilder();
                    // Each posted form field becomes one key=value line, and the resulting text is
                    // stored with the completed payment.
                    for (int i = 0; i < Request.Form.Count; i++)
                    {
                        sbverbose.AppendLine(Request.Form.GetKey(i) + "=" + Request.Form[i]);
                    }

                    //Page 80 of PayPal Website Standard pdf documentation
                    int order_id = Convert.ToInt32(Session[StoreConsts._c_StoreOrderId]);
                    // The id is copied to the completed-order key before the current-order key is
                    // removed below, so the order-complete page can still find it.
                    Session[StoreConsts._c_StoreCompletedOrderId] = order_id;

                    //update the order payment to completed
                    StoreUtils.SetOrderPaymentCompleted(order_id, sbverbose.ToString());

                    //mark order as accepted
                    StoreUtils.SetOrderAccepted(order_id);

                    //add user to roles from order products
                    StoreUtils.AddUserToRolesFromOrderPositions(order_id, this.UserId, this.PortalId);

                    //send notifications
                    ZalneLix.CB.Store.Utilities.StoreNotifications.SendNotifications(this.LocalResourceFile, this.UserInfo, this.UserInfo.Email, order_id);
                }

                // Clearing the customer and order keys ends this checkout. The redirect below
                // follows even when no order id was left in session.
                if (Session[StoreConsts._c_StoreCustomerId] != null)
                    Session.Remove(StoreConsts._c_StoreCustomerId);

                if (Session[StoreConsts._c_StoreOrderId] != null)
                {
                    Session.Remove(StoreConsts._c_StoreOrderId);
                }

                //redirect to orderCompleteUrl
                redirect(true);
            }
            else if (Request.QueryString["PayPalExit"] != null)
            {
                //validate failed... redirect, specifying failed paypal pay process..blank messages
                redirect(false);
            }
        }

        /// <summary>
        /// Sends the buyer to this module's order-complete view. The item parameter is 'success'
        /// only when success is true and PayPalExit is lreturn, and 'none' otherwise. With friendly
        /// URLs each key and value is a separate argument; without them each argument is a
        /// key=value pair.
        /// </summary>
        private void redirect(bool success)
        {
            string url;
            string whichresponse = "none";

            //left this for future, only managing success for now
            if (success)
            {
                if (Request.QueryString["PayPalExit"] == "lreturn")
                    whichresponse = "success";
            }

            if (DotNetNuke.Entities.Host.Host.UseFriendlyUrls)
                url = Globals.NavigateURL(StoreConsts._c_StoreOrderComplete, "mid", ModuleId.ToString(), "item", whichresponse);
            else
                url = Globals.NavigateURL(StoreConsts._c_StoreOrderComplete, "mid=" + ModuleId, "item=" + whichresponse);

            Response.Redirect(url);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Acts only when the page validators pass. The session order must have exactly one payment
        /// row: SingleOrDefault yields null when there is none and throws when there are several.
        /// </summary>
        protected void btnNextStep_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                int orderId = Convert.ToInt32(Session[StoreConsts._c_StoreOrderId]);

                //to check if PayPall Payment or Cash On Delivery
                bool isPayPal = false;
                bool isCashOnDeliveryPayment = false;
                using (CBClassesDataContext dc = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
                {
                    ZalneLix_CB_OrderPayment order = (from cc in dc.ZalneLix_CB_OrderPayments
                                                        where cc.OrderId == orderId
                                                        select cc).SingleOrDefault<ZalneLix_CB_OrderPayment>();
                    isPayPal = order.IsPayPalPayment;
                    isCashOnDeliveryPayment = order.IsCashOnDeliveryPayment;
                }
                
                //mark order as confirmed
                StoreUtils.SetOrderConfirmed(orderId);

                // The order is confirmed before branching, so it counts as confirmed on either
                // path. If both flags were set, the redirect in processPaypal ends the request and
                // the cash branch is never reached.
                if (isPayPal)
                {
                    processPaypal(orderId);
                }
                if (isCashOnDeliveryPayment)
                {
                    // Cash on delivery completes without waiting for payment. The completed-order
                    // id is kept for the next page and the checkout keys are cleared, as in
                    // validatePayPal.
                    Session[StoreConsts._c_StoreCompletedOrderId] = orderId;
                    if (Session[StoreConsts._c_StoreCustomerId] != null)
                        Session.Remove(StoreConsts._c_StoreCustomerId);

                    if (Session[StoreConsts._c_StoreOrderId] != null)
                    {
                        Session.Remove(StoreConsts._c_StoreOrderId);
                    }

                    //send notifications
                    ZalneLix.CB.Store.Utilities.StoreNotifications.SendNotifications(this.LocalResourceFile, this.UserInfo, this.UserInfo.Email, orderId);

                    //redirect
                    string url;

                    if (DotNetNuke.Entities.Host.Host.UseFriendlyUrls)
                        url = Globals.NavigateURL(StoreConsts._c_StoreOrderComplete, "mid", ModuleId.ToString(), "item", "success");
                    else
                        url = Globals.NavigateURL(StoreConsts._c_StoreOrderComplete, "mid=" + ModuleId, "item=success");

                    // Passing true ends the response right after the redirect.
                    Response.Redirect(url, true);
                }
            }

        }

        #endregion

        #region Base Method Implementations

        /// <summary>
        /// Page_Load runs when the control is loaded
        /// </summary>
        protected void page_Load(object sender, EventArgs e)
        {
            jQuery.RequestRegistration();

            // Localization runs on postbacks too. The PayPal return check runs only when the
            // request is not a postback of this page, so button submits never re-run it.
            ApplyLocalization();

            if (!Page.IsPostBack)
            {
                //check http PayPal return, validate parameters, etc.
                validatePayPal();
            }
        }

        #endregion

        #region Optional Interfaces

        public string ExportModule(int moduleID)
        {
            return null;
        }

        public void ImportModule(int moduleID, string content, string version, int userId)
        {
            return;
        }

        public DotNetNuke.Services.Search.SearchItemInfoCollection GetSearchItems(DotNetNuke.Entities.Modules.ModuleInfo modInfo)
        {
            return null;
        }
        #endregion

        #region Web Form Designer generated code

        private void initializeComponent()
        {
            this.Load += new System.EventHandler(this.page_Load);
        }
        /// <summary>
        /// base.OnInit runs first and then Load is wired. The progress control is set up here,
        /// before Load, so its settings are in place when it renders.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            base.OnInit(e);
            initializeComponent();

            _ctlOrderProgressControl.ModuleConfiguration = ModuleConfiguration;
            _ctlOrderProgressControl.ActiveConfirm = true;
        }
        #endregion 

    }
}
