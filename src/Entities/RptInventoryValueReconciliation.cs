/*
 * Serializable row tying one inventory item to its asset account for a value reconciliation, with
 * an average cost and an account label derived on each read.
 */
using System;
using VALNEVIK.Huxley.Report.API.Entities;

namespace VALNEVIK.Huxley.Report.Services.Entities
{
    [Serializable]
    public class RptInventoryValueReconciliation : IRptInventoryValueReconciliation
    {
        public int Id { get; set; }

        public int AccountId { get; set; }

        public string AccountType { get; set; }

        public string AccountNumber { get; set; }

        public string AccountName { get; set; }

        public int ItemId { get; set; }

        public string ItemNumber { get; set; }

        public string ItemName { get; set; }

        public string ItemDescription { get; set; }

        public decimal? AverageCost
        {
            get
            {
                // Divides CurrentValueOnHand by QuantityOnHand, so 150 over 12 gives 12.5. A null
                // or zero quantity returns 0 instead of dividing, and a null value counts as 0.
                return QuantityOnHand == null || QuantityOnHand == 0 ? (0.0M) : (CurrentValueOnHand.GetValueOrDefault())/Convert.ToDecimal(QuantityOnHand);
            }
        }
        public string SellingUnitOfMeasure { get; set; }
        public decimal? BaseSellingPrice { get; set; }
        public string BuyingUnitOfMeasure { get; set; }
        public decimal? LastPuchasedPrice { get; set; }
        public double? QuantityOnHand { get; set; }
        public double? QuantityOnHandAsOfDate { get; set; }

        public decimal? StandardCost { get; set; }

        public string AssetAccount
        {
            get
            {
                // String concatenation turns a null number or name into an empty string, so when
                // both are null the result is a single space.
                return AccountNumber + " " + AccountName;
            }
        }

        public decimal? CurrentValue { get; set; }

        public decimal? CurrentValueOnHand { get; set; }

        public decimal AccountBalance { get; set; }

    }
}
