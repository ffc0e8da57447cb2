/*
 * Chooses whether a purchases analysis measures dollars or quantities.
 */
namespace VALNEVIK.Huxley.Report.API.FilterProperties.Purchases
{
    public enum PurchaseAnalyseMode
    {
        Dollars,
        Quantity
    }
}
