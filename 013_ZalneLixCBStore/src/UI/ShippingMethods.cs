/*
 * Handles the shipping step of checkout. On first load it binds the available shipping options to
 * a data list whose rows each hold a radio button and a label carrying the option id. With exactly
 * one option the page selects it, records it on the order and redirects to the payment step
 * without waiting for input; otherwise the Next button does the same for whichever row is checked.
 * SelectedShippingOption turns the checked row back into an option by id, and both paths take the
 * order id from session. OnInit marks the progress control's shipping step.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using DotNetNuke.Services.Exceptions;
using DotNetNuke.Services.Mail;
using DotNetNuke.Entities.Controllers;
using DotNetNuke.Security.Roles;

using ZalneLix.CB.Store.Utilities;

namespace ZalneLix.CB.Store.UI
{
    public class ShippingMethods : DotNetNuke.Entities.Modules.PortalModuleBase
    {
        protected UserControls.OrderProgressControl _ctlOrderProgressControl;
        protected Panel phSelectShippingMethod;
        protected DataList dlShippingOptions;
        protected Button btnNextStep;
        protected Literal lError;
        protected Panel phShippingIsNotAllowed;

        #region Control handlers

        protected void page_Load(object sender, EventArgs e)
        {
            // Put user code to initialize the page here
            applyLocalization();

            // Binding only on the first request keeps the user's radio choice across postbacks,
            // since rebinding would recreate the rows.
            if (!Page.IsPostBack)
            {
                dlShippingOptions.DataSource = StoreUtils.GetShippingOptions();
                dlShippingOptions.DataBind();

                // A single option leaves nothing to choose, so the step is completed
                // automatically.
                if (dlShippingOptions.Items.Count == 1)
                {
                    //Only type of shipping
                    foreach (DataListItem dlItem in dlShippingOptions.Items)
                    {
                        // Each row's template must contain a RadioButton with this id for the cast
                        // and the Checked assignment to succeed.
                        RadioButton rdShip = (RadioButton)dlItem.FindControl("rdShippingOption");
                        rdShip.Checked = true;
                    }

                    // Read back through the property, which looks the option up by the id in the
                    // row's label; if the lookup yields null, no redirect happens and the page
                    // renders normally.
                    ShippingOption shippingOption = SelectedShippingOption;
                    if (shippingOption != null)
                    {
                        // A missing session order id becomes 0, as Convert.ToInt32 returns 0 for
                        // null.
                        int orderId = Convert.ToInt32(Session[StoreConsts._c_StoreOrderId]);
                        StoreUtils.SetOrderShippingId(orderId, shippingOption.ShippingMethodId, shippingOption.Price);
                        String URL = DotNetNuke.Entities.Host.Host.UseFriendlyUrls ? DotNetNuke.Common.Globals.NavigateURL(StoreConsts._c_StorePaymentMethods, "mid", this.ModuleId.ToString()) : DotNetNuke.Common.Globals.NavigateURL(StoreConsts._c_StorePaymentMethods, "mid=" + ModuleId);
                        // Ending the response stops the rest of the request, so this page is never
                        // rendered in the single-option case.
                        Response.Redirect(URL, true);
                    }

                    
                }
            }
        }

        protected void btnNextStep_Click(object sender, EventArgs e)
        {
            // Page validators gate the step; if they pass but no row is checked, nothing is saved
            // and the page simply re-renders.
            if (Page.IsValid)
            {
                ShippingOption shippingOption = SelectedShippingOption;
                if (shippingOption != null)
                {
                    int orderId = Convert.ToInt32(Session[StoreConsts._c_StoreOrderId]);
                    StoreUtils.SetOrderShippingId(orderId, shippingOption.ShippingMethodId, shippingOption.Price);
                    String URL = DotNetNuke.Entities.Host.Host.UseFriendlyUrls ? DotNetNuke.Common.Globals.NavigateURL(StoreConsts._c_StorePaymentMethods, "mid", this.ModuleId.ToString()) : DotNetNuke.Common.Globals.NavigateURL(StoreConsts._c_StorePaymentMethods, "mid=" + ModuleId);
                    Response.Redirect(URL, true);
                }
            }
        }

        #endregion //Control handlers

        #region Private Methods

        private void applyLocalization()
        {
            btnNextStep.Text = DotNetNuke.Services.Localization.Localization.GetString("Checkout.NextButton", this.LocalResourceFile);
        }

        #endregion

        #region Protected Methods

        protected string FormatShippingOption(ShippingOption shippingOption)
        {
            // The session currency is prefixed to the price, which is shown in parentheses with
            // two decimals: currency $ and price 5.5 give $(5.50); a null currency adds nothing.
            return Session[StoreConsts._c_StoreSettCurrency] + String.Format("({0:0.00})", shippingOption.Price);
        }

        #endregion Protected Methods

        #region Public Methods


        public ShippingOption SelectedShippingOption
        {
            get
            {
                ShippingOption selectedShippingOption = null;
                RadioButton rdShippingOption;
                Label lblShippingOption;
                foreach (DataListItem dlItem in dlShippingOptions.Items)
                {
                    // Both controls are looked up by id in each row; the label text must parse as
                    // an integer option id.
                    rdShippingOption = (RadioButton)dlItem.FindControl("rdShippingOption");
                    lblShippingOption = (Label)dlItem.FindControl("lblShippingOption");
                    if (rdShippingOption.Checked)
                    {
                        int shippingOptionId = Convert.ToInt32(lblShippingOption.Text);
                        selectedShippingOption = StoreUtils.GetShippingOptionById(shippingOptionId);
                        // Stops at the first checked row, so the earliest checked row wins, and
                        // null means no row is checked.
                        break;
                    }
                }

                return selectedShippingOption;
            }
        }

        #endregion Public Methods


        #region Optional Interfaces

        public string ExportModule(int moduleID)
        {
            return null;
        }

        public void ImportModule(int moduleID, string content, string version, int userId)
        {
        }

        public DotNetNuke.Services.Search.SearchItemInfoCollection GetSearchItems(DotNetNuke.Entities.Modules.ModuleInfo modInfo)
        {
            return null;
        }

        #endregion //Optional Interfaces

        #region Web Form Designer generated code

        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);

            _ctlOrderProgressControl.ModuleConfiguration = this.ModuleConfiguration;
            // Configured in OnInit so the progress control shows shipping as the active step
            // before Load runs.
            _ctlOrderProgressControl.ActiveShipping = true;
        }

        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.page_Load);
        }

        #endregion

        protected bool ReturnChecked()
        {
            // True only when the list has exactly one row, the same case page_Load selects
            // automatically.
            return (dlShippingOptions.Items.Count == 1);
        }
    }
}
