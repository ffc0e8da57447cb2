/*
 * Holds a location's id together with its name and identifier strings.
 */
namespace VALNEVIK.Huxley.Report.Services.Repositories.Inventory
{
    public class ItemLocation
    {
        public int LocationId { get; set; }

        public string Name { get; set; }

        public string Identifier { get; set; }
    }
}
