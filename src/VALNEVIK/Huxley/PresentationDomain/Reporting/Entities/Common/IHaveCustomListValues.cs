namespace VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Common
{
    /// <summary>
    /// A row with the values of its item's custom lists 1 to 3.
    /// </summary>
    public interface IHaveCustomListValues
    {
        string CustomList1 { get; set; }
        string CustomList2 { get; set; }
        string CustomList3 { get; set; }
    }
}
