/*
 * Extension methods that turn an entity field and values into LLBLGen predicates. BuildInPredicate
 * builds an IN test over a value list, and BuildPredicate maps a ComparisonOperator to the
 * matching field comparison. Both return null where they build no predicate, so callers must
 * accept a null result.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;
using System;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Domain;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Utilities;
using System.Collections.Generic;
using System.Collections;
using VALNEVIK.Huxley.Utilities.Collections;
using SD.LLBLGen.Pro.QuerySpec;

namespace VALNEVIK.Huxley.Report.Services.FilterProperties
{
    public static class LLBLGenPredicateBuilder
    {
        /// <summary>
        /// A settable static that sets the batch size for both BuildInPredicate and
        /// ItemAnalyseSalesIdBatcher, so changing it changes both; RptBaseFilterProperties keeps
        /// its own constant of the same value.
        /// </summary>
        public static int MaxInParameterLength = 1000;

        /// <summary>
        /// Returns null for null or empty lists. More than MaxInParameterLength values are split
        /// into IN clauses of at most that many, joined with OR. Values are enumerated twice.
        /// </summary>
        public static IPredicate BuildInPredicate<T>(this EntityField2 field, IEnumerable<T> values)
        {
            if (values != null)
            {
                var arrayLength = values.Count();
                if (arrayLength > 0)
                {
                    var predicate = new PredicateExpression();
                    // For example, 2300 values give three IN clauses of 1000, 1000 and 300 values.
                    foreach (var batch in values.Split(MaxInParameterLength))
                    {
                        // ToList turns each batch into a list before it is passed to the field's
                        // In comparison.
                        predicate.AddWithOr(field.In(batch.ToList()));
                    }
                    return predicate;
                }
            }

            return null;
        }

        public static IPredicate BuildPredicate(this EntityField2 field, ComparisonOperator oOperator, object value)
        {
            // An operator with no case below gets null, not an exception.
            switch (oOperator)
            {
                case ComparisonOperator.Equal:
                    return field.Equal(value);

                case ComparisonOperator.NotEqual:
                    return field.NotEqual(value);

                case ComparisonOperator.GreaterEqual:
                    return field.GreaterEqual(value);

                case ComparisonOperator.GreaterThan:
                    return field.GreaterThan(value);

                case ComparisonOperator.LessEqual:
                    return field.LesserEqual(value);

                case ComparisonOperator.LesserThan:
                    return field.LesserThan(value);

                default:
                    return null;
            }
        }
    }
}
