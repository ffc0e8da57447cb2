/*
 * PurchaseQuote entity; Relations builds and returns a new PurchaseQuoteRelations each time it is
 * read.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.RelationClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses
{
    public class PurchaseQuoteEntity : EntityBase2
    {
        public static PurchaseQuoteRelations Relations => new PurchaseQuoteRelations();
    }
}
