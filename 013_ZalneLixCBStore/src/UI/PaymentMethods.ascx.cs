/*
 * Renders the checkout step in which the shopper picks a payment method, as a DotNetNuke module
 * control. During init it wires the load handler and marks the payment stage on the order progress
 * control. On first load it preselects PayPal. When the next button is clicked, the chosen radio
 * value becomes a PaymentMethodInfo, which is kept in session state before the page redirects to
 * the payment order view.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using ZalneLix.CB.Store.Utilities;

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

using ZalneLix.CB.Store.UI.UserControls;

namespace ZalneLix.CB.Store.UI
{
    public class PaymentMethods : PortalModuleBase
    {
        #region Controls

        protected OrderProgressControl _ctlOrderProgressControl;
        protected Button btnNextStep;
        protected RadioButtonList rbPaymentMethods;

        #endregion

        #region Private Methods

        private void ApplyLocalization()
        {
            //apply localization
            btnNextStep.Text = Localization.GetString("Checkout.NextButton", this.LocalResourceFile);
        }

        private void CreateChildControlsTree()
        {
            
        }

        /// <summary>
        /// Only a null selected value fails; any other selected value passes.
        /// </summary>
        public bool ValidateForm()
        {
            if(rbPaymentMethods.SelectedValue == null)
                return false;

            return true;
        }

        /// <summary>
        /// Exactly one flag is set when the selected value matches one of three literals, so
        /// "PayPal" gives IsPayPalPayment true. Any other value returns an object with no flag set.
        /// </summary>
        public PaymentMethodInfo GetPaymentInfo()
        {
            PaymentMethodInfo pinfo = new PaymentMethodInfo();

            if (rbPaymentMethods.SelectedValue == "CreditCard")
            {
                pinfo.IsCreditCardPayment = true;
            }
            else if (rbPaymentMethods.SelectedValue == "PayPal")
            {
                pinfo.IsPayPalPayment = true;
            }
            else if (rbPaymentMethods.SelectedValue == "CashOnDelivery")
            {
                pinfo.IsCashOnDeliveryPayment = true;
            }

            return pinfo;
        }

        private IPaymentMethodModule GetPaymentModule()
        {
            //GET PAYMENT MODULE
            IPaymentMethodModule pm = null;

            return pm;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Session storage must happen before the redirect, because Redirect with true ends the
        /// response and nothing after it runs.
        /// </summary>
        protected void btnNextStep_Click(object sender, EventArgs e)
        {
            if (ValidateForm())
            {
                PaymentInfo = GetPaymentInfo();

                string url;

                // With friendly URLs, "mid" and the module id are passed as separate arguments;
                // otherwise they are joined into a single "mid=" string.
                if (DotNetNuke.Entities.Host.Host.UseFriendlyUrls)
                    url = Globals.NavigateURL(StoreConsts._c_StorePaymentOrder, "mid", ModuleId.ToString());
                else
                    url = Globals.NavigateURL(StoreConsts._c_StorePaymentOrder, "mid=" + ModuleId);

                Response.Redirect(url, true);
            }

        }
        #endregion

        /// <summary>
        /// Write-only, and backed by session state so the choice outlives this request.
        /// </summary>
        protected PaymentMethodInfo PaymentInfo
        {
            set { Session[StoreConsts._c_OrderPaymentInfo] = value; }
        }


        #region Base Method Implementations

        /// <summary>
        /// Page_Load runs when the control is loaded
        /// </summary>
        protected void page_Load(object sender, EventArgs e)
        {

            // Runs on every load, postbacks included, so the button text is always set.
            ApplyLocalization();

            // The PayPal default applies only to the first request, so a postback keeps the
            // shopper's own choice.
            if (!Page.IsPostBack)
            {
                rbPaymentMethods.SelectedValue = "PayPal";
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
        /// The Load handler has to be attached here, before Load fires, or page_Load would never
        /// run.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            base.OnInit(e);
            initializeComponent();

            // The progress control gets the module configuration and the active payment flag
            // during init, ahead of its own load.
            _ctlOrderProgressControl.ModuleConfiguration = ModuleConfiguration;
            _ctlOrderProgressControl.ActivePayment = true;

            CreateChildControlsTree();
            
        }
        #endregion 


    }
}
