// Replacement of the ORM runtime, written for this project from its calls (see README): the SQL
// functions that the project's projections call.
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace SD.LLBLGen.Pro.QuerySpec
{
    public static class Functions
    {
        /// <summary>
        /// whenTrue where the condition (a predicate or a flag field) holds, else whenFalse; a null
        /// branch gives NULL.
        /// </summary>
        public static FunctionMappingExpression IIF(object condition, object whenTrue, object whenFalse)
        {
            return new FunctionMappingExpression("(CASE WHEN {0} THEN {1} ELSE {2} END)", condition, whenTrue, whenFalse);
        }

        /// <summary>
        /// The value as an expression of the query.
        /// </summary>
        public static FunctionMappingExpression Constant(object value)
        {
            return new FunctionMappingExpression("{0}", value);
        }

        public static FunctionMappingExpression Coalesce(object value, object whenNull)
        {
            return new FunctionMappingExpression("COALESCE({0}, {1})", value, whenNull);
        }
    }
}
