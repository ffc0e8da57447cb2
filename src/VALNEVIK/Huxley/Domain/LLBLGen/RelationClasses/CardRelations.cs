/*
 * Relations from Card.RecordId to the CardId field of BusinessEvent, PurchaseOrder and
 * PurchaseQuote. Each getter builds a new EntityRelation and passes the card's record id field
 * first.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.RelationClasses
{
    public class CardRelations
    {
        public IEntityRelation BusinessEventEntityUsingCardId => new EntityRelation(CardFields.RecordId, BusinessEventFields.CardId);
        public IEntityRelation PurchaseOrderEntityUsingCardId => new EntityRelation(CardFields.RecordId, PurchaseOrderFields.CardId);
        public IEntityRelation PurchaseQuoteEntityUsingCardId => new EntityRelation(CardFields.RecordId, PurchaseQuoteFields.CardId);
    }
}
