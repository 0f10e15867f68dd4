using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Xml.Serialization;
using DotNetNuke.Common.Utilities;
using ZalneLix.ContentBuilder.LINQ;
using ZalneLix.ContentBuilder.Utilities;

namespace ZalneLix.CB.Store.Utilities
{
    /// <summary>
    /// The cart: a visitor becomes a customer, gets an open order, and products go into the
    /// order as cart lines.
    /// </summary>
    public abstract partial class StoreUtils
    {
        /// <summary>The next customer id: one past the highest used by an order or a user.</summary>
        public static int ReturnNextCustomerId()
        {
            using (var db = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
                return Math.Max(db.ZalneLix_CB_Orders.Max(o => (int?)o.CustomerId) ?? 0,
                                db.ZalneLix_CB_CustomersUsers.Max(c => (int?)c.CustomerId) ?? 0) + 1;
        }

        /// <summary>
        /// Opens an order for the customer (not yet confirmed: no status) and starts its log
        /// with the visitor's address and user name. Returns the new order id.
        /// </summary>
        public static int AddNewOrder(int customerId, string userHostAddress, string userName, bool isConfirmed)
        {
            var order = new ZalneLix_CB_Order { CustomerId = customerId };
            using (var db = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
            {
                db.ZalneLix_CB_Orders.InsertOnSubmit(order);
                db.SubmitChanges();
            }
            string directory = HttpRuntime.AppDomainAppPath + StoreConsts._c_StoreOrdersLogDirectory;
            Directory.CreateDirectory(directory);
            var log = new OrderLog { OrderId = order.OrderID, UserHostAddress = userHostAddress, UserName = userName, Log = new LogItem[0] };
            using (var writer = File.CreateText(directory + "bounty" + order.OrderID + ".xml"))
                new XmlSerializer(typeof(OrderLog)).Serialize(writer, log);
            return order.OrderID;
        }

        /// <summary>Adds a cart line for the product (and option, unless Null.NullInteger) to the order.</summary>
        public static void AddProductToCart(int postId, decimal quantity, decimal price, int customerId, int orderId, int optionId, int discountId)
        {
            using (var db = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
            {
                db.ZalneLix_CB_ShoppingCarts.InsertOnSubmit(new ZalneLix_CB_ShoppingCart
                {
                    OrderId = orderId,
                    PostId = postId,
                    OptionId = optionId == Null.NullInteger ? (int?)null : optionId,
                    Quantity = (int)quantity,
                    Price = price,
                });
                db.SubmitChanges();
            }
        }
    }
}
