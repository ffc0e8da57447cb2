/*
 * AutoBuildComponent entity with no members of its own; EntityBase2 supplies everything.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses
{
    public class AutoBuildComponentEntity : EntityBase2
    {
    }
}
