namespace VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Inventory
{
    /// <summary>
    /// A row with its item's average cost and quantity on hand.
    /// </summary>
    public interface IHaveAverageCost
    {
        decimal? AverageCost { get; set; }
        decimal OnHand { get; set; }
    }
}
