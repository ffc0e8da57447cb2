/*
 * Holds one journal line of an inventoried item as a serializable row. It adds the lookup key and
 * custom list interfaces to the item transactions report contract, and keeps location and account
 * as flat fields with a job object beside them.
 */
using System;
using VALNEVIK.Huxley.Presentation.API.PresentationEntities;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Jobs;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Common;

namespace VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Inventory
{
    /// <summary>
    /// One journalled line of an inventoried item, with its location, stock account and job.
    /// </summary>
    [Serializable]
    public class RptInventoryItemTransactions : IRptItemTransactions, ILookupKey, IHaveCustomListValues
    {
        public int Id { get; set; }
        public int ItemId { get; set; }
        public string ItemNumber { get; set; }
        public string ItemName { get; set; }
        public DateTime Date { get; set; }
        public int JournalType { get; set; }
        public int BusinessEventId { get; set; }
        public string IdNumber { get; set; }
        public string Memo { get; set; }
        public decimal Quantity { get; set; }
        public decimal Amount { get; set; }
        public decimal ExpensableTaxAmount { get; set; }
        /// <summary>
        /// Nullable, so a line may carry no location; the identifier and name strings below are
        /// neither cleared nor checked against it.
        /// </summary>
        public int? LocationId { get; set; }
        public string LocationIdentifier { get; set; }
        public string LocationName { get; set; }
        /// <summary>
        /// Nullable, so an unset account reads null rather than zero; AccountType is nullable on
        /// its own, and nothing keeps the two in step.
        /// </summary>
        public int? AccountId { get; set; }
        public int? AccountType { get; set; }
        public string AccountNumber { get; set; }
        public string AccountName { get; set; }
        /// <summary>
        /// Interface typed and null until set.
        /// </summary>
        public IRptJob Job { get; set; }
        public string CustomList1 { get; set; }
        public string CustomList2 { get; set; }
        public string CustomList3 { get; set; }
    }
}
