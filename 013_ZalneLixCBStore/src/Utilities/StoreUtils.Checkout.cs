using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Xml.Serialization;
using DotNetNuke.Security.Roles;
using ZalneLix.ContentBuilder.Config;
using ZalneLix.ContentBuilder.LINQ;
using ZalneLix.ContentBuilder.Utilities;

namespace ZalneLix.CB.Store.Utilities
{
    /// <summary>
    /// The checkout steps on the order: customer and user, addresses, shipping, payment, status,
    /// totals; and the store's settings files and order log.
    /// </summary>
    public abstract partial class StoreUtils
    {
        #region Customers and addresses

        /// <summary>The customer number of the portal user, or -1.</summary>
        public static int GetCustomerByUser(int userId)
        {
            using (var db = store())
                return db.ZalneLix_CB_CustomersUsers.Where(c => c.UserId == userId).Select(c => (int?)c.CustomerId).FirstOrDefault() ?? -1;
        }

        public static void AddCustomerUserReference(int customerId, int userId)
        {
            using (var db = store())
            {
                if (db.ZalneLix_CB_CustomersUsers.Any(c => c.CustomerId == customerId && c.UserId == userId))
                    return;
                db.ZalneLix_CB_CustomersUsers.InsertOnSubmit(new ZalneLix_CB_CustomersUser { CustomerId = customerId, UserId = userId });
                db.SubmitChanges();
            }
        }

        /// <summary>Moves the order, and the addresses given for it, from one customer to another.</summary>
        public static void SetNewCustomerOrder(int oldCustomerId, int newCustomerId, int orderId)
        {
            using (var db = store())
            {
                foreach (var order in db.ZalneLix_CB_Orders.Where(o => o.OrderID == orderId && o.CustomerId == oldCustomerId))
                    order.CustomerId = newCustomerId;
                foreach (var address in db.ZalneLix_CB_StoreAddresses.Where(a => a.CustomerId == oldCustomerId))
                    address.CustomerId = newCustomerId;
                db.SubmitChanges();
            }
        }

        public static StoreAddress GetAddressByID(int addressId)
        {
            using (var db = store())
                return toAddress(db.ZalneLix_CB_StoreAddresses.SingleOrDefault(a => a.AddressId == addressId));
        }

        /// <summary>The customer's address with the same fields, or null.</summary>
        public static StoreAddress FindAddress(StoreAddress a)
        {
            using (var db = store())
                return toAddress(db.ZalneLix_CB_StoreAddresses.FirstOrDefault(d => d.CustomerId == a.CustomerID
                    && d.FirstName == a.FirstName && d.LastName == a.LastName && d.Email == a.Email && d.PhoneNumber == a.PhoneNumber
                    && d.Fax == a.FaxNumber && d.Company == a.Company && d.Address1 == a.Address1 && d.Address2 == a.Address2
                    && d.City == a.City && d.ZipPostalCode == a.ZipPostalCode && d.StateProvince == a.StateProvince && d.Country == a.Country));
        }

        public static int AddNewAddress(StoreAddress a)
        {
            var row = new ZalneLix_CB_StoreAddress
            {
                CustomerId = a.CustomerID, FirstName = a.FirstName, LastName = a.LastName, Email = a.Email, PhoneNumber = a.PhoneNumber,
                Fax = a.FaxNumber, Company = a.Company, Address1 = a.Address1, Address2 = a.Address2, City = a.City,
                ZipPostalCode = a.ZipPostalCode, StateProvince = a.StateProvince, Country = a.Country
            };
            using (var db = store())
            {
                db.ZalneLix_CB_StoreAddresses.InsertOnSubmit(row);
                db.SubmitChanges();
            }
            return row.AddressId;
        }

        private static StoreAddress toAddress(ZalneLix_CB_StoreAddress d)
        {
            if (d == null)
                return null;
            return new StoreAddress
            {
                AddressID = d.AddressId, CustomerID = d.CustomerId, FirstName = d.FirstName, LastName = d.LastName, Email = d.Email,
                PhoneNumber = d.PhoneNumber, FaxNumber = d.Fax, Company = d.Company, Address1 = d.Address1, Address2 = d.Address2,
                City = d.City, ZipPostalCode = d.ZipPostalCode, StateProvince = d.StateProvince, Country = d.Country
            };
        }

        /// <summary>
        /// The address fields the required-fields setting marks: the setting holds "1" or "0" for
        /// each position of the store's field list (see RequiredAddressFields).
        /// </summary>
        public static List<string> GetRequiredAddressFields(string setting)
        {
            string[] fields = StoreConsts._c_StoreRequiredFieldsList.Split('|');
            string[] flags = (setting ?? "").Split('|');
            var required = new List<string>();
            for (int i = 0; i < fields.Length && i < flags.Length; i++)
                if (fields[i] != "" && flags[i] == "1")
                    required.Add(fields[i]);
            return required;
        }

        #endregion

        #region Order steps

        public static void SetOrderShippingAddres(int orderId, int addressId)
        {
            updateOrder(orderId, o => o.ShippingAddressId = addressId);
        }

