/*
 * Defines a contract whose implementers supply payment information and report whether their form
 * validates.
 */
namespace ZalneLix.CB.Store.Utilities
{
    public interface IPaymentMethodModule
    {
    PaymentMethodInfo GetPaymentInfo();
    bool ValidateForm();
    }

}
