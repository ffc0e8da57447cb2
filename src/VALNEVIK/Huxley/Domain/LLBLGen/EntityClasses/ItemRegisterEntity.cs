/*
 * Plain properties over EntityBase2: three ints place the row, and five nullable decimals hold the
 * figures.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses
{
    /// <summary>
    /// An item's sales and purchases in one calendar month.
    /// </summary>
    public class ItemRegisterEntity : EntityBase2
    {
        public int ItemId { get; set; }
        public int Year { get; set; }
        public int Month { get; set; }
        /// <summary>
        /// Null differs from 0 here, so any total over these figures must decide how to treat null.
        /// </summary>
        public decimal? SoldAmount { get; set; }
        public decimal? CostOfSales { get; set; }
        public decimal? SoldUnits { get; set; }
        public decimal? PurchaseAmount { get; set; }
        public decimal? PurchaseUnits { get; set; }
    }
}
