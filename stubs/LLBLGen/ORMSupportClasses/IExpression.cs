// Replacement of the ORM runtime, written for this project from its calls (see README): an expression that a query can select, compare or compute with.
namespace SD.LLBLGen.Pro.ORMSupportClasses
{
    public interface IExpression
    {
    }
}
