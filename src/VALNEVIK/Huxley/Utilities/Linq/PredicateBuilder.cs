/*
 * Builds a row condition: True holds for every row, and And joins another condition with a
 * short-circuit AND.
 */
using System;
using System.Linq.Expressions;

namespace VALNEVIK.Huxley.Utilities.Linq
{
    /// <summary>
    /// Builds a row condition one part at a time.
    /// </summary>
    public static class PredicateBuilder
    {
        public static Expression<Func<T, bool>> True<T>()
        {
            return row => true;
        }

        public static Expression<Func<T, bool>> And<T>(this Expression<Func<T, bool>> left, Expression<Func<T, bool>> right)
        {
            // The right condition is invoked on the left's parameter, so the result keeps a single
            // row parameter.
            return Expression.Lambda<Func<T, bool>>(Expression.AndAlso(left.Body, Expression.Invoke(right, left.Parameters)), left.Parameters);
        }
    }
}
