// Replacement of the ORM runtime, written for this project from its calls (see README): a relation
// between two entities, which a join adds to a query.
namespace SD.LLBLGen.Pro.ORMSupportClasses
{
    public interface IEntityRelation
    {
    }
}
