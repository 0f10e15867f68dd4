/*
 * Handles the payment step of checkout. On first load it reads the payment method stored in
 * session and shows the credit card entry control, a cash-on-delivery notice or a PayPal notice to
 * match that method's flags. The Next button validates the form and takes the payment details
 * either from the card control or straight from session. It writes them back to the same session
 * entry and to the order whose id is in session, then redirects to the order confirmation step.
 * OnInit marks the progress control's payment step before any Load handler runs.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using ZalneLix.CB.Store.Utilities;
using DotNetNuke.Services.Exceptions;

namespace ZalneLix.CB.Store.UI
{
    public class PaymentOrder : DotNetNuke.Entities.Modules.PortalModuleBase
    {
        protected UserControls.OrderProgressControl _ctlOrderProgressControl;
        protected Button btnNextStep;
        protected PaymentUserControls.CreditCardControl _ctlCreditCardControl;
        protected Literal _litCashOnDelivery;
        protected Literal _litPayPal;

        #region Control handlers

        /// =============================================================================

        protected void page_Load(object sender, EventArgs e)
        {
            // Put user code to initialize the page here
            ApplyLocalization();

            // Assigned on every request, postback or not, so the card control shares this module's
            // configuration before its own Load handler runs.
            _ctlCreditCardControl.ModuleConfiguration = this.ModuleConfiguration;

            // Visibility and texts are set only on the first request; on postback the controls
            // keep them through view state, which GetPaymentInfo depends on when it checks the
            // card control's Visible flag.
            if (!IsPostBack)
            {
                // With no payment entry in session, the three controls keep the defaults from
                // their markup.
                if (Session[StoreConsts._c_OrderPaymentInfo] != null)
                {
                    PaymentMethodInfo paymentInfo = (PaymentMethodInfo)Session[StoreConsts._c_OrderPaymentInfo];
                    _ctlCreditCardControl.Visible = paymentInfo.IsCreditCardPayment;
                    _litCashOnDelivery.Visible = paymentInfo.IsCashOnDeliveryPayment;
                    _litPayPal.Visible = paymentInfo.IsPayPalPayment;

                    if (_litCashOnDelivery.Visible)
                        _litCashOnDelivery.Text = "In cases where an order is placed, an authorized representative will contact you, personally or over telephone, to confirm the order.<br />After the order is confirmed, it will be processed.<br/>Orders once confirmed, cannot be cancelled.";

                    if (_litPayPal.Visible)
                        _litPayPal.Text = "Pay Pal payment will be processed on order confirmation.";

                }
            }
        }

        /// =============================================================================

        protected void btnNextStep_Click(object sender, EventArgs e)
        {
            // A failed check leaves the user on this page; the card control may show its own
            // warning for a bad number.
            if (ValidateForm())
            {
                PaymentMethodInfo infoPayment = GetPaymentInfo();
                // Saving through the property replaces the session entry, so for a card payment it
                // now holds the entered card fields.
                this.PaymentInfo = infoPayment;
                // A missing order id converts to 0, since Convert.ToInt32 returns 0 for null.
                StoreUtils.SetOrderPayment(Convert.ToInt32(Session[StoreConsts._c_StoreOrderId]), GetPaymentInfo());

                // The module id travels either as separate name and value arguments or as one mid=
                // string, depending on the host's friendly-URL setting.
                String URL = DotNetNuke.Entities.Host.Host.UseFriendlyUrls ? DotNetNuke.Common.Globals.NavigateURL(StoreConsts._c_StoreOrderConfirm, "mid", this.ModuleId.ToString()) : DotNetNuke.Common.Globals.NavigateURL(StoreConsts._c_StoreOrderConfirm, "mid=" + ModuleId);
                // Passing true ends the response here, so no later page processing runs for this
                // request.
                Response.Redirect(URL, true);
            }
        }

        /// =============================================================================

        #endregion Control handlers

        #region public Methods

        /// =============================================================================
        /// <summary>
        /// Selected payment method
        /// </summary>
        protected PaymentMethodInfo PaymentInfo
        {
            // Write-only: the value is stored in session, where page_Load, ValidateForm and
            // GetPaymentInfo read it back on later requests.
            set
            {
                Session[StoreConsts._c_OrderPaymentInfo] = value;
            }
        }

        /// =============================================================================
        /// <summary>
        /// Validate payment method form
        /// </summary>
        public bool ValidateForm()
        {
            // Expects the session entry to already hold a PaymentMethodInfo, since its flags
            // decide which checks apply.
            PaymentMethodInfo paymentInfo = (PaymentMethodInfo)Session[StoreConsts._c_OrderPaymentInfo];
            // For card payments both the card control's own checks and the page validators must
            // pass; other methods rely on the page validators alone.
            if (paymentInfo.IsCreditCardPayment)
                return (_ctlCreditCardControl.ValidateForm() && Page.IsValid);

            return Page.IsValid;
        }

        /// =============================================================================
        /// <summary>
        /// Get payment methof information from form control
        /// </summary>
        public PaymentMethodInfo GetPaymentInfo()
        {
            // Starts from the stored session object and replaces it with a new one built from the
            // card fields when the card control is showing; otherwise the session object is
            // returned unchanged.
            PaymentMethodInfo infoPayment = (PaymentMethodInfo)Session[StoreConsts._c_OrderPaymentInfo];
            if (_ctlCreditCardControl.Visible)
                infoPayment = _ctlCreditCardControl.GetPaymentInfo();

            return infoPayment;
        }

        /// =============================================================================
        /// <summary>
        /// Load the payment module form control
        /// </summary>
        private IPaymentMethodModule GetPaymentModule()
        {
            return null;
        }

        #endregion

        #region Private Methods

        private void ApplyLocalization()
        {
            btnNextStep.Text = DotNetNuke.Services.Localization.Localization.GetString("Checkout.NextButton", this.LocalResourceFile);
        }
        
        /// =============================================================================

        private void CreateChildControlsTree()
        {
        }

        /// =============================================================================

        #endregion

        #region Optional Interfaces

        public string ExportModule(int moduleID)
        {
            return null;
        }

        /// =============================================================================

        public void ImportModule(int moduleID, string content, string version, int userId)
        {
        }

        /// =============================================================================

        public DotNetNuke.Services.Search.SearchItemInfoCollection GetSearchItems(DotNetNuke.Entities.Modules.ModuleInfo modInfo)
        {
            return null;
        }

        /// =============================================================================

        #endregion

        #region Web Form Designer generated code

        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);

            // Set in OnInit so the progress control is configured and shows payment as the active
            // step before any Load handler runs.
            _ctlOrderProgressControl.ModuleConfiguration = this.ModuleConfiguration;
            _ctlOrderProgressControl.ActivePayment = true;
            CreateChildControlsTree();
        }

        /// =============================================================================

        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.page_Load);
        }

        #endregion
    }
}
