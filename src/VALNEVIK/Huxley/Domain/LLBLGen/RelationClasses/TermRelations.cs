/*
 * Relations that join Term.RecordId to the plural-named TermsId field on business events, purchase
 * orders and purchase quotes, each relation built anew on every read.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.RelationClasses
{
    public class TermRelations
    {
        public IEntityRelation BusinessEventEntityUsingTermsId => new EntityRelation(TermFields.RecordId, BusinessEventFields.TermsId);
        public IEntityRelation PurchaseOrderEntityUsingTermsId => new EntityRelation(TermFields.RecordId, PurchaseOrderFields.TermsId);
        public IEntityRelation PurchaseQuoteEntityUsingTermsId => new EntityRelation(TermFields.RecordId, PurchaseQuoteFields.TermsId);
    }
}
