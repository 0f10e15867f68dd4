using System.Linq;
using ZalneLix.ContentBuilder.LINQ;

namespace ZalneLix.CB.Store.Utilities
{
    /// <summary>
    /// The visitor's cart: a customer number, an order for it, and the order's cart lines.
    /// </summary>
    public abstract partial class StoreUtils
    {
        /// <summary>One past the highest customer number any order or portal user holds.</summary>
        public static int ReturnNextCustomerId()
        {
            using (var db = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
                return System.Math.Max(db.ZalneLix_CB_Orders.Max(o => (int?)o.CustomerId) ?? 0,
                                       db.ZalneLix_CB_CustomersUsers.Max(c => (int?)c.CustomerId) ?? 0) + 1;
        }

        /// <summary>Opens a new order for the customer and returns its id.</summary>
        public static int AddNewOrder(int customerId, string ipAddress, string userName, bool isConfirmed)
        {
            using (var db = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
            {
                var order = new ZalneLix_CB_Order { CustomerId = customerId };
                db.ZalneLix_CB_Orders.InsertOnSubmit(order);
                db.SubmitChanges();
                return order.OrderID;
            }
        }

        /// <summary>Adds a cart line to the order; the price is the one the caller worked out.</summary>
        public static void AddProductToCart(int postId, int quantity, decimal price, int customerId, int orderId, int optionId, int discountId)
        {
            using (var db = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
                db.ExecuteCommand("INSERT INTO " + db.Mapping.GetTable(typeof(ZalneLix_CB_ShoppingCart)).TableName
                                  + " (OrderId, PostId, OptionId, Quantity, Price) VALUES ({0}, {1}, {2}, {3}, {4})",
                                  orderId, postId, optionId == DotNetNuke.Common.Utilities.Null.NullInteger ? (object)null : optionId, quantity, price);
        }
    }
}
