namespace VALNEVIK.Huxley.Report.API.FilterProperties
{
    /// <summary>
    /// The values of the item custom lists 1 to 3 that an item must have; an empty one asks none.
    /// </summary>
    public class RfItemFilterGroup
    {
        public string CustomListDesc1 { get; set; }
        public string CustomListDesc2 { get; set; }
        public string CustomListDesc3 { get; set; }
    }
}
