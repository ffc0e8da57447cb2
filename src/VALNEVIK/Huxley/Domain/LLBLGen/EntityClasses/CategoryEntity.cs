/*
 * Category entity; Relations returns a newly built CategoryRelations each time it is read.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.RelationClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses
{
    public class CategoryEntity : EntityBase2
    {
        public static CategoryRelations Relations => new CategoryRelations();
    }
}
