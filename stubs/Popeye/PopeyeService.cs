// Plain stand-in for the online invoice payment service, a server that the program calls and that is
// not part of it (see README). It answers every invoice with the stand-in's biller code and a
// customer reference number made of the invoice number's digits; it serves no online invoices.
using System.Linq;
using VALNEVIK.Huxley.API.ApplicationServices.Popeye;

namespace VALNEVIK.Huxley.Popeye
{
    public class PopeyeService : IPopeyeService
    {
        public const string StandInBillerCode = "999999";

        public IBPayDetails GetBPayDetails(PopeyeAPIBPayInfo info)
        {
            return new BPayDetails(new string((info.InvoiceNumber ?? string.Empty).Where(char.IsDigit).ToArray()), StandInBillerCode);
        }

        public IOnlineInvoiceUrl GetOnlineInvoiceURL(PopeyeAPIInvoiceUrlInfo info)
        {
            return null;
        }
    }
}
