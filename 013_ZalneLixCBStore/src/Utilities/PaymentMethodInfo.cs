/*
 * Carries the payment choice for one order, linked by OrderId, with card fields kept as strings
 * and three flags for card, PayPal or cash on delivery; nothing here stops more than one flag
 * being true.
 */
namespace ZalneLix.CB.Store.Utilities
{
    public class PaymentMethodInfo
    {
        public int PaymentMethodID { get; set; }

        public int OrderId { get; set; }

        public bool IsCreditCardPayment { get; set; }
        public string CreditCardName { get; set; }
        public string CreditCardNumber { get; set; }

        public string CreditCardExpireYear { get; set; }
        public string CreditCardExpireMonth { get; set; }

        public string CreditCardCVV2 { get; set; }

        public bool IsPayPalPayment { get; set; }

        public bool IsCashOnDeliveryPayment { get; set; }
    }
}
