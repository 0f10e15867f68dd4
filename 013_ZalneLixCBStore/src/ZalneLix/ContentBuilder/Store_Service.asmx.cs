/*
 * Exposes store operations as ASMX web methods that browser script can call as JSON as well as
 * through SOAP. Two grid methods page through orders via the store data provider. Each row becomes
 * a flat Message with formatted dates, a payment label and an edit or view link, and the total row
 * count is read from the provider's last command once the reader is closed. The product methods
 * look up a product by its article title through the LINQ data context, then either list its
 * active options with final prices or add it to a cart. The cart keeps a customer id and an order
 * id in session state, so repeat calls from one session add to the same order.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Collections.Generic;
using System.Linq;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Host;
using System.Web.Script.Services;
using System.Web.Script.Serialization;
using ZalneLix.CB.ComponentArt.Web.UI;
using ZalneLix.ContentBuilder;
using ZalneLix.ContentBuilder.Utilities;
using ZalneLix.CB.Store.Utilities;
using ZalneLix.ContentBuilder.LINQ;

namespace ZalneLix.ContentBuilder
{
    /// <summary>
    /// Script-callable service; every method enables session state, which AddProductToCart needs to
    /// keep its customer and order ids between calls.
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.Web.Script.Services.ScriptService]
    public class Store_Service : System.Web.Services.WebService
    {
        /// <summary>
        /// One grid row as sent to the client; the grid methods fill it field by field, and Total
        /// is set only by GetUserOrders.
        /// </summary>
        public class Message
        {
            public int OrderID;
            public string OrderDate;
            public string PaymentDate;
            public decimal ShippingMethodPrice;
            public bool IsConfirmed;
            public string Username;
            public string PaymentType;
            public string StatusName;
            public string EditImageUrl;
            public string EditUrlPost;
            public bool Accepted;
            public string Total;
            public string StatusColor;
            public bool IsExternal;
        }

        /// <summary>
        /// A purchasable option of a product, whose Price already combines the product's sale price
        /// with the option's surcharge.
        /// </summary>
        public class SEOProductOption
        {
            public int OptionId;
            public decimal Price;
            public int MaxDomainsCount;
            public string OptionName;
        }

        /// <summary>
        /// Snapshot of the PayPal settings, read from the settings store each time an instance is
        /// built.
        /// </summary>
        public class PayPalConfig
        {
            public bool UseSandbox;
            public string PayPalID;
            public string PayPalVerificationURL;
            public string PayPalPaymentURL;
            public string PayPalCurrency;
            public string PayPalLanguage;
            public PayPalConfig()
            {
                this.UseSandbox = CBSettings.GetSettingValueBool(StoreConsts._sett_PayPalUseSandbox);
                this.PayPalID = CBSettings.GetSettingValue(StoreConsts._sett_PayPalID);
                this.PayPalVerificationURL = CBSettings.GetSettingValue(StoreConsts._sett_PayPalVerificationURL);
                this.PayPalPaymentURL = CBSettings.GetSettingValue(StoreConsts._sett_PayPalPaymentURL);
                this.PayPalCurrency = CBSettings.GetSettingValue(StoreConsts._sett_PayPalCurrency);
                this.PayPalLanguage = CBSettings.GetSettingValue(StoreConsts._sett_PayPalLanguage);
            }
        }

        /// <summary>
        /// Ids returned to the caller after adding to a cart; both stay 0 when the product or
        /// option lookup fails.
        /// </summary>
        public class ServiceCartData
        {
            public int CustomerId;
            public int OrderId;
        }

        /// <summary>
        /// Lists one page of all store orders for the admin grid; on any exception it writes the
        /// error to the event log and returns an empty response instead of a fault.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public GridWebServiceSelectResponse GetRecords(GridWebServiceSelectRequest request)
        {
            try
            {
                string parameterString = "-1";
                int moduleId = -1;
                int recordCount = 0;
                string pageId = "";
                // CustomParameter has the form "[ownerPage|ownerModule]moduleId;". For
                // "[12|34]56;" the prefix "[12|34]" is cut off, leaving "56;". The brackets are
                // then stripped to give "12|34", and removing ";" yields moduleId 56. An empty
                // remainder falls back to -1.
                if (request.CustomParameter.Contains("["))
                {
                    pageId = request.CustomParameter.Substring(0, request.CustomParameter.IndexOf("]") + 1);
                    request.CustomParameter = request.CustomParameter.Replace(pageId, "");
                    pageId = pageId.Replace("[", "");
                    pageId = pageId.Replace("]", "");
                    parameterString = request.CustomParameter.Replace(";", "");
                    if (parameterString == "")
                    {
                        parameterString = "-1";
                    }
                    moduleId = Convert.ToInt32(parameterString);
                }
                int ownerPageId = -1;
                int ownerModuleId = -1;
                // Without a bracketed prefix pageId stays empty, Split returns a single element,
                // and both owner ids stay -1.
                string[] addedParameters = pageId.Split('|');
                if (addedParameters.Length > 1)
                {
                    ownerPageId = Convert.ToInt32(addedParameters[0]); ;
                    ownerModuleId = Convert.ToInt32(addedParameters[1]); ;
                }
                IDataReader dr;
                // Paging happens in the stored procedure, which takes a 1-based page number, hence
                // CurrentPageIndex + 1.
                dr = DataProvider.Instance().ZalneLix_CB_Store_Order_Search(moduleId, request.CurrentPageIndex + 1, request.PageSize, ref recordCount);
                DataTable dt = DotNetNuke.Common.Globals.ConvertDataReaderToDataTable(dr);
                DataView dv = dt.DefaultView;
                // The sort is applied to a DataView over the rows already returned, so it orders
                // only the current page, not the whole result set.
                if (request.SortField != "")
                {
                    dv.Sort = request.SortField + " " + request.SortOrder;
                }
                List<Message> messages = new List<Message>();

                // The edit icon URL is resolved once, outside the loop, and shared by every row.
                var editImageUrl = DotNetNuke.Common.Globals.ResolveUrl("~/images/edit.gif");

                for (var i = 0; i < dv.Count; i++)
                {
                    Message message = new Message();

                    message.OrderID = Convert.ToInt32(dv[i]["OrderID"]);
                    // The date is rendered with month and day without leading zeros and a 12-hour
                    // clock with an AM/PM designator; PaymentDate stays null when the column is
                    // DBNull.
                    message.OrderDate = String.Format("{0:M/d/yyyy hh:mm:ss tt}", Convert.ToDateTime(dv[i]["OrderDate"].ToString()));
                    if (dv[i]["PaymentDate"] != DBNull.Value)
                        message.PaymentDate = String.Format("{0:M/d/yyyy hh:mm:ss tt}", Convert.ToDateTime(dv[i]["PaymentDate"].ToString()));

                    message.ShippingMethodPrice = Convert.ToDecimal(dv[i]["ShippingMethodPrice"]);
                    message.IsConfirmed = Convert.ToBoolean(dv[i]["IsConfirmed"]);
                    message.Username = dv[i]["Username"].ToString();
                    // The checks run in order and the last true flag wins, so a row flagged as
                    // both credit card and PayPal shows "Pay Pal"; with no flag set, PaymentType
                    // stays null.
                    if (Convert.ToBoolean(dv[i]["IsCashOnDeliveryPayment"]))
                        message.PaymentType = "Offline payment";
                    if (Convert.ToBoolean(dv[i]["IsCreditCardPayment"]))
                        message.PaymentType = "Credit Card";
                    if (Convert.ToBoolean(dv[i]["IsPayPalPayment"]))
                        message.PaymentType = "Pay Pal";
                    message.StatusName = dv[i]["StatusName"].ToString();
                    message.EditImageUrl = editImageUrl;
                    // With friendly URLs the order id and module id go to NavigateURL as separate
                    // name and value arguments; otherwise they are passed as "name=value" strings.
                    // Either way the link targets the owner page's order edit control.
                    message.EditUrlPost = DotNetNuke.Entities.Host.Host.UseFriendlyUrls ? DotNetNuke.Common.Globals.NavigateURL(ownerPageId, StoreConsts._c_StoreOrderEdit, StoreConsts._c_OrderId, dv[i]["OrderID"].ToString(), "mid", ownerModuleId.ToString()) : DotNetNuke.Common.Globals.NavigateURL(ownerPageId, StoreConsts._c_StoreOrderEdit, StoreConsts._c_OrderId + "=" + dv[i]["OrderID"], "mid=" + ownerModuleId);
                    message.Accepted = Convert.ToBoolean(dv[i]["Accepted"]);

                    message.StatusColor = dv[i]["StatusColor"].ToString();

                    messages.Add(message);
                }
                // The output parameter holding the total count is only populated once the reader
                // is closed, so the close must come before reading @recordcount. The value set
                // through ref by the search call is overwritten here.
                dr.Close();
                recordCount = Convert.ToInt32(DataProvider.Instance().Command().Parameters["@recordcount"].Value);
                GridWebServiceSelectResponse response = new GridWebServiceSelectResponse();
                response.Items = messages;
                response.RecordCount = recordCount;

                return response;
            }
            catch (Exception ex)
            {
                DotNetNuke.Services.Log.EventLog.EventLogController logController = new DotNetNuke.Services.Log.EventLog.EventLogController();
                DotNetNuke.Services.Log.EventLog.LogInfo logInfo = new DotNetNuke.Services.Log.EventLog.LogInfo();
                logInfo.LogTypeKey = DotNetNuke.Services.Log.EventLog.ExceptionLogController.ExceptionLogType.GENERAL_EXCEPTION.ToString();
                logInfo.AddProperty("ZalneLix.CB", "Exception with GetRecords: " + (ex.InnerException != null ? ex.InnerException.Message : ex.Message) + ".\r\nStack trace: " + ex.StackTrace);
                logController.AddLog(logInfo);

                GridWebServiceSelectResponse response = new GridWebServiceSelectResponse();
                return response;
            }
        }
        /// <summary>
        /// Lists one page of a single customer's orders, linking each to a read-only order view.
        /// Unlike GetRecords it has no catch, so exceptions reach the caller.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public GridWebServiceSelectResponse GetUserOrders(GridWebServiceSelectRequest request)
        {
                string parameterString = "-1";
                int moduleId = -1;
                int recordCount = 0;
                string pageId = "";
                if (request.CustomParameter.Contains("["))
                {
                    pageId = request.CustomParameter.Substring(0, request.CustomParameter.IndexOf("]") + 1);
                    request.CustomParameter = request.CustomParameter.Replace(pageId, "");
                    pageId = pageId.Replace("[", "");
                    pageId = pageId.Replace("]", "");
                    parameterString = request.CustomParameter.Replace(";", "");
                    if (parameterString == "")
                    {
                        parameterString = "-1";
                    }
                    moduleId = Convert.ToInt32(parameterString);
                }
                int ownerPageId = -1;
                int ownerModuleId = -1;
                int customerId = -1;
                string[] addedParameters = pageId.Split('|');
                if (addedParameters.Length > 1)
                {
                    ownerPageId = Convert.ToInt32(addedParameters[0]); ;
                    ownerModuleId = Convert.ToInt32(addedParameters[1]); ;
                    // An optional third segment carries the customer id. For example,
                    // "[12|34|7]56;" gives owner page 12, owner module 34, customer 7 and module
                    // 56.
                    if (addedParameters.Length > 2)
                        customerId = Convert.ToInt32(addedParameters[2]);
                }
                // Only the logged-in user's own orders are listed.
                if (customerId == -1 || customerId != DotNetNuke.Entities.Users.UserController.GetCurrentUserInfo().UserID)
                    return new GridWebServiceSelectResponse();
                IDataReader dr;
                dr = DataProvider.Instance().ZalneLix_CB_Store_Order_SearchByUserId(moduleId, request.CurrentPageIndex + 1, request.PageSize, customerId, ref recordCount);
                DataTable dt = DotNetNuke.Common.Globals.ConvertDataReaderToDataTable(dr);
                DataView dv = dt.DefaultView;
                if (request.SortField != "")
                {
                    dv.Sort = request.SortField + " " + request.SortOrder;
                }
                List<Message> messages = new List<Message>();

                var viewImageUrl = DotNetNuke.Common.Globals.ResolveUrl("~/images/view.gif");

                for (var i = 0; i < dv.Count; i++)
                {
                    Message message = new Message();

                    message.OrderID = Convert.ToInt32(dv[i]["OrderID"]);
                    message.OrderDate = String.Format("{0:M/d/yyyy hh:mm:ss tt}", Convert.ToDateTime(dv[i]["OrderDate"].ToString()));
                    if (dv[i]["PaymentDate"] != DBNull.Value)
                        message.PaymentDate = String.Format("{0:M/d/yyyy hh:mm:ss tt}", Convert.ToDateTime(dv[i]["PaymentDate"].ToString()));

                    message.ShippingMethodPrice = Convert.ToDecimal(dv[i]["ShippingMethodPrice"]);
                    message.IsConfirmed = Convert.ToBoolean(dv[i]["IsConfirmed"]);
                    message.Username = dv[i]["Username"].ToString();
                    if (Convert.ToBoolean(dv[i]["IsCashOnDeliveryPayment"]))
                        message.PaymentType = "Offline payment";
                    if (Convert.ToBoolean(dv[i]["IsCreditCardPayment"]))
                        message.PaymentType = "Credit Card";
                    if (Convert.ToBoolean(dv[i]["IsPayPalPayment"]))
                        message.PaymentType = "Pay Pal";
                    message.StatusName = dv[i]["StatusName"].ToString();
                    message.EditImageUrl = viewImageUrl;
                    // Same link construction as in GetRecords, but it targets the OrderView
                    // control and adds an item=read pair.
                    message.EditUrlPost = DotNetNuke.Entities.Host.Host.UseFriendlyUrls ? DotNetNuke.Common.Globals.NavigateURL(ownerPageId, "OrderView", StoreConsts._c_OrderId, dv[i]["OrderID"].ToString(), "mid", ownerModuleId.ToString(), "item", "read") : DotNetNuke.Common.Globals.NavigateURL(ownerPageId, "OrderView", StoreConsts._c_OrderId + "=" + dv[i]["OrderID"], "mid=" + ownerModuleId, "item=read");
                    message.Accepted = Convert.ToBoolean(dv[i]["Accepted"]);
                    // Total is formatted with two decimals after a dollar sign, so 12.5 becomes
                    // "$12.50".
                    message.Total = "$" + Convert.ToDecimal(dv[i]["Total"]).ToString("0.00");

                    messages.Add(message);
                }
                dr.Close();
                recordCount = Convert.ToInt32(DataProvider.Instance().Command().Parameters["@recordcount"].Value);
                GridWebServiceSelectResponse response = new GridWebServiceSelectResponse();
                response.Items = messages;
                response.RecordCount = recordCount;

                return response;
        }

        /// <summary>
        /// Returns the active options of the product whose article title matches productName
        /// ignoring case, ordered by ViewOrder. An unknown title, or an article without a product,
        /// gives an empty array.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public SEOProductOption[] ReturnSEOUPOptions(string productName)
        {
            List<SEOProductOption> options = new List<SEOProductOption>();

            using (CBClassesDataContext db = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
            {        
                // SingleOrDefault throws if more than one article matches the title under
                // case-insensitive comparison; the same holds for a second product row on one
                // post.
                var article = db.ZalneLix_CB_Articles.SingleOrDefault(cc => cc.Title.ToLower() == productName.ToLower());
                if (article == null)
                    return options.ToArray();
                var product = db.ZalneLix_CB_Products.SingleOrDefault(cc => cc.PostId == article.ArticleID);
                if (product == null)
                    return options.ToArray();

                var option = (from cc in
                                        db.ZalneLix_CB_ProductOptions
                              where cc.PostId == article.ArticleID && cc.Active
                              orderby cc.ViewOrder
                              select cc);
                if (option.Count() > 0)                
                {
                    foreach (var o in option)
                    {
                        SEOProductOption opt = new SEOProductOption();
                        opt.MaxDomainsCount = 1;
                        opt.OptionId = o.OptionId;
                        opt.OptionName = o.OptionName;
                        // For example, a sale price of 20.00 with an option surcharge of 5.00
                        // gives 25.00. MaxDomainsCount is fixed at 1 for every option.
                        opt.Price = o.AdditionalPrice + product.SalePrice;                        

                        options.Add(opt);
                    }
                }
            }
            return options.ToArray(); 
        }

        /// <summary>
        /// Returns a freshly built PayPalConfig, so changed settings show up on the next call.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public PayPalConfig GetPaypalConfig()
            {
                return new PayPalConfig();
            }

        [WebMethod(EnableSession = true)]
        public void TESTMethod()
        {             
            System.Web.HttpContext.Current.Session["TESTMethod"] = "setter TESTMethod";
        }

        /// <summary>
        /// Adds one unit of the named product, with the chosen option, to the session's cart order
        /// and returns the customer and order ids used.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public ServiceCartData AddProductToCart(string productName, int optionId)
        {
            ServiceCartData data = new ServiceCartData();

            using (CBClassesDataContext db = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
            {
                var article = db.ZalneLix_CB_Articles.SingleOrDefault(cc => cc.Title.ToLower() == productName.ToLower());
                if (article == null)
                    return data;
                var product = db.ZalneLix_CB_Products.SingleOrDefault(cc => cc.PostId == article.ArticleID);
                if (product == null)  //sanity check
                    return data;
                int customerId = -1;
                int orderId = -1;
                decimal price = 0;

                // The first call in a session allocates a new customer id and stores it in
                // session; later calls reuse the stored id.
                if (Session[StoreConsts._c_StoreCustomerId] == null)
                {
                    customerId = StoreUtils.ReturnNextCustomerId();
                    System.Web.HttpContext.Current.Session[StoreConsts._c_StoreCustomerId] = customerId;                   
                }
                else
                {
                    customerId = Convert.ToInt32(Session[StoreConsts._c_StoreCustomerId]);
                }

                price = product.SalePrice;

                // An order is created only when the session has none. It is tied to the customer
                // id above and the client's host address, so repeat calls add lines to the same
                // order.
                if (Session[StoreConsts._c_StoreOrderId] == null)
                {
                    orderId = StoreUtils.AddNewOrder(customerId, System.Web.HttpContext.Current.Request.UserHostAddress, "", true);
                    System.Web.HttpContext.Current.Session[StoreConsts._c_StoreOrderId] = orderId;
                }
                else
                {
                    orderId = Convert.ToInt32(Session[StoreConsts._c_StoreOrderId]);
                }
                int parentOrderDetailId = Null.NullInteger;
                int discId = Null.NullInteger;  
                
                // The option must belong to this product and be active. This check runs after the
                // customer and order have been created and stored in session, so a call with an
                // unmatched option id leaves them in place while still returning zero ids.
                var choosenOption = db.ZalneLix_CB_ProductOptions.SingleOrDefault(s => s.OptionId == optionId && s.PostId == product.PostId && s.Active);
                if (choosenOption == null)
                    return data;
                // The unit price is the sale price plus the option surcharge, computed the same
                // way as in ReturnSEOUPOptions.
                price = price + choosenOption.AdditionalPrice;
            
                if (discId != Null.NullInteger)
                {
                    var discount = db.ZalneLix_CB_ProductDiscounts.SingleOrDefault(s => s.DiscountId == discId);
                    if (discount != null)
                    {
                        if (discount.DiscountType == '%')
                        {
                            price = price - (price * discount.Amount * Convert.ToDecimal(0.01));
                            price = Math.Round(price, 2);
                        }
                        else
                        {
                            price = price - discount.Amount;
                        }
                    }
                }
                
                // Quantity is always 1, and the price passed is the unit price computed above.
                StoreUtils.AddProductToCart(product.PostId, 1, price, customerId, orderId, parentOrderDetailId, discId);
                                     
                // The ids are copied into the result only after the line is added, so a caller
                // seeing non-zero ids knows the add call was reached.
                data.CustomerId = customerId;
                data.OrderId = orderId;

            }
			
            return data;
        }


    }
}
