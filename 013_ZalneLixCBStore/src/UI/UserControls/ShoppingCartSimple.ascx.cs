/*
 * Shows a compact cart summary for the current visitor. On each Load, page_Load localizes the
 * label and button text and then picks one of two panels from session state. bindData fills the
 * order total and product count for the order id kept in session. ReLoad lets a host page run the
 * same refresh on demand. The view button redirects to the ShoppingCart control, either of this
 * module or of another store module found in the portal, and OnInit wires both the Load and Click
 * handlers.
 */
using System;

namespace ZalneLix.CB.Store.UI.UserControls
{
    public class ShoppingCartSimple : DotNetNuke.Entities.Modules.PortalModuleBase
    {
        protected System.Web.UI.WebControls.Panel _pnlEmptyCart;
        protected System.Web.UI.WebControls.Panel _pnlShoppingCart;
        protected System.Web.UI.WebControls.Label _lblEmptyCart;
        protected System.Web.UI.WebControls.Label _lblTotalOrders;
        protected System.Web.UI.WebControls.Label _lblTotalProducts;
        protected System.Web.UI.WebControls.Button _btnViewShoppingCart;

        #region "Event handlers"
        /// <summary>
        /// Page_load event handler, this is the main event handler
        /// </summary>
        private void page_Load(object sender, System.EventArgs e)
        {
            try
            {
                _lblEmptyCart.Text = DotNetNuke.Services.Localization.Localization.GetString("_lblEmptyCart", this.LocalResourceFile);
                _btnViewShoppingCart.Text = DotNetNuke.Services.Localization.Localization.GetString("_btnViewShoppingCart", this.LocalResourceFile);


                // Only the customer id in session decides which panel shows; with no customer id
                // the cart counts as empty and no order is read.
                if (Session[Utilities.StoreConsts._c_StoreCustomerId] == null)
                {
                    //  non identified user empty cart        
                    _pnlEmptyCart.Visible = true;
                    _pnlShoppingCart.Visible = false;
                }
                else
                {
                    _pnlEmptyCart.Visible = false;
                    _pnlShoppingCart.Visible = true;
                    bindData();
                }

            }
            catch (System.Exception exc)
            {
                //Module failed to load
                DotNetNuke.Services.Exceptions.Exceptions.ProcessModuleLoadException(this, exc);
            }
        }

        /// <summary>
        /// Runs the whole Load logic again, including localization and the panel choice, so the
        /// summary reflects session changes made later in the same request.
        /// </summary>
        public void ReLoad()
        {
            page_Load(this, new EventArgs());            
        }

        private void bindData()
        {
            // Convert.ToInt32 turns a missing session entry into 0, so the totals are then
            // requested for order id 0.
            int orderId = Convert.ToInt32(Session[Utilities.StoreConsts._c_StoreOrderId]);

            // The currency value from session is put in front of the total formatted with two
            // decimals, e.g. currency "EUR " and total 12.5 give "EUR 12.50"; a missing currency
            // just leaves the number.
            _lblTotalOrders.Text = Session[Utilities.StoreConsts._c_StoreSettCurrency]
                + String.Format("{0:0.00}", Utilities.StoreUtils.GetSummaryOfShoppingCart(orderId));
            _lblTotalProducts.Text = Utilities.StoreUtils.GetNumberOfProducts(orderId).ToString();
        }

        #endregion

        #region Optional Interfaces

        #region IPortable Members
        public string ExportModule(int moduleID)
        {
            return null;
        }

        public void ImportModule(int moduleID, string content, string version, int userId)
        {
        }

        #endregion

        #region  ISearchable Members

        public DotNetNuke.Services.Search.SearchItemInfoCollection GetSearchItems(DotNetNuke.Entities.Modules.ModuleInfo modInfo)
        {
            return null;
        }

        #endregion
        #endregion

        #region Web Form Designer generated code
        /// <summary>
        ///	This call is required by the ASP.NET Web Form Designer.
        /// </summary>
        private void initializeComponent()
        {
            // page_Load and the button click run only through these subscriptions, made once from
            // OnInit.
            this.Load += new System.EventHandler(this.page_Load);
            this._btnViewShoppingCart.Click += new System.EventHandler(this.btnViewShoppingCart_Click);
        }

        private void btnViewShoppingCart_Click(object sender, System.EventArgs e)
        {

            // Looks up a module of the store definition in this portal to decide which tab and
            // module id the cart link targets.
            DotNetNuke.Entities.Modules.ModuleController moduleController = new DotNetNuke.Entities.Modules.ModuleController();
            DotNetNuke.Entities.Modules.ModuleInfo moduleInfo = moduleController.GetModuleByDefinition(PortalId, "ZalneLix.CB.Store");
            int _curModuleId = -1;
            // Default target is the ShoppingCart control of this module on the current tab; with
            // friendly URLs "mid" and the id go as separate parameters, otherwise as one
            // "mid=<id>" pair.
            string url =
                DotNetNuke.Entities.Host.Host.UseFriendlyUrls
                ? DotNetNuke.Common.Globals.NavigateURL(Utilities.StoreConsts._c_StoreShoppingCart, "mid", ModuleId.ToString())
                : DotNetNuke.Common.Globals.NavigateURL(Utilities.StoreConsts._c_StoreShoppingCart, "mid=" + ModuleId);

            if (moduleInfo != null)
            {
                // The link switches to the found module's tab and id only when it is a different
                // module; if it is this module, the default URL stays.
                if(moduleInfo.ModuleID != this.ModuleId)
                {
                    _curModuleId = moduleInfo.ModuleID;
                    url =  DotNetNuke.Entities.Host.Host.UseFriendlyUrls
                        ? DotNetNuke.Common.Globals.NavigateURL(moduleInfo.TabID, Utilities.StoreConsts._c_StoreShoppingCart, "mid", _curModuleId != -1 ? _curModuleId.ToString() : this.ModuleId.ToString())
                        : DotNetNuke.Common.Globals.NavigateURL(moduleInfo.TabID, Utilities.StoreConsts._c_StoreShoppingCart, "mid=" + (_curModuleId != -1 ? _curModuleId.ToString() : this.ModuleId.ToString()));
                }
            }
            
            // Passing true ends the response after the redirect, so no code after this runs.
            Response.Redirect(url, true);
        }

        protected override void OnInit(EventArgs e)
        {
            // Handlers are attached after base.OnInit and before Load fires, so page_Load runs on
            // this request's Load.
            base.OnInit(e);
            initializeComponent();

            
        }
        #endregion
    }

}
