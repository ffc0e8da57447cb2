/*
 * Card entity whose Relations property builds a new CardRelations on every read.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.RelationClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses
{
    public class CardEntity : EntityBase2
    {
        public static CardRelations Relations => new CardRelations();
    }
}
