/*
 * Provides int-typed LLBLGen field descriptors for the ConsolidatedTaxCode entity. Its two
 * record-id columns let a query filter or join on either side.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class ConsolidatedTaxCodeFields
    {
        public static EntityField2 TaxCodeOwnerRecordId => new EntityField2("TaxCodeOwnerRecordId", "ConsolidatedTaxCode", typeof(int));
        public static EntityField2 TaxCodeElementRecordId => new EntityField2("TaxCodeElementRecordId", "ConsolidatedTaxCode", typeof(int));
    }
}
