/*
 * Chooses what a sales analysis measures: sales value, cost of sales or units sold.
 */
namespace VALNEVIK.Huxley.Report.API.FilterProperties.Sales
{
    public enum SalesAnalyseMode
    {
        SalesValue,
        CostOfSales,
        SoldUnits
    }
}
