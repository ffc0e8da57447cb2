namespace VALNEVIK.Huxley.API.ApplicationServices.Popeye
{
    /// <summary>
    /// The online invoice payment service: the payment details and the online address of an invoice.
    /// </summary>
    public interface IPopeyeService
    {
        IBPayDetails GetBPayDetails(PopeyeAPIBPayInfo info);
        IOnlineInvoiceUrl GetOnlineInvoiceURL(PopeyeAPIInvoiceUrlInfo info);
    }
}
