namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// The record kind a custom list belongs to; stored as its integer value.
    /// </summary>
    public enum CustomListType
    {
        CardMaintenance = 1,
        Item = 2,
        Inventory = Item
    }
}
