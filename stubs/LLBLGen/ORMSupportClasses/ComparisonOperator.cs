// Replacement of the ORM runtime, written for this project from its calls (see README): the operator of a comparison predicate.
namespace SD.LLBLGen.Pro.ORMSupportClasses
{
    public enum ComparisonOperator
    {
        Equal,
        NotEqual,
        GreaterEqual,
        GreaterThan,
        LessEqual,
        LesserThan
    }
}
