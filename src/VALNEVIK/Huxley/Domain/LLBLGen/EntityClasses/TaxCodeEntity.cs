/*
 * Tax code entity holding its code, rate, type and threshold, plus slots for related rows: the
 * paid account, the collected account and the consolidated codes it owns. Each static prefetch
 * element joins TaxCodeFields.RecordId to the matching id on the related entity. Each element's
 * name string is the same as the property it fills here.
 */
using System.Collections.Generic;
using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses
{
    public class TaxCodeEntity : EntityBase2
    {
        public int RecordId { get; set; }
        /// <summary>
        /// Read-only alias of RecordId, so setting RecordId changes Id as well.
        /// </summary>
        public int Id => RecordId;
        public string Code { get; set; }
        public double Rate { get; set; }
        public TaxCodeType TaxCodeType { get; set; }
        public decimal Threshold { get; set; }
        public TaxCodePaidAccountEntity TaxCodePaidAccount { get; set; }
        public TaxCodeCollectedAccountEntity TaxCodeCollectedAccount { get; set; }
        /// <summary>
        /// Starts as an empty list, so it stays non-null until something assigns null.
        /// </summary>
        public List<ConsolidatedTaxCodeEntity> ConsolidatedTaxCodesUsingTaxCodeOwner { get; set; } = new List<ConsolidatedTaxCodeEntity>();

        public static IPrefetchPathElement2 PrefetchPathTaxCodePaidAccount =>
            new PrefetchPathElement2("TaxCodePaidAccount", typeof(TaxCodePaidAccountEntity), TaxCodeFields.RecordId, TaxCodePaidAccountFields.TaxCodeRecordId);

        public static IPrefetchPathElement2 PrefetchPathTaxCodeCollectedAccount =>
            new PrefetchPathElement2("TaxCodeCollectedAccount", typeof(TaxCodeCollectedAccountEntity), TaxCodeFields.RecordId, TaxCodeCollectedAccountFields.TaxCodeRecordId);

        public static IPrefetchPathElement2 PrefetchPathConsolidatedTaxCodesUsingTaxCodeOwner =>
            new PrefetchPathElement2("ConsolidatedTaxCodesUsingTaxCodeOwner", typeof(ConsolidatedTaxCodeEntity), TaxCodeFields.RecordId, ConsolidatedTaxCodeFields.TaxCodeOwnerRecordId);
    }
}
