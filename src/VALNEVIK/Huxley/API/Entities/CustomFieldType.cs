namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// The record kind a custom field belongs to; same values as the same-named CustomListType.
    /// </summary>
    public enum CustomFieldType
    {
        CardMaintenance = 1,
        Item = 2
    }
}
