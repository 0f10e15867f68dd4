/*
 * Shows one order with its cart lines, price summary, transaction id and an XML log transformed by
 * XSL, and lets staff change the order's status. The order id comes from the request. When an item
 * parameter is present, the control acts as a customer's read-only view: it resets the id to -1
 * unless the order belongs to the current user and hides the editing controls. Saving a status
 * whose row has Sequence 3 also accepts the order, grants the customer's roles, generates license
 * keys for each ordered product and mails them. Status-change notifications go out on save, or on
 * demand from a separate link.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Linq;
using System.IO;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.Linq;

using ZalneLix.CB.Store.Utilities;

using DotNetNuke;
using DotNetNuke.Common;
using DotNetNuke.Security;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Modules.Actions;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Framework;
using DotNetNuke.Entities.Users;

using ZalneLix.ContentBuilder;
using ZalneLix.ContentBuilder.LINQ;
using ZalneLix.ContentBuilder.Utilities;
using System.Transactions;
using ZalneLix.ContentBuilder.SCSTools;


namespace ZalneLix.CB.Store.UI
{
    public class OrderEdit : PortalModuleBase
    {
        #region Controls

        protected Label _lblOrderId;
        protected Repeater _rptShoppingCart;
        protected Panel _pnlCart;
        protected Label _lblSubTotalAmount;
        protected Label _lblShippingAmount;
        protected Label _lblTotalTaxAmount;
        protected Label _lblTotalAmount;
        protected Label _lblTaxPercentValue;
        protected DropDownList _ddlCurrentStatus;
        protected LinkButton _lnkUpdate;
        protected LinkButton _lnkCancel;
        protected Panel _pnlEdit;
        protected Label _lblTxnId;
        protected Label _lblOrderLog;
        protected LinkButton _lnkSendEmail;

        #endregion

        #region Private Members

        /// <summary>
        /// Holds the order being shown. It is -1 until page_Load reads the request, and is set back
        /// to -1 when a customer asks for an order that is not theirs, so the later queries find no
        /// order.
        /// </summary>
        private int _itemId = -1;

        #endregion

        #region Base Method Implementations

        /// <summary>
        /// Page_Load runs when the control is loaded
        /// </summary>
        protected void page_Load(object sender, EventArgs e)
        {
            //available request data: OrderId
            if (Request[StoreConsts._c_OrderId] != null)
                _itemId = Convert.ToInt32(Request[StoreConsts._c_OrderId]);     //order id

            // The customer's read-only view (MyPurchases' OrderView) shows only an order of the user's own.
            if (Request["item"] != null && !StoreUtils.IsVisitorsOrder(StoreUtils.GetCustomerByUser(UserId), _itemId, UserId))
                _itemId = -1;

            // When no valid order was given, the label shows -1.
            _lblOrderId.Text = "OrderID: #" + _itemId;

            // The status list is bound before bindData so the order's status can be found and
            // selected in it. Both calls run only on the first load, which keeps the user's choice
            // across postbacks.
            if (!Page.IsPostBack)
            {
                bindOrderStatus();
                bindData();
            }

            // In the customer view these controls are hidden on every request, postbacks included,
            // and the cancel link becomes a plain return.
            if (Request["item"] != null)
            {
                _pnlEdit.Visible = false;
                _lnkUpdate.Visible = false;
                _lnkCancel.Text = "Return";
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

        /// <summary>
        /// Called from OnInit, so all handlers are attached before Load fires.
        /// </summary>
        private void initializeComponent()
        {
            this.Load += new System.EventHandler(this.page_Load);
            this._lnkUpdate.Click += new EventHandler(lnkUpdate_Click);
            this._lnkCancel.Click += new EventHandler(lnkCancel_Click);
            this._lnkSendEmail.Click += new EventHandler(_lnkSendEmail_Click);
        }

        /// <summary>
        /// Sends the status-changed notification for the status currently selected, without saving
        /// it. It uses the same arguments as lnkUpdate_Click: the signed-in user and that user's
        /// email.
        /// </summary>
        void _lnkSendEmail_Click(object sender, EventArgs e)
        {
            ZalneLix.CB.Store.Utilities.StoreNotifications.SendNotificationsStatusChanged(this.LocalResourceFile, this.UserInfo, this.UserInfo.Email, _itemId, Convert.ToInt32(_ddlCurrentStatus.SelectedValue));
        }

        /// <summary>
        /// Goes back to the default view of the current page.
        /// </summary>
        private void lnkCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect(Globals.NavigateURL());
        }

        /// <summary>
        /// An empty selection stops here. Otherwise the status is saved first, and the acceptance
        /// work below runs only for a Sequence 3 status. The notification and redirect at the end
        /// run for every saved status.
        /// </summary>
        private void lnkUpdate_Click(object sender, System.EventArgs e)
        {
            if (_ddlCurrentStatus.SelectedValue == "")
                return;

            //update the order status
            StoreUtils.SetOrderStatus(_itemId, Convert.ToInt32(_ddlCurrentStatus.SelectedValue));

            

            //check status and add roles to the authenticated user
            using (CBClassesDataContext dc = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
            {
                using (TransactionScope tr = new TransactionScope())
                {
                    // A row is found only if the selected status has Sequence 3. For any other
                    // status this yields null and only the plain status change applies.
                    ZalneLix_CB_OrderStatus status = (from ss in dc.ZalneLix_CB_OrderStatus
                                                       where ss.StatusId == Convert.ToInt32(_ddlCurrentStatus.SelectedValue) && ss.Sequence == 3
                                                       select ss).SingleOrDefault<ZalneLix_CB_OrderStatus>();

                    //if accept codes status
                    if (status != null)
                    {
                        var orderToUpdate = (from ss in dc.ZalneLix_CB_Orders
                                             where ss.OrderID == _itemId
                                             select ss).SingleOrDefault<ZalneLix_CB_Order>();
                        if (orderToUpdate != null)
                        {
                            // The customer row maps the order's CustomerId to a portal user. Roles
                            // and license keys go to that user, not to the staff member saving the
                            // change.
                            var customer = (from ss in dc.ZalneLix_CB_CustomersUsers
                                                where ss.CustomerId == orderToUpdate.CustomerId
                                                select ss).SingleOrDefault<ZalneLix_CB_CustomersUser>();

                            StoreUtils.SetOrderAccepted(_itemId);

                            StoreUtils.AddUserToRolesFromOrderPositions(_itemId, customer.UserId, this.PortalId);

                            //generate and send licenses
                            IDataReader dr = DataProvider.Instance().ZalneLix_CB_LM_GetProductsByOrder(_itemId);
                            // Each row is one ordered product, with ApplicationID, Quantity,
                            // DomainsNo and Title columns.
                            DataTable dt = Globals.ConvertDataReaderToDataTable(dr);

                            //do for every item
                            ArrayList orderLicenseKeys = new ArrayList();
                            // Collects one line per returned key across all products, so a single
                            // email carries every key.
                            string keyEmailNotification = string.Empty;
                            foreach (DataRow dritem in dt.Rows)
                            {
                                // orderLicenseKeys is replaced for each product, but its keys are
                                // appended to the text right after, so earlier keys are kept. Each
                                // product gets a fresh serial from GetSerialNumber, its quantity,
                                // the current time, the customer's user id and DomainsNo as Int16.
                                orderLicenseKeys = LicenseFusionTools.ProcessProductOrder(Convert.ToInt32(dritem["ApplicationID"]), LicenseFusionTools.GetSerialNumber(), Convert.ToInt32(dritem["Quantity"]), DateTime.Now, null, string.Empty, customer.UserId, false, Convert.ToInt16(dritem["DomainsNo"]));
                                foreach (string item in orderLicenseKeys)
                                {
                                    keyEmailNotification += string.Format("License key for {0} is: {1}\r\n", dritem["Title"], item);
                                }  
                            }        

                            //send message to customer with generated license key
                            UserInfo _user = DotNetNuke.Entities.Users.UserController.GetUserById(this.PortalId, customer.UserId);
                            // Mail goes out only when the user exists and at least one key was
                            // produced. The sender is the portal email taken from the current
                            // request's PortalSettings.
                            if (_user != null)
                            {
                                if (!string.IsNullOrEmpty(keyEmailNotification))
                                {
                                    PortalSettings _PortalSettings = (PortalSettings)HttpContext.Current.Items["PortalSettings"];
                                    DotNetNuke.Services.Mail.Mail.SendMail(_PortalSettings.Email, _user.Email, "", "Licenses", keyEmailNotification, "", "", "", "", "", "");
                                }
                            }
                        }
                    }
                }
            }

            ZalneLix.CB.Store.Utilities.StoreNotifications.SendNotificationsStatusChanged(this.LocalResourceFile, this.UserInfo, this.UserInfo.Email, _itemId, Convert.ToInt32(_ddlCurrentStatus.SelectedValue));

            Response.Redirect(Globals.NavigateURL());
        }

        /// <summary>
        /// This call is required by the Web Form Designer.
        /// </summary>
        /// <param name="e"></param>
        override protected void OnInit(EventArgs e)
        {
            base.OnInit(e);
            initializeComponent();
        }

        #endregion 

        /// <summary>
        /// Fills the cart repeater, summary labels, status selection, transaction id and order log
        /// for _itemId. With -1 or an unknown id the cart is empty and hidden, and no order row is
        /// found, so the status list keeps its default entry.
        /// </summary>
        private void bindData()
        {
            //data to retrieve...the same as order complete

            //#1 subtotals
            int orderId = _itemId;
            IDataReader dr = DataProvider.Instance().ZalneLix_CB_ShoppingCart_GetBy_OrderId(orderId);
            DataTable dt = Globals.ConvertDataReaderToDataTable(dr);
            _rptShoppingCart.DataSource = dt;
            _rptShoppingCart.DataBind();

            _pnlCart.Visible = dt.Rows.Count > 0;

            bindOrderSummary();

            using (CBClassesDataContext dc = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
            {
                var Order = (from s in dc.ZalneLix_CB_Orders
                             where s.OrderID == _itemId
                             select s).SingleOrDefault<ZalneLix_CB_Order>();

                if (Order != null)
                {
                    // Matches the order's StatusId against the values bound in bindOrderStatus. A
                    // status missing from the list leaves the selection unchanged.
                    var selectedItem = _ddlCurrentStatus.Items.FindByValue(Order.StatusId.ToString());
                    if (selectedItem != null)
                    {
                        selectedItem.Selected = true;
                    }
                   
                   _lblTxnId.Text = Order.txn_id;
                }
            }
            
            //order log xml file
            string ordersLogDirectory = HttpRuntime.AppDomainAppPath + StoreConsts._c_StoreOrdersLogDirectory;
            // The log directory is created when absent, even if no log file exists yet.
            if (!Directory.Exists(ordersLogDirectory))
                Directory.CreateDirectory(ordersLogDirectory);

            // The file name is a fixed prefix plus the order id, so order 42 reads the file ending
            // in 42.xml. Its XML is transformed with the store's XSL file, and the resulting
            // markup is placed in the label.
            string logFilePath = ordersLogDirectory + "bounty" + orderId + ".xml";
            string logXSLFilePath = HttpRuntime.AppDomainAppPath + StoreConsts._c_StoreOrdersLogXslFile;

            if (File.Exists(logFilePath))
            {
                StreamReader s = new StreamReader(logFilePath);
                SCSToolXML scsHLog = new SCSToolXML();
                scsHLog.LoadXML(s.ReadToEnd());
                s.Close();

                scsHLog.LoadXSL(logXSLFilePath);
                _lblOrderLog.Text = scsHLog.Transformation();
            }
        }

        /// <summary>
        /// The tax rate is shown by the {0:0} format rounded to a whole number, so 20.4 shows as
        /// 20. The four amounts are formatted with the store currency.
        /// </summary>
        private void bindOrderSummary()
        {
            int orderId = _itemId;
            decimal PriceSubTotal, PriceShippingAndHandling, PriceTotal, TotalTax, taxRateValue;

            StoreUtils.GetOrderSummary(orderId, out PriceSubTotal, out PriceShippingAndHandling, out PriceTotal, out TotalTax, out taxRateValue);

            _lblSubTotalAmount.Text = StoreUtils.ReturnAmountWithCurrency(PriceSubTotal);
            _lblShippingAmount.Text = StoreUtils.ReturnAmountWithCurrency(PriceShippingAndHandling);
            _lblTotalTaxAmount.Text = StoreUtils.ReturnAmountWithCurrency(TotalTax);

            _lblTotalAmount.Text = StoreUtils.ReturnAmountWithCurrency(PriceTotal);
            _lblTaxPercentValue.Text = string.Format("{0:0}", taxRateValue);
        }

        protected string ReturnCurrency()
        {
            return StoreUtils.ReturnCurrency();
        }

        /// <summary>
        /// The value is treated as a physical file path. When it is null or no file exists there,
        /// the store's no-image picture is used instead, and either path is turned into a URL by
        /// getVirtualPath.
        /// </summary>
        protected string GetProductImageUrl(object imagePath)
        {
            if (imagePath == null)
                return getVirtualPath(@"/DesktopModules/ZalneLix.CB.Store/UI/images/noimage.jpg");
            else if (!File.Exists(imagePath.ToString()))
                return getVirtualPath(@"/DesktopModules/ZalneLix.CB.Store/UI/images/noimage.jpg");

            return getVirtualPath(imagePath.ToString());
        }

        /// <summary>
        /// Links to the module found with the FullView definition in this portal, passing ArticleID
        /// and this module's id, or returns an empty string when no such module exists. With
        /// friendly URLs, keys and values are separate array items; without them each item is a
        /// key=value pair.
        /// </summary>
        protected string GetProductURL(object postId)
        {
            ModuleController controller = new ModuleController();
            ModuleInfo fullViewModule = controller.GetModuleByDefinition(this.PortalId, "ZalneLix.CB.FullView");

            if (fullViewModule != null)
            {
                if (DotNetNuke.Entities.Host.Host.UseFriendlyUrls)
                    return Globals.NavigateURL(fullViewModule.TabID, "", new string[] { "ArticleID", postId.ToString(), ZalneLix.ContentBuilder.Consts.C_CB_MODULE_ID, this.ModuleId.ToString() });

                return Globals.NavigateURL(fullViewModule.TabID, "", new string[] { "ArticleID=" + postId.ToString(), ZalneLix.ContentBuilder.Consts.C_CB_MODULE_ID + "=" + this.ModuleId.ToString() });
            }

            return "";
        }

        /// <summary>
        /// Line total with two decimals: a sale price of 19.99 and a quantity of 3 give 59.97.
        /// </summary>
        protected string GetShoppingCartItemSubTotalString(object salePrice, object qty)
        {
            return string.Format("{0:0.00}", (Convert.ToDecimal(salePrice) * Convert.ToDecimal(qty)));
        }

        /// <summary>
        /// Removes the application's physical root from the path, turns backslashes into slashes
        /// and prefixes the portal alias. With root C:\site\ the path C:\site\images\a.jpg becomes
        /// the alias followed by /images/a.jpg.
        /// </summary>
        private string getVirtualPath(string physicalPath)
        {
            if (string.IsNullOrEmpty(physicalPath))
                return "";

            string rootPath = Server.MapPath("~/");

            physicalPath = physicalPath.Replace(rootPath, "");
            physicalPath = physicalPath.Replace(@"\", "/");

            return "http://" + PortalSettings.PortalAlias.HTTPAlias + "/" + physicalPath;
        }

        /// <summary>
        /// Lists statuses ordered by Sequence, showing StatusName with StatusId as the value.
        /// DataBind runs inside the using block because the query is only executed when it is
        /// enumerated, while the data context is still open.
        /// </summary>
        private void bindOrderStatus()
        {
            using (CBClassesDataContext dc = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
            {
                var orderStatus = from status in dc.ZalneLix_CB_OrderStatus
                                  orderby status.Sequence
                                  select status;

                _ddlCurrentStatus.DataSource = orderStatus;
                _ddlCurrentStatus.DataTextField = "StatusName";
                _ddlCurrentStatus.DataValueField = "StatusId";
                _ddlCurrentStatus.DataBind();
            }
        }
    }
}
