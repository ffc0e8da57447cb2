/*
 * The BPay details that the payment service returns for an invoice.
 */
namespace VALNEVIK.Huxley.API.ApplicationServices.Popeye
{
    public interface IBPayDetails
    {
        string CRN { get; }
        string BillerCode { get; }
    }
}
