// Stand-in for PayPalHelper, the helper that builds the address of PayPal's payment page
// (PayPal Website Payments Standard). PayPal is billing and is not rebuilt or reached: the
// payment page is not opened, and the buyer goes back to the shop as PayPal sends one who did
// not pay (the cancel address), so no order is paid through it.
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

        public string GetSubmitUrl()
        {
            return CancelUrl;
        }
    }
}