        public static void SetOrderBillingAddres(int orderId, int addressId)
        {
            updateOrder(orderId, o => o.BillingAddressId = addressId);
        }

        /// <summary>The store's shipping methods, by name as the settings list them.</summary>
        public static List<ShippingOption> GetShippingOptions()
        {
            using (var db = store())
                return db.ZalneLix_CB_ShippingMethods.OrderBy(s => s.ShippingMethodName).AsEnumerable().Select(toShippingOption).ToList();
        }

        public static ShippingOption GetShippingOptionById(int shippingMethodId)
        {
            using (var db = store())
                return db.ZalneLix_CB_ShippingMethods.Where(s => s.ShippingMethodId == shippingMethodId).AsEnumerable().Select(toShippingOption).SingleOrDefault();
        }

        private static ShippingOption toShippingOption(ZalneLix_CB_ShippingMethod s)
        {
            return new ShippingOption { ShippingMethodId = s.ShippingMethodId, ShippingMethodName = s.ShippingMethodName, ShippingMethodDescription = s.ShippingMethodDescription, Price = s.Price };
        }

        /// <summary>The shipping method and its price at the time of the order.</summary>
        public static void SetOrderShippingId(int orderId, int shippingMethodId, decimal price)
        {
            updateOrder(orderId, o => { o.ShippingMethodId = shippingMethodId; o.ShippingMethodPrice = price; });
        }

        /// <summary>
        /// The order's payment method, with the card's data for a card payment: of the number only the
        /// last four digits are kept, and the security code not at all.
        /// </summary>
        public static void SetOrderPayment(int orderId, PaymentMethodInfo info)
        {
            using (var db = store())
            {
                var payment = db.ZalneLix_CB_OrderPayments.FirstOrDefault(p => p.OrderId == orderId);
                if (payment == null)
                    db.ZalneLix_CB_OrderPayments.InsertOnSubmit(payment = new ZalneLix_CB_OrderPayment { OrderId = orderId });
                payment.IsCreditCardPayment = info.IsCreditCardPayment;
                payment.IsPayPalPayment = info.IsPayPalPayment;
                payment.IsCashOnDeliveryPayment = info.IsCashOnDeliveryPayment;
                payment.CreditCardName = info.CreditCardName;
                payment.CreditCardNumber = info.CreditCardNumber == null || info.CreditCardNumber.Length <= 4 ? info.CreditCardNumber
                    : new string('*', info.CreditCardNumber.Length - 4) + info.CreditCardNumber.Substring(info.CreditCardNumber.Length - 4);
                payment.CreditCardExpireYear = info.CreditCardExpireYear;
                payment.CreditCardExpireMonth = info.CreditCardExpireMonth;
                payment.CreditCardCVV2 = null;
                db.SubmitChanges();
            }
        }

        public static void SetOrderConfirmed(int orderId)
        {
            updateOrder(orderId, o => o.IsConfirmed = true);
        }

        /// <summary>The buyer went to pay: the order has no payment date until the payment is confirmed.</summary>
        public static void SetOrderPaymentPending(int orderId)
        {
            updateOrder(orderId, o => o.PaymentDate = null);
            writeOrderLog(orderId, "Payment pending", null, null);
        }

        /// <summary>The order is paid now; the payment service's message goes to the order's log.</summary>
        public static void SetOrderPaymentCompleted(int orderId, string paymentDetails)
        {
            updateOrder(orderId, o => o.PaymentDate = DateTime.Now);
            writeOrderLog(orderId, "Payment completed", null, l => l.PayPalStream = paymentDetails);
        }

        public static void SetOrderAccepted(int orderId)
        {
            updateOrder(orderId, o => o.Accepted = true);
        }

        public static void SetOrdertxn_id(int orderId, string txnId)
        {
            updateOrder(orderId, o => o.txn_id = txnId);
        }

        public static void SetOrderStatus(int orderId, int statusId)
        {
            updateOrder(orderId, o => o.StatusId = statusId);
            using (var db = store())
                writeOrderLog(orderId, "Status changed", db.ZalneLix_CB_OrderStatus.SingleOrDefault(s => s.StatusId == statusId), null);
        }

