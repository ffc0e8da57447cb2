namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// How an inventory pool is costed; the other pools keep an actual cost.
    /// </summary>
    public enum InventoryPoolType
    {
        CostAverage,
        ActualCost
    }
}
