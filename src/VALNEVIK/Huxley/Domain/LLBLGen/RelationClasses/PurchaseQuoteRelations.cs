/*
 * Relation from PurchaseQuote.RecordId to PurchaseQuoteLine.PurchaseQuoteId, created anew on every
 * read, so a query can join a quote to its lines.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.RelationClasses
{
    public class PurchaseQuoteRelations
    {
        public IEntityRelation PurchaseQuoteLineEntityUsingParentPurchaseQuoteId => new EntityRelation(PurchaseQuoteFields.RecordId, PurchaseQuoteLineFields.PurchaseQuoteId);
    }
}
