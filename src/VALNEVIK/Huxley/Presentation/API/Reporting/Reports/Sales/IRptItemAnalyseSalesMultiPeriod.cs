namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales
{
    /// <summary>
    /// One item's sales, cost of sales or units sold in each month of a fiscal year.
    /// </summary>
    public interface IRptItemAnalyseSalesMultiPeriod
    {
        int Id { get; }
        decimal[] SalesPeriods { get; set; }
        decimal TotalSales { get; set; }
        decimal[] CostOfSalesPeriods { get; set; }
        decimal TotalCostOfSales { get; set; }
        decimal[] SoldUnitsPeriods { get; set; }
        decimal TotalSoldUnits { get; set; }
    }
}
