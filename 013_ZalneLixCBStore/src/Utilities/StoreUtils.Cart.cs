using System;
using System.Linq;
using DotNetNuke.Common.Utilities;
using ZalneLix.ContentBuilder.LINQ;

namespace ZalneLix.CB.Store.Utilities
{
    /// <summary>
    /// The visitor's cart: a customer number, an order for it, and the order's cart lines.
    /// </summary>
    public abstract partial class StoreUtils
    {
        private static CBClassesDataContext store()
        {
            return new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString());
        }

        /// <summary>One past the highest customer number any order or portal user holds.</summary>
        public static int ReturnNextCustomerId()
        {
            using (var db = store())
                return Math.Max(db.ZalneLix_CB_Orders.Max(o => (int?)o.CustomerId) ?? 0,
                                db.ZalneLix_CB_CustomersUsers.Max(c => (int?)c.CustomerId) ?? 0) + 1;
        }

        /// <summary>
        /// Opens a new order for the customer and returns its id. An external order is one put in
        /// the cart through the store's web service. The visitor's address and user name start the
        /// order's log.
        /// </summary>
        public static int AddNewOrder(int customerId, string userHostAddress, string userName, bool isExternal)
        {
            var order = new ZalneLix_CB_Order { CustomerId = customerId, OrderDate = DateTime.Now, IsExternal = isExternal };
            using (var db = store())
            {
                db.ZalneLix_CB_Orders.InsertOnSubmit(order);
                db.SubmitChanges();
            }
            writeOrderLog(order.OrderID, "Order created", null, l => { l.UserHostAddress = userHostAddress; l.UserName = userName; });
            return order.OrderID;
        }

        /// <summary>
        /// Puts the product in the order's cart at the price the caller worked out (option and
        /// discount included). The same product, option and price already in the cart gets the
        /// quantity added instead of a second line. The discount is in the price.
        /// </summary>
        public static void AddProductToCart(int postId, decimal quantity, decimal price, int customerId, int orderId, int optionId, int discountId)
        {
            int? option = optionId == Null.NullInteger ? (int?)null : optionId;
            using (var db = store())
            {
                var line = db.ZalneLix_CB_ShoppingCarts.FirstOrDefault(c => c.OrderId == orderId && c.PostId == postId && Equals(c.OptionId, option) && c.Price == price);
                if (line != null)
                    line.Quantity += quantity;
                else
                    db.ZalneLix_CB_ShoppingCarts.InsertOnSubmit(new ZalneLix_CB_ShoppingCart { OrderId = orderId, PostId = postId, OptionId = option, Quantity = quantity, Price = price });
                db.SubmitChanges();
            }
        }

        public static void UpdateProductToCart(decimal quantity, int orderDetailId)
        {
            using (var db = store())
            {
                db.ZalneLix_CB_ShoppingCarts.Single(c => c.OrderDetailId == orderDetailId).Quantity = quantity;
                db.SubmitChanges();
            }
        }

        public static void DeleteProductFromCart(int orderDetailId)
        {
            using (var db = store())
            {
                db.ZalneLix_CB_ShoppingCarts.DeleteAllOnSubmit(db.ZalneLix_CB_ShoppingCarts.Where(c => c.OrderDetailId == orderDetailId));
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// Whether the order is the visitor's own: it is the customer's, and the customer is the
        /// logged-in user's or, as a cart the store's web service put together, nobody's yet.
        /// </summary>
        public static bool IsVisitorsOrder(int customerId, int orderId, int userId)
        {
            using (var db = store())
                return db.ZalneLix_CB_Orders.Any(o => o.OrderID == orderId && o.CustomerId == customerId)
                    && db.ZalneLix_CB_CustomersUsers.Where(c => c.CustomerId == customerId).All(c => c.UserId == userId && userId != -1);
        }

        /// <summary>The cart's value: quantity times price over the order's lines.</summary>
        public static decimal GetSummaryOfShoppingCart(int orderId)
        {
            using (var db = store())
                return db.ZalneLix_CB_ShoppingCarts.Where(c => c.OrderId == orderId).Sum(c => (decimal?)(c.Quantity * c.Price)) ?? 0;
        }

        /// <summary>How many items the cart holds: the quantities added up.</summary>
        public static int GetNumberOfProducts(int orderId)
        {
            using (var db = store())
                return (int)(db.ZalneLix_CB_ShoppingCarts.Where(c => c.OrderId == orderId).Sum(c => (decimal?)c.Quantity) ?? 0);
        }
    }
}
