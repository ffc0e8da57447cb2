/*
 * A report view of an item, with its number, name, description, three custom lists, three custom
 * fields, active flag and quantity on hand.
 */
namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory
{
    public interface IRptItemSummary
    {
        int Id { get; }
        string ItemNumber { get; }
        string Name { get; }
        string Description { get; }
        string CustomList1 { get; }
        string CustomList2 { get; }
        string CustomList3 { get; }
        string CustomField1 { get; }
        string CustomField2 { get; }
        string CustomField3 { get; }
        bool IsActive { get; }
        /// <summary>
        /// The four linked account ids are nullable, so an item may lack any of them.
        /// </summary>
        int? IncomeAccountId { get; }
        int? AssetAccountId { get; }
        int? CostOfSalesAccountId { get; }
        int? ExpenseAccountId { get; }
        decimal QuantityOnHand { get; }
    }
}
