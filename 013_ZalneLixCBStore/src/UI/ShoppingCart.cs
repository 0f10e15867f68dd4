/*
 * Shows the visitor's shopping cart in a DotNetNuke module, lets them change quantities or remove
 * items, and sends them on to checkout or back to where they came from. The current order and
 * customer ids live in Session under store keys. page_Load may set them from the query string, and
 * bindData reads the order id back to fill the repeater and the order summary. The update button
 * runs validateCart over every repeater row before updateShoppingCart writes quantities or
 * deletions, and then the cart is bound again. Checkout matches the session customer to the
 * logged-in user's customer before redirecting to the order page.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using DotNetNuke.Common;
using DotNetNuke.Entities.Controllers;
using DotNetNuke.Security.Roles;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Services.Localization;
using DotNetNuke.Entities.Users;
using System.Text;
using System.Collections.Generic;

using ZalneLix.ContentBuilder.Utilities;
using ZalneLix.CB.Store.Utilities;

namespace ZalneLix.CB.Store.UI
{
    /// <summary>
    /// Event handlers are attached in InitializeComponent, which OnInit calls, not by designer
    /// markup.
    /// </summary>
    public class ShoppingCart : DotNetNuke.Entities.Modules.PortalModuleBase
    {
        protected Repeater _rptShoppingCart;
        /// <summary>
        /// OnInit gives this control the module configuration and marks the cart as its active
        /// step.
        /// </summary>
        protected UserControls.OrderProgressControl _ctlOrderProgressControl;
        protected Button _btnUpdate;
        protected Button _btnContinueShopping;
        protected Button _btnCheckout;
        protected System.Web.UI.WebControls.Panel _pnlCart;
        protected Literal _litEmptyCart;
        protected Label _lblSubTotalAmount;
        protected Label _lblTaxPercentValue;
        protected Label _lblTotalTaxAmount;
        protected Label _lblShippingAmount;
        protected Label _lblTotalAmount;
        protected Button _btnContinueShopping2;
        /// <summary>
        /// This row is hidden by bindOrderSummary when tax is switched off in the store settings.
        /// </summary>
        protected HtmlTableRow _trTaxes;

        #region Control handlers

        private void page_Load(object sender, System.EventArgs e)
        {
            try
            {
                // A cart named in the query, as the store's web service hands it out, is taken only
                // when it is the visitor's own.
                if (Request["custId"] != null && Request["orderId"] != null
                    && StoreUtils.IsVisitorsOrder(Convert.ToInt32(Request["custId"]), Convert.ToInt32(Request["orderId"]), UserId))
                {
                    // The order id stored here is the one bindData and bindOrderSummary read
                    // later. A non-numeric value makes Convert.ToInt32 throw, and the outer catch
                    // handles it.
                    Session[StoreConsts._c_StoreCustomerId] = Convert.ToInt32(Request["custId"]);
                    Session[StoreConsts._c_StoreOrderId] = Convert.ToInt32(Request["orderId"]);
                }

                // Binding happens only on the first request. On a postback the repeater is rebuilt
                // from view state, so the quantities and checkboxes the visitor changed are still
                // there when the button handlers read them after Load.
                if (!Page.IsPostBack)
                {
                    if (Page.Request.UrlReferrer != null)
                    {
                        try
                        {
                            // The referrer Uri is kept across postbacks so
                            // btnContinueShopping_Click can return to it. If storing it throws, an
                            // empty string is kept instead.
                            ViewState["UrlRefferer"] = Page.Request.UrlReferrer;
                        }
                        catch
                        {
                            ViewState["UrlRefferer"] = "";
                        }
                    }

                    bindData();
                }
            }
            catch (Exception exVerbose)
            {
                // Any exception here, including a bad query number, goes to DotNetNuke's module
                // load handler instead of propagating.
                Exceptions.ProcessModuleLoadException(this, exVerbose);
            }
       }

        /// ======================================================================

        public void ReLoad()
        {
            // Runs the same load logic. Outside a postback it rebinds the cart; during a postback
            // only the query-string check runs.
            page_Load(this, new EventArgs());
        }

        /// ======================================================================

        #endregion //Control handlers

        #region Optional Interfaces

        public string ExportModule(int moduleID)
        {
            return null;
        }

        /// ======================================================================

        public void ImportModule(int moduleID, string content, string version, int userId)
        {
        }

        /// ======================================================================

        public DotNetNuke.Services.Search.SearchItemInfoCollection GetSearchItems(DotNetNuke.Entities.Modules.ModuleInfo modInfo)
        {
            return null;
        }

        /// ======================================================================

        #endregion //Optional Interfaces

        #region Web Form Designer generated code

        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.page_Load);
            this._btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            this._btnContinueShopping.Click += new EventHandler(this.btnContinueShopping_Click);
            this._btnCheckout.Click += new EventHandler(this.btnCheckout_Click);
            this._btnContinueShopping2.Click += new EventHandler(this.btnContinueShopping_Click);
        }

        /// ======================================================================

        private void btnCheckout_Click(object sender, EventArgs e)
        {
            // With no customer in Session the click does nothing, and no redirect happens.
            if (Session[StoreConsts._c_StoreCustomerId] != null)
            {
                int customerId = Convert.ToInt32(Session[StoreConsts._c_StoreCustomerId]);
                // A stored user id of -1 is handled the same way as no stored user.
                if ((Session[StoreConsts._c_StoreUserId] != null) && (Convert.ToInt32(Session[StoreConsts._c_StoreUserId]) != -1))
                {
                    int userId = Convert.ToInt32(Session[StoreConsts._c_StoreUserId]);
                    //define customer! 
                    int customerByUser = StoreUtils.GetCustomerByUser(userId);
                    // A result of -1 means the user has no customer record. Otherwise, if it
                    // differs from the session customer, the order moves to the user's customer.
                    // Example: session customer 12 and user's customer 7 move the order from 12 to
                    // 7, and Session then holds 7.
                    if ((customerByUser != -1) && (customerByUser != customerId))
                    {
                        //old created customer, move order to login customer
                        StoreUtils.SetNewCustomerOrder(customerId, customerByUser, Convert.ToInt32(Session[StoreConsts._c_StoreOrderId]));
                        Session[StoreConsts._c_StoreCustomerId] = customerByUser;
                        customerId = customerByUser;
                    }
                }

                // The module's current UserId replaces the session user and is linked to the
                // customer before leaving the page.
                Session[StoreConsts._c_StoreUserId] = this.UserId;
                StoreUtils.AddCustomerUserReference(customerId, this.UserId);
                // With friendly URLs the key and value are passed as separate parameters;
                // otherwise a single "mid=" string is passed.
                String URL = DotNetNuke.Entities.Host.Host.UseFriendlyUrls ? DotNetNuke.Common.Globals.NavigateURL(StoreConsts._c_StoreOrderAddress, "mid", this.ModuleId.ToString()) : DotNetNuke.Common.Globals.NavigateURL(StoreConsts._c_StoreOrderAddress, "mid=" + ModuleId);
                // Passing true ends the response, so nothing after this line runs.
                Response.Redirect(URL, true);

            }
        }

        /// ======================================================================

        private void btnContinueShopping_Click(object sender, EventArgs e)
        {
            // Defaults to the module's own tab, which the stored referrer replaces when one was
            // saved.
            string url = DotNetNuke.Common.Globals.NavigateURL(TabId);

            if (this.ViewState["UrlRefferer"] != null)
                url = this.ViewState["UrlRefferer"].ToString();

            Response.Redirect(url, true);
        }

        /// ======================================================================

        private void btnUpdate_Click(object sender, System.EventArgs e)
        {
            updateShoppingCart();
        }

        /// ======================================================================

        override protected void OnInit(System.EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            base.OnInit(e);
            // Must run during init so the Load and Click handlers are attached before those events
            // fire.
            InitializeComponent();

            _ctlOrderProgressControl.ModuleConfiguration = this.ModuleConfiguration;
            _ctlOrderProgressControl.ActiveCart = true;
        }

        /// ======================================================================

        private void bindData()
        {
            // Convert.ToInt32 of a missing session value gives 0, so order 0 is looked up.
            int orderId = Convert.ToInt32(Session[StoreConsts._c_StoreOrderId]);

            IDataReader dr = ZalneLix.ContentBuilder.DataProvider.Instance().ZalneLix_CB_ShoppingCart_GetBy_OrderId(orderId);
            // The reader is copied into a table so its row count can drive the empty-cart display.
            DataTable dtRes = DotNetNuke.Common.Globals.ConvertDataReaderToDataTable(dr);
            _rptShoppingCart.DataSource = dtRes;
            _rptShoppingCart.DataBind();

            _pnlCart.Visible = dtRes.Rows.Count > 0;

            if (!_pnlCart.Visible)
            {
                _litEmptyCart.Text = String.Format("<strong>{0}</strong>", "Shopping Cart Is Empty");
            }
            // The second continue button appears only when the cart panel is hidden, so an empty
            // cart still offers a way back.
            _btnContinueShopping2.Visible = !_pnlCart.Visible;

            bindOrderSummary();
        }

        /// ======================================================================

        private void bindOrderSummary()
        {
            int orderId = Convert.ToInt32(Session[StoreConsts._c_StoreOrderId]);

            decimal subTotal;
            decimal shipping;
            decimal total;
            decimal totaltax;
            decimal taxPercent;
            StoreUtils.GetOrderSummary(orderId, out subTotal, out shipping, out total, out totaltax, out taxPercent);

            // With tax off, the tax is taken out of the total and shown as zero. Example: total
            // 110 and tax 10 become total 100 and tax 0, and the tax row is hidden.
            if (!CBSettings.GetSettingValueBool(StoreConsts._c_StoreSettTaxEnabled))
            {
                total = total - totaltax;
                totaltax = 0;
                _lblTaxPercentValue.Text = "0";


                _trTaxes.Visible = false;
            }
            else
            {
                // Formatting with "0" rounds the percent to a whole number, for example 19.6 shows
                // as "20".
                _lblTaxPercentValue.Text = String.Format("{0:0}", taxPercent);
            }

            _lblSubTotalAmount.Text = StoreUtils.ReturnAmountWithCurrency(subTotal);
            _lblShippingAmount.Text = StoreUtils.ReturnAmountWithCurrency(shipping);
            _lblTotalTaxAmount.Text = StoreUtils.ReturnAmountWithCurrency(totaltax);
            _lblTotalAmount.Text = StoreUtils.ReturnAmountWithCurrency(total);
        }

        /// ======================================================================

        #endregion //Private Methods

        #region Protected Methods

        protected string GetProductImageUrl(object imagePath)
        {
            // A DBNull from a data row is not null here. Its ToString is empty, so getVirtualPath
            // returns an empty string rather than the placeholder image.
            if (imagePath == null)
               return getVirtualPath("DesktopModules/ZalneLix.CB.Store/UI/images/noimage.jpg");
            return getVirtualPath(imagePath.ToString());
        }

        /// ======================================================================

        protected string GetProductURL(object postId)
        {
             // Builds the product view URL with the post id and module id, split the same way as
             // the checkout URL.
             return DotNetNuke.Entities.Host.Host.UseFriendlyUrls ? DotNetNuke.Common.Globals.NavigateURL(StoreConsts._c_StoreProductView, ZalneLix.ContentBuilder.Consts._c_PostId, postId.ToString(), "mid", ModuleId.ToString()) : DotNetNuke.Common.Globals.NavigateURL(StoreConsts._c_StoreProductView, ZalneLix.ContentBuilder.Consts._c_PostId + "=" + postId, "mid=" + ModuleId);
        }

        /// ======================================================================

        protected string GetShoppingCartItemSubTotalString(object salePrice, object qty)
        {
            // Example: sale price 2.50 and quantity 3 give "7.50". Quantities are decimals, so
            // fractions are allowed.
            return string.Format("{0:0.00}", (Convert.ToDecimal(salePrice) * Convert.ToDecimal(qty)));
        }

        /// ======================================================================

        #endregion //Protected Methods

        #region utilities

        private string getVirtualPath(string physicalPath)
        {
            if (String.IsNullOrEmpty(physicalPath)) return "";
            string rootPath = Server.MapPath("~/");
            physicalPath = physicalPath.Replace(rootPath, "");
            physicalPath = physicalPath.Replace(@"\", "/");
            return "http://" + PortalSettings.PortalAlias.HTTPAlias + "/" + physicalPath;
        }

        /// ======================================================================

        private bool validateCart()
        {
            bool errors = false;

            TextBox tbQuantity;
            Label lbl_sci_Id;
            System.Web.UI.WebControls.CheckBox cbRemove;
            System.Web.UI.WebControls.Panel pnlWarnings;
            Label lblWarning;
            int sc_item_id;
            decimal sc_item_qty;
            List<string> warnings;

            foreach (RepeaterItem ri in _rptShoppingCart.Items)
            {
                tbQuantity = ri.FindControl("txtQuantity") as TextBox;
                lbl_sci_Id = ri.FindControl("lblShoppingCartItemID") as Label;
                cbRemove = ri.FindControl("cbRemoveFromCart") as System.Web.UI.WebControls.CheckBox;
                pnlWarnings = ri.FindControl("pnlWarnings") as System.Web.UI.WebControls.Panel;
                lblWarning = ri.FindControl("lblWarning") as Label;
                sc_item_id = 0;
                sc_item_qty = 0;
                // Rows missing any of the three controls are skipped without error.
                if ((tbQuantity != null) && (lbl_sci_Id != null) && (cbRemove != null))
                {
                    Int32.TryParse(lbl_sci_Id.Text, out sc_item_id);
                    // Rows marked for removal are not checked, because their quantity is never
                    // saved.
                    if (!cbRemove.Checked)
                    {
                        warnings = new List<string>();
                        // Only whether the text parses as a decimal is checked here.
                        if (!Decimal.TryParse(tbQuantity.Text, out sc_item_qty))
                        {
                            warnings.Add("Product quantity is not valid");
                        }

                        if (warnings.Count > 0)
                        {
                            errors = true;
                            // The row still counts as an error even if it has no panel to show the
                            // warning in.
                            if ((pnlWarnings != null) && (lblWarning != null))
                            {
                                pnlWarnings.Visible = true;
                                lblWarning.Visible = true;
                                StringBuilder warningString = new StringBuilder();
                                // Each warning is HTML-encoded and joined with line breaks, with
                                // no break after the last one.
                                for (int i = 0; i < warnings.Count; i++)
                                {
                                    warningString.Append(Server.HtmlEncode(warnings[i]));
                                    if (i != warnings.Count - 1)
                                        warningString.Append("<br />");
                                }
                                lblWarning.Text = warningString.ToString();
                            }
                        }
                    }
                }
            }
            // True if any row failed, in which case updateShoppingCart saves nothing.
            return errors;
        }

        /// ======================================================================

        private void updateShoppingCart()
        {
            // Validation covers every row first, so either all rows are saved or none are.
            bool errors = validateCart();

            if (!errors)
            {
                TextBox tbQuantity;
                Label lbl_sci_Id;
                System.Web.UI.WebControls.CheckBox cbRemove;
                int sc_item_id;
                decimal sc_item_qty;

                foreach (RepeaterItem ri in _rptShoppingCart.Items)
                {
                    tbQuantity = ri.FindControl("txtQuantity") as TextBox;
                    lbl_sci_Id = ri.FindControl("lblShoppingCartItemID") as Label;
                    cbRemove = ri.FindControl("cbRemoveFromCart") as System.Web.UI.WebControls.CheckBox;
                    sc_item_id = 0;
                    sc_item_qty = 0;
                    if ((tbQuantity != null) && (lbl_sci_Id != null) && (cbRemove != null))
                    {
                        Int32.TryParse(lbl_sci_Id.Text, out sc_item_id);
                        if (cbRemove.Checked)
                        {
                            StoreUtils.DeleteProductFromCart(sc_item_id);
                        }
                        else
                        {
                            // Validation has already confirmed this text parses, so the TryParse
                            // result is not checked again.
                            Decimal.TryParse(tbQuantity.Text, out sc_item_qty);
                            StoreUtils.UpdateProductToCart(sc_item_qty, sc_item_id);
                        }
                    }
                }
            }
            // Runs whether or not anything was saved, reloading rows and totals from the stored
            // order.
            bindData();
        }

        protected string ReturnCurrency()
        {
            return StoreUtils.ReturnCurrency();
        }
        #endregion
    }
}
