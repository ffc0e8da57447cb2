/*
 * The payment service's answer for an invoice's online address; it declares no members.
 */
namespace VALNEVIK.Huxley.API.ApplicationServices.Popeye
{
    public interface IOnlineInvoiceUrl
    {
    }
}
