/*
 * Shows the outcome of a store checkout in a DotNetNuke module. OnInit attaches page_Load to the
 * Load event. It then points the order progress control at this module's configuration with its
 * complete step active, and registers page and module scripts. On the first request only,
 * page_Load reads the "item" query value and fills two literals: a success message with the
 * completed order number from session, or a warning with the pending order number.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Security;

using DotNetNuke.Services.Localization;
using DotNetNuke.Services.Search;
using DotNetNuke.Services.Exceptions;
using System.Xml.Serialization;
using DotNetNuke.UI.Skins.Controls;
using DotNetNuke.Entities.Modules.Actions;
using System.Web.UI.WebControls.WebParts;

using ZalneLix.ContentBuilder;
using ZalneLix.ContentBuilder.LINQ;
using ZalneLix.ContentBuilder.Utilities;
using ZalneLix.CB.ComponentArt;
using ZalneLix.CB.ComponentArt.Web.UI;
using ZalneLix.CB.Store.Utilities;
using DotNetNuke.Common;
using ZalneLix.CB.Store.UI.UserControls;


namespace ZalneLix.CB.Store.UI {
    public class OrderComplete : PortalModuleBase {

        protected OrderProgressControl _ctlOrderProgressControl;
        protected System.Web.UI.WebControls.Literal _litConfirm;
        protected System.Web.UI.WebControls.Literal _litThanks;

        protected void page_Load(object sender, EventArgs e) {

            string strReturnPayPalResult = Request.QueryString["PayPalExit"];             

            if (!Page.IsPostBack) {
                
                // Only the exact, case-sensitive value "success" counts; a missing or different
                // value takes the warning branch.
                if (Request.QueryString["item"] == "success")
                {
                   
                    // Convert.ToInt32 turns a missing session entry (null) into 0, so the message
                    // would then show order number 0.
                    _litConfirm.Text = string.Format("Your order has been successfully processed!<br />Order number: {0} <br/> Click here for order details.<br/>",
                        Convert.ToInt32(Session[StoreConsts._c_StoreCompletedOrderId]));

                    _litThanks.Text = "THANK YOU";
                }
                else
                {
                    // Reads a different session key than the success branch: the order still in
                    // progress rather than the completed one.
                    _litConfirm.Text = string.Format("Your order payment has been cancelled or not properly processed!<br />Order number: {0} <br/>" ,
                        Convert.ToInt32(Session[StoreConsts._c_StoreOrderId]));
                    _litThanks.Text = "WARNING"; 
                }
            }
        }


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

        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {

            this.Load += new System.EventHandler(this.page_Load);

        }

        override protected void OnInit(EventArgs e) {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            // InitializeComponent runs before this so the Load handler is attached before the base
            // init; the progress control settings are applied after the base call.
            base.OnInit(e);

            _ctlOrderProgressControl.ModuleConfiguration = ModuleConfiguration;
            _ctlOrderProgressControl.ActiveComplete = true;

            //regsiter orders scripts
            StoreUtils.SetPagesScripts(Page);
            StoreUtils.SetModuleScripts(this);            
        }

    } 

}
