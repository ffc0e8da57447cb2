/*
 * Holds a card id with a contact name, phone and fax as settable strings.
 */
namespace VALNEVIK.Huxley.Report.Services.Repositories.Inventory
{
    public class ItemCardContact
    {
        public int CardId { get; set; }

        public string Name { get; set; }

        public string Phone { get; set; }

        public string Fax { get; set; }
    }
}
