namespace VALNEVIK.Huxley.Report.API.FilterProperties.Purchases
{
    public class RFSupplierPaymentHistoryFilterProperties
    {
    }
}
