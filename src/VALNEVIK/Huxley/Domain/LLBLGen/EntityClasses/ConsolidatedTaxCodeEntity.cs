/*
 * Links tax-code record ids: the owner id always holds a value, while the element id can be null.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses
{
    public class ConsolidatedTaxCodeEntity : EntityBase2
    {
        public int TaxCodeOwnerRecordId { get; set; }
        public int? TaxCodeElementRecordId { get; set; }
    }
}
