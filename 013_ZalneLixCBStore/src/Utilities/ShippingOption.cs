/*
 * Holds one shipping method's id, display name, description and decimal price.
 */
namespace ZalneLix.CB.Store.Utilities
{
    public class ShippingOption
    {
        public int ShippingMethodId { get; set; }
        public string ShippingMethodName { get; set; }
        public string ShippingMethodDescription { get; set; }
        public decimal Price { get; set; }
    }
}
