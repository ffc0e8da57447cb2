// Replacement of the ORM runtime, written for this project from its calls (see README): more SQL
// functions.
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace SD.LLBLGen.Pro.QuerySpec
{
    public static class MoreFunctions
    {
        public static FunctionMappingExpression Round(IExpression expression, object decimals)
        {
            return new FunctionMappingExpression("ROUND({0}, {1})", expression, decimals);
        }
    }
}
