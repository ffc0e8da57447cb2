/*
 * Item entity; Relations hands back a newly constructed ItemRelations on each read.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.RelationClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses
{
    public class ItemEntity : EntityBase2
    {
        public static ItemRelations Relations => new ItemRelations();
    }
}
