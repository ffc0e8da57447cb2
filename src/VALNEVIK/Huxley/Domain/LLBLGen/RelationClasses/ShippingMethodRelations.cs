/*
 * Relations that join ShippingMethod.RecordId to the ShippingMethodId field of business events,
 * purchase orders and purchase quotes. Every getter builds a new EntityRelation from the field
 * descriptors, with the shipping method key first.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.RelationClasses
{
    public class ShippingMethodRelations
    {
        public IEntityRelation BusinessEventEntityUsingShippingMethodId => new EntityRelation(ShippingMethodFields.RecordId, BusinessEventFields.ShippingMethodId);
        public IEntityRelation PurchaseOrderEntityUsingShippingMethodId => new EntityRelation(ShippingMethodFields.RecordId, PurchaseOrderFields.ShippingMethodId);
        public IEntityRelation PurchaseQuoteEntityUsingShippingMethodId => new EntityRelation(ShippingMethodFields.RecordId, PurchaseQuoteFields.ShippingMethodId);
    }
}
