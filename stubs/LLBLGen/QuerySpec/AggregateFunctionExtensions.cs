// Replacement of the ORM runtime, written for this project from its calls (see README): the aggregates
// that the project selects.
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace SD.LLBLGen.Pro.QuerySpec
{
    public static class AggregateFunctionExtensions
    {
        public static AggregateFunction Count(this IEntityFieldCore field)
        {
            return new AggregateFunction("COUNT", field);
        }

        public static AggregateFunction Sum(this IExpression expression)
        {
            return new AggregateFunction("SUM", expression);
        }
    }
}
