/*
 * Relations that join Item.RecordId to the ItemId on business event lines, purchase order lines
 * and purchase quote lines, each built fresh on every read with the item key first.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.RelationClasses
{
    public class ItemRelations
    {
        public IEntityRelation BusinessEventLineEntityUsingItemId => new EntityRelation(ItemFields.RecordId, BusinessEventLineFields.ItemId);
        public IEntityRelation PurchaseOrderLineEntityUsingItemId => new EntityRelation(ItemFields.RecordId, PurchaseOrderLineFields.ItemId);
        public IEntityRelation PurchaseQuoteLineEntityUsingItemId => new EntityRelation(ItemFields.RecordId, PurchaseQuoteLineFields.ItemId);
    }
}
