/*
 * Job entity; Relations returns a new JobRelations object on each read.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.RelationClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses
{
    public class JobEntity : EntityBase2
    {
        public static JobRelations Relations => new JobRelations();
    }
}
