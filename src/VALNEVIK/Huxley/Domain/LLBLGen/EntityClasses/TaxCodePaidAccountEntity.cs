/*
 * Pairs a tax code record id with an account record id, both plain ints.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses
{
    public class TaxCodePaidAccountEntity : EntityBase2
    {
        public int TaxCodeRecordId { get; set; }
        public int AccountRecordId { get; set; }
    }
}
