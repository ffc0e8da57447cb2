/*
 * PurchaseOrder entity whose only own member, Relations, constructs a new PurchaseOrderRelations
 * on every read.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.RelationClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses
{
    public class PurchaseOrderEntity : EntityBase2
    {
        public static PurchaseOrderRelations Relations => new PurchaseOrderRelations();
    }
}
