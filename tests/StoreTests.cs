using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;
using ZalneLix.CB.ComponentArt.Web.UI;
using ZalneLix.ContentBuilder;
using ZalneLix.CB.Store.Utilities;
using ZalneLix.Host;

namespace ZalneLix.Tests
{
    /// <summary>The built site served by the start, with one visitor's session (cookies).</summary>
    public sealed class StoreSite : IDisposable
    {
        private readonly SiteHost _host;
        public readonly CookieContainer Cookies = new CookieContainer();
        public readonly int StoreMid;

        public StoreSite()
        {
            _host = BuiltSite.Start();
            StoreMid = Mid("ZalneLix.CB.Store");
        }

        /// <summary>The mid of a module definition, as the host's module list gives it.</summary>
        public int Mid(string definition)
        {
            return int.Parse(Regex.Match(Send("Default.aspx", null).Body, @"<tr><td>(\d+)</td><td>" + Regex.Escape(definition) + "</td>").Groups[1].Value);
        }

        public class Reply { public int Status; public string Location; public string Body; }

        /// <summary>GET, or POST of the form fields; redirects are not followed.</summary>
        public Reply Send(string path, string form)
        {
            var request = (HttpWebRequest)WebRequest.Create(_host.Url + path);
            request.CookieContainer = Cookies;
            request.AllowAutoRedirect = false;
            if (form != null)
            {
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                byte[] body = Encoding.UTF8.GetBytes(form);
                using (Stream stream = request.GetRequestStream())
                    stream.Write(body, 0, body.Length);
            }
            HttpWebResponse response;
            try { response = (HttpWebResponse)request.GetResponse(); }
            catch (WebException ex) when (ex.Response != null) { response = (HttpWebResponse)ex.Response; }
            using (response)
            using (var reader = new StreamReader(response.GetResponseStream()))
                return new Reply { Status = (int)response.StatusCode, Location = response.Headers["Location"], Body = reader.ReadToEnd() };
        }

        /// <summary>Posts the page's form back with its view state and the given fields.</summary>
        public Reply PostBack(string path, Reply page, params string[] fields)
        {
            var form = new StringBuilder("__VIEWSTATE=" + HttpUtility.UrlEncode(Regex.Match(page.Body, "id=\"__VIEWSTATE\" value=\"([^\"]*)\"").Groups[1].Value));
            for (int i = 0; i + 1 < fields.Length; i += 2)
                form.Append('&').Append(HttpUtility.UrlEncode(fields[i])).Append('=').Append(HttpUtility.UrlEncode(fields[i + 1]));
            return Send(path, form.ToString());
        }

        public void Dispose()
        {
            _host.Dispose();
        }
    }

    public class StoreTests : IClassFixture<StoreSite>
    {
        private readonly StoreSite _site;

        public StoreTests(StoreSite site)
        {
            _site = site;
        }

        private string Control(string key)
        {
            return "Default.aspx?tabid=" + _site.StoreMid + "&mid=" + _site.StoreMid + "&ctl=" + key;
        }

        /// <summary>
        /// The cart opens with its buttons. A cart named in the query is taken only when the database
        /// shows it to be the visitor's own, so here the session keeps no cart: the cart shows its own
        /// message for the order it cannot read, and the skin object on every page keeps its empty text.
        /// </summary>
        [Fact]
        public void CartNamedInTheQueryIsTakenOnlyWhenItIsTheVisitorsOwn()
        {
            var cart = _site.Send(Control("ShoppingCart") + "&custId=3&orderId=9", null);

            Assert.Equal(200, cart.Status);
            Assert.Contains("name=\"ShoppingCart$_btnCheckout\"", cart.Body);
            Assert.Contains("Error: ShoppingCart is currently unavailable.", cart.Body);
            Assert.Contains("<div class=\"cbCart\">Your Shopping Cart Is Empty</div>", cart.Body);
            Assert.Contains("<div class=\"cbCart\">Your Shopping Cart Is Empty</div>", _site.Send("Default.aspx", null).Body);
        }

        /// <summary>
        /// The payment method chosen in one step is what the next step asks for: a card, at the
        /// step's friendly address (/tabid/T/ctl/KEY/mid/M/Default.aspx), served as its query form.
        /// </summary>
        [Fact]
        public void CheckoutGoesFromThePaymentMethodToItsForm()
        {
            var methods = _site.Send(Control("PaymentMethods"), null);
            var chosen = _site.PostBack(Control("PaymentMethods"), methods,
                "PaymentMethods$rbPaymentMethods", "CreditCard", "PaymentMethods$btnNextStep", "Next");

            Assert.Equal(302, chosen.Status);
            Assert.EndsWith("/tabid/" + _site.StoreMid + "/ctl/PaymentOrder/mid/" + _site.StoreMid + "/Default.aspx", chosen.Location);
            // The next step opens at the friendly address the store sends the buyer to.
            Assert.Contains("name=\"PaymentOrder$_ctlCreditCardControl$creditCardNumber\"", _site.Send(Regex.Replace(chosen.Location, "^(http://[^/]+)?/", ""), null).Body);
        }

