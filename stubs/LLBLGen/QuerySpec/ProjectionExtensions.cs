// Replacement of the ORM runtime, written for this project from its calls (see README): marks, inside
// a projection lambda, an expression whose value the query selects.
using System;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace SD.LLBLGen.Pro.QuerySpec
{
    public static class ProjectionExtensions
    {
        /// <summary>
        /// Stands in a projection lambda for the selected value of the expression; it has no value
        /// of its own outside one.
        /// </summary>
        public static T ToValue<T>(this IExpression expression)
        {
            throw new NotSupportedException("ToValue stands only in a projection that a query selects.");
        }
    }
}
