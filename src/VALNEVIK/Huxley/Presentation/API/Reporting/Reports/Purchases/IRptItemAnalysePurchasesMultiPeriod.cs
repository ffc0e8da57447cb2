namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases
{
    /// <summary>
    /// One item's purchases or units bought in each month of a fiscal year.
    /// </summary>
    public interface IRptItemAnalysePurchasesMultiPeriod
    {
        int Id { get; }
        decimal[] PurchasesPeriods { get; set; }
        decimal TotalPurchases { get; set; }
        decimal[] UnitsBoughtPeriods { get; set; }
        decimal TotalUnitsBought { get; set; }
    }
}
