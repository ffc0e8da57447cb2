/*
 * BusinessEvent entity whose only own member hands out a fresh BusinessEventRelations object on
 * each read.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.RelationClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses
{
    public class BusinessEventEntity : EntityBase2
    {
        public static BusinessEventRelations Relations => new BusinessEventRelations();
    }
}