        private static void updateOrder(int orderId, Action<ZalneLix_CB_Order> change)
        {
            using (var db = store())
            {
                change(db.ZalneLix_CB_Orders.Single(o => o.OrderID == orderId));
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// Gives the buyer the roles of the products and options bought, each for its number of
        /// months ('M') or years ('Y'), and the portal's default store role (store settings).
        /// </summary>
        public static void AddUserToRolesFromOrderPositions(int orderId, int userId, int portalId)
        {
            var roles = new RoleController();
            using (var db = store())
                foreach (var line in db.ZalneLix_CB_ShoppingCarts.Where(c => c.OrderId == orderId).ToList())
                {
                    foreach (var role in db.ZalneLix_CB_ProductRoles.Where(r => r.PostId == line.PostId).ToList())
                        roles.AddUserRole(portalId, userId, role.RoleId, roleExpiry(role.MonthYear, role.NumberOfMonthYear));
                    foreach (var role in db.ZalneLix_CB_ProductOptionRoles.Where(r => r.OptionId == line.OptionId).ToList())
                        roles.AddUserRole(portalId, userId, role.RoleId, roleExpiry(role.MonthYear, role.NumberOfMonthYear));
                }
            string config = HttpRuntime.AppDomainAppPath + StoreConsts._c_StoreConfigDirectory + "PortalStoreConfig_" + portalId + ".xml";
            if (File.Exists(config))
                roles.AddUserRole(portalId, userId, ((PortalStoreConfig)Deserialize(config, new PortalStoreConfig())).DefaultStoreRoleId, DateTime.MaxValue);
        }

        private static DateTime roleExpiry(char monthYear, int number)
        {
            return char.ToUpperInvariant(monthYear) == 'Y' ? DateTime.Now.AddYears(number) : DateTime.Now.AddMonths(number);
        }

        #endregion

        #region Totals and currency

        /// <summary>
        /// The order's goods (quantity times price), its shipping price, the tax on the goods at the
        /// store's tax percent, and the total of the three. Callers take the tax off the total when
        /// the store does not add tax.
        /// </summary>
        public static void GetOrderSummary(int orderId, out decimal subTotal, out decimal shipping, out decimal total, out decimal totalTax, out decimal taxPercent)
        {
            using (var db = store())
            {
                subTotal = db.ZalneLix_CB_ShoppingCarts.Where(c => c.OrderId == orderId).Sum(c => (decimal?)(c.Quantity * c.Price)) ?? 0;
                shipping = db.ZalneLix_CB_Orders.Where(o => o.OrderID == orderId).Select(o => (decimal?)o.ShippingMethodPrice).SingleOrDefault() ?? 0;
            }
            decimal.TryParse(CBSettings.GetSettingValue(StoreConsts._c_StoreSettTax), NumberStyles.Number, CultureInfo.InvariantCulture, out taxPercent);
            CalculateOrderTotals(subTotal, shipping, taxPercent, out total, out totalTax);
        }

        /// <summary>Tax is on the goods only, rounded to cents; the total is goods, shipping and tax.</summary>
        public static void CalculateOrderTotals(decimal subTotal, decimal shipping, decimal taxPercent, out decimal total, out decimal totalTax)
        {
            totalTax = Math.Round(subTotal * taxPercent / 100, 2);
            total = subTotal + shipping + totalTax;
        }

        /// <summary>
        /// The store's currency symbol, kept for the session as the product list keeps it ("USD"
        /// shown as "$").
        /// </summary>
        public static string ReturnCurrency()
        {
            var session = HttpContext.Current.Session;
            if (session[StoreConsts._c_StoreSettCurrency] == null)
            {
                string currency = CBSettings.GetSettingValue(StoreConsts._c_StoreSettCurrency);
                session[StoreConsts._c_StoreSettCurrency] = currency.ToUpper() == "USD" ? "$" : currency;
            }
            return session[StoreConsts._c_StoreSettCurrency].ToString();
        }

        public static string ReturnAmountWithCurrency(decimal amount)
        {
            return ReturnCurrency() + string.Format("{0:0.00}", amount);
        }

        #endregion

        #region Files and page scripts

        public static void Serialize(string file, object o)
        {
            var serializer = new XmlSerializer(o.GetType());
            using (var writer = File.CreateText(file))
                serializer.Serialize(writer, o);
        }

        /// <summary>Adds an entry to the order's log (OrdersLog/bounty{orderId}.xml, shown by OrderEdit).</summary>
        private static void writeOrderLog(int orderId, string text, ZalneLix_CB_OrderStatus status, Action<OrderLog> change)
        {
            string folder = HttpRuntime.AppDomainAppPath + StoreConsts._c_StoreOrdersLogDirectory;
            Directory.CreateDirectory(folder);
            string file = folder + "bounty" + orderId + ".xml";
            OrderLog log = File.Exists(file) ? (OrderLog)Deserialize(file, new OrderLog()) : new OrderLog { OrderId = orderId, Log = new LogItem[0] };
            var item = new LogItem { Log = text, LogItemDateCreated = DateTime.Now, StatusId = status == null ? 0 : status.StatusId, StatusName = status == null ? "" : status.StatusName };
            log.Log = (log.Log ?? new LogItem[0]).Concat(new[] { item }).ToArray();
            if (change != null)
                change(log);
            Serialize(file, log);
        }

        /// <summary>The scripts the store's pages use: the host's jQuery.</summary>
        public static void SetPagesScripts(Page page)
        {
            DotNetNuke.Framework.jQuery.RequestRegistration();
        }

        /// <summary>The store's stylesheet (module.css, with the checkout step styles) in the page's head, once.</summary>
        public static void SetModuleScripts(Control module)
        {
            if (module.Page.Header == null || module.Page.Header.FindControl("StoreCss") != null)
                return;
            var link = new HtmlLink { ID = "StoreCss", Href = module.ResolveUrl("~/DesktopModules/ZalneLix.CB.Store/module.css") };
            link.Attributes["rel"] = "stylesheet";
            link.Attributes["type"] = "text/css";
            module.Page.Header.Controls.Add(link);
        }

        #endregion
    }
}
