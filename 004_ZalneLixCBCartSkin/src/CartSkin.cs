/*
 * Writes a small cart box into a DotNetNuke page: if the session holds a store customer id, it
 * renders a div with a link to the shopping cart view, otherwise a div with the empty-cart text.
 * Render sends only the string from returnHtml. The link points to the store module's page when
 * one is found for the portal and it is not this module. The three string properties supply the
 * text and CSS class.
 */
using System;
using System.Web.UI;

using DotNetNuke.Entities.Modules;

using ZalneLix.CB.Store.Utilities;

namespace ZalneLix.CB.CartSkin {
    /// <summary>
    /// It can be added as a skin component to include the cart on a skin
    /// </summary>
    public class CartSkin : PortalModuleBase
    {
        public string CartEmpty { get; set; }
        public string CartLoaded { get; set; }
        public string CssClass { get; set; }

        public CartSkin()
        {
            // Defaults that stay in use unless a value is assigned after construction.
            CartEmpty = "Your Shopping Cart Is Empty";
            CartLoaded = "View Cart";
            CssClass = "cbCart";
        }

        private void page_Load( object sender, EventArgs e ) {
        }

        #region Web Form Designer generated code
        override protected void OnInit( EventArgs e ) {
            base.OnInit(e);
            InitializeComponent();
        }

        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.Load += new System.EventHandler( this.page_Load );
        }

        /// <summary>
        /// Base rendering is not called, so only this markup reaches the writer.
        /// </summary>
        protected override void Render(HtmlTextWriter writer) {
            writer.Write(returnHtml());
        }

        private string returnHtml()
        {
            // Only whether the key exists matters; its value is never read.
            if (Session[StoreConsts._c_StoreCustomerId] != null)
            {
                return getCartHtml();
            }

            return getEmptyCartHtml();
        }

        private string getCartHtml()
        {
            string  markup = "<div class=\"{0}\"><a href=\"{1}\">{2}</a></div>";

            // get new store module id to link to see this module
            DotNetNuke.Entities.Modules.ModuleController mc = new DotNetNuke.Entities.Modules.ModuleController();
            // Null when the portal has no module with this definition; the link then keeps the
            // current page and this module's id.
            DotNetNuke.Entities.Modules.ModuleInfo mi = mc.GetModuleByDefinition(PortalId, "ZalneLix.CB.Store");
            int mid = -1;
            string url;
            // generate url for link to cart
            if (!DotNetNuke.Entities.Host.Host.UseFriendlyUrls)
            {
                // Without friendly URLs the parameter is passed as one "mid=N" string; with them,
                // as a separate name and value.
                url = DotNetNuke.Common.Globals.NavigateURL(StoreConsts._c_StoreShoppingCart, new string[] { "mid=" + ModuleId });
            }
            else
            {
                url = DotNetNuke.Common.Globals.NavigateURL(StoreConsts._c_StoreShoppingCart, new string[] { "mid", ModuleId.ToString() });
            }
            // When the found module is this one, the URL built above already targets it.
            if (mi != null && mi.ModuleID != ModuleId)
            {
                mid = mi.ModuleID;
                if (!DotNetNuke.Entities.Host.Host.UseFriendlyUrls)
                {
                    // Example: a store module 412 on tab 57 gives a cart link on tab 57 with mid
                    // 412.
                    url = DotNetNuke.Common.Globals.NavigateURL(mi.TabID, StoreConsts._c_StoreShoppingCart, new string[] { "mid=" + (mid != -1?mid.ToString():ModuleId.ToString()) });
                }
                else
                {
                    url = DotNetNuke.Common.Globals.NavigateURL(mi.TabID, StoreConsts._c_StoreShoppingCart, new string[] { "mid", (mid != -1?mid.ToString():ModuleId.ToString()) });
                }

            }
            // set inner content of html
            markup = string.Format(markup, CssClass, url, CartLoaded);

            return markup;
        }

        private string getEmptyCartHtml()
        {
            return string.Format("<div class=\"{0}\">{1}</div>",CssClass, CartEmpty);
        }

        #endregion
    }
}
