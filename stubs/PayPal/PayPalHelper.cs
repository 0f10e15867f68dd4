// Stand-in for PayPalHelper, the helper that builds the address of PayPal's payment page
// (PayPal Website Payments Standard, a "Buy Now" of one item): the payment script of
// PayPalBaseUrl (cgi-bin/webscr when it ends in '/', else the address itself) with the payment's
// fields in the query. PayPal itself is billing and is not reached: a run sets the store's payment
// address to the host's PayPal page, which sends the buyer back unpaid (README).
using System;
using System.Globalization;
using System.Text;
using System.Web;

namespace ZalneLix.CB.Store.Utilities
{
    public class PayPalHelper
    {
        public string PayPalBaseUrl { get; set; }
        public string AccountEmail { get; set; }
        public string BuyerEmail { get; set; }
        public decimal Amount { get; set; }
        public string ItemName { get; set; }
        public string Currency { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string Zip { get; set; }
        public string Country { get; set; }
        public string SuccessUrl { get; set; }
        public string CancelUrl { get; set; }
        public string NotifyUrl { get; set; }
        public string Custom { get; set; }
        public string Language { get; set; }

        /// <summary>The payment page's address; fields left empty are not sent.</summary>
        public string GetSubmitUrl()
        {
            string baseUrl = PayPalBaseUrl ?? string.Empty;
            var url = new StringBuilder(baseUrl.EndsWith("/") ? baseUrl + "cgi-bin/webscr" : baseUrl).Append("?cmd=_xclick");
            string[] fields =
            {
                "business", AccountEmail, "email", BuyerEmail, "item_name", ItemName,
                "amount", Amount.ToString("0.00", CultureInfo.InvariantCulture), "currency_code", Currency,
                "first_name", FirstName, "last_name", LastName, "address1", Address1, "address2", Address2,
                "city", City, "zip", Zip, "country", Country, "return", SuccessUrl, "cancel_return", CancelUrl,
                "notify_url", NotifyUrl, "custom", Custom, "lc", Language,
            };
            for (int i = 0; i < fields.Length; i += 2)
                if (!string.IsNullOrEmpty(fields[i + 1]))
                    url.Append('&').Append(fields[i]).Append('=').Append(HttpUtility.UrlEncode(fields[i + 1]));
            return url.ToString();
        }
    }
}
