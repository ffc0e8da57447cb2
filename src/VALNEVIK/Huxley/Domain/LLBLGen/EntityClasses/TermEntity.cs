/*
 * Term entity; reading Relations always constructs a new TermRelations.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.RelationClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses
{
    public class TermEntity : EntityBase2
    {
        public static TermRelations Relations => new TermRelations();
    }
}
