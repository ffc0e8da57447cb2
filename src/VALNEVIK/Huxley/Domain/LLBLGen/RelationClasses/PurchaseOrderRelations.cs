/*
 * Relation from PurchaseOrder.RecordId to PurchaseOrderLine.PurchaseOrderId, created anew on every
 * read, so a query can join an order to its lines.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.RelationClasses
{
    public class PurchaseOrderRelations
    {
        public IEntityRelation PurchaseOrderLineEntityUsingParentPurchaseOrderId => new EntityRelation(PurchaseOrderFields.RecordId, PurchaseOrderLineFields.PurchaseOrderId);
    }
}
