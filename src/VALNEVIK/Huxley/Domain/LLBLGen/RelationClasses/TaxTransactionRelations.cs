/*
 * Relations that join TaxTransaction.RecordId to the TaxTransactionId on business event lines,
 * purchase order lines and purchase quote lines. Each read builds a new EntityRelation from the
 * field descriptors, with the tax transaction key first.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.RelationClasses
{
    public class TaxTransactionRelations
    {
        public IEntityRelation BusinessEventLineEntityUsingTaxTransactionId => new EntityRelation(TaxTransactionFields.RecordId, BusinessEventLineFields.TaxTransactionId);
        public IEntityRelation PurchaseOrderLineEntityUsingTaxTransactionId => new EntityRelation(TaxTransactionFields.RecordId, PurchaseOrderLineFields.TaxTransactionId);
        public IEntityRelation PurchaseQuoteLineEntityUsingTaxTransactionId => new EntityRelation(TaxTransactionFields.RecordId, PurchaseQuoteLineFields.TaxTransactionId);
    }
}
