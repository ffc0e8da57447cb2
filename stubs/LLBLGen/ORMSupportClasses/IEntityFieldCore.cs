// Replacement of the ORM runtime, written for this project from its calls (see README): a field of an entity or of a projection.
namespace SD.LLBLGen.Pro.ORMSupportClasses
{
    public interface IEntityFieldCore : IExpression
    {
    }
}
