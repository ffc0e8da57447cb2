namespace VALNEVIK.Huxley.Report.API.Entities
{
    /// <summary>
    /// One item at one location (or at none) with its quantity on hand.
    /// </summary>
    public interface IRptItemListSummary
    {
        int Id { get; }
        decimal? QuantityOnHand { get; }
        bool IsBought { get; }
        bool IsSold { get; }
        bool IsInventoried { get; }
        string CustomList1 { get; }
        string CustomList2 { get; }
        string CustomList3 { get; }
        int? SupplierId { get; }
    }
}