        /// <summary>
        /// A card number failing the check for the chosen card type keeps the buyer on the payment
        /// step with the validator's message; one passing it goes on to store the payment (the database).
        /// </summary>
        [Fact]
        public void CardNumberFailingTheCheckStaysOnThePaymentStep()
        {
            var methods = _site.Send(Control("PaymentMethods"), null);
            _site.PostBack(Control("PaymentMethods"), methods, "PaymentMethods$rbPaymentMethods", "CreditCard", "PaymentMethods$btnNextStep", "Next");
            var payment = _site.Send(Control("PaymentOrder"), null);
            Func<string, string, StoreSite.Reply> pay = (card, number) => _site.PostBack(Control("PaymentOrder"), payment,
                "PaymentOrder$_ctlCreditCardControl$_ddlCreditCards", card,
                "PaymentOrder$_ctlCreditCardControl$creditCardName", "Ann Buyer",
                "PaymentOrder$_ctlCreditCardControl$creditCardNumber", number,
                "PaymentOrder$_ctlCreditCardControl$creditCardCVV2", "123",
                "PaymentOrder$btnNextStep", "Next");

            var refused = pay("Visa", "4111111111111112");
            Assert.Equal(200, refused.Status);
            Assert.Contains(">Invalid Credit Card Number</span>", refused.Body);

            var passed = pay("Visa", "4111111111111111");
            Assert.DoesNotContain("Invalid Credit Card Number", passed.Body);
            Assert.Contains("SqlException", passed.Body);

            Assert.Contains(">Invalid Credit Card Number</span>", pay("MasterCard", "4111111111111111").Body);
            Assert.Contains("SqlException", pay("MasterCard", "5555555555554444").Body);
        }

        /// <summary>
        /// The catalogue settings' category tree loads from its web service: the settings method of the
        /// roles service runs and fails at its category query, which the tree shows.
        /// </summary>
        [Fact]
        public void CategoryTreeOfTheSettingsRunsItsWebMethod()
        {
            var settings = _site.Send(Control("ModuleOptions"), null);

            string tree = Regex.Match(settings.Body, "<div id=\"StoreProductSetting__tvNew\">.*?</div>", RegexOptions.Singleline).Value;
            Assert.Contains("<pre class=\"WebServiceError\">", tree);
            Assert.Contains("SqlException", tree);
            Assert.Contains("at ZalneLix.ContentBuilder.CB_RolesService.recursiveFillTree", tree);
            Assert.Contains("at ZalneLix.ContentBuilder.CB_RolesService.BuildCategoriesTreeSettings", tree);
        }

        /// <summary>
        /// StoreAdmin's "Shipping methods" action opens its key, PostEdit, on the shipping methods editor:
        /// its list goes to the database, and its add button opens the form for a new method.
        /// </summary>
        [Fact]
        public void ShippingMethodsActionOpensTheShippingMethodsEditor()
        {
            int mid = _site.Mid("ZalneLix.CB.StoreAdmin");
            string path = "Default.aspx?tabid=" + mid + "&mid=" + mid + "&ctl=" + ZalneLix.ContentBuilder.Consts._c_Posts_PostEdit;

            var editor = _site.Send(path, null);
            Assert.Contains("<h2>Shipping Methods</h2>", editor.Body);
            Assert.Contains("Error: ShippingMethodsView is currently unavailable. Snix_Connect", editor.Body);

            var added = _site.PostBack(path, editor, "__EVENTTARGET", "ShippingMethodsView$_btnCreateShippingMethod");
            Assert.Contains("value=\"0.00\" size=\"8\" name=\"ShippingMethodsView$_txtShippingMethodPrice\"", added.Body);
        }

        /// <summary>
        /// The purchases grid's web method lists the logged-in user's own orders only: a request that
        /// names another user, or the anonymous one, gets no rows and reaches no database.
        /// </summary>
        [Fact]
        public void PurchasesOfAnotherUserAreNotListed()
        {
            TestHttpContext.Run(() =>
            {
                TestHttpContext.Start();
                Assert.Null(new Store_Service().GetUserOrders(new GridWebServiceSelectRequest { CustomParameter = "[9|9|2]", PageSize = 10 }).Items);
                Assert.Null(new Store_Service().GetUserOrders(new GridWebServiceSelectRequest { CustomParameter = "[9|9|-1]", PageSize = 10 }).Items);
            });
        }

        /// <summary>Tax is on the goods only, rounded to cents; the total adds goods, shipping and tax.</summary>
        [Fact]
        public void OrderTotalsTaxTheGoodsAndAddTheShipping()
        {
            decimal total, tax;
            StoreUtils.CalculateOrderTotals(100m, 10m, 20m, out total, out tax);
            Assert.Equal(20m, tax);
            Assert.Equal(130m, total);

            StoreUtils.CalculateOrderTotals(33.33m, 0m, 7.5m, out total, out tax);
            Assert.Equal(2.50m, tax);
        }

        /// <summary>
        /// The required-fields store setting holds a flag for each place of the store's field list,
        /// as its settings control saves them; a short or missing setting leaves the rest optional.
        /// </summary>
        [Fact]
        public void RequiredAddressFieldsFollowTheStoreSetting()
        {
            Assert.Equal(new[] { "FirstName", "Address1", "City", "ZipCode", "Country" },
                StoreUtils.GetRequiredAddressFields("1|0|0|0|0|1|0|1|0|1|1|"));
            Assert.Equal(new[] { "FirstName" }, StoreUtils.GetRequiredAddressFields("1|0|"));
            Assert.Empty(StoreUtils.GetRequiredAddressFields(""));
        }
    }
}
