using System;
using System.Linq;
using System.Linq.Expressions;

namespace VALNEVIK.Huxley.Utilities.Linq
{
    /// <summary>
    /// Object initializer lambdas, () => new T { ... }, combined by joining their member assignments;
    /// the zero assigns nothing.
    /// </summary>
    public static class ObjectInitializerMonoid
    {
        public static Expression<Func<T>> GetZero<T>() where T : new()
        {
            return () => new T();
        }

        /// <summary>
        /// One initializer with the assignments of both, the second's last where both assign a member.
        /// </summary>
        public static Expression<Func<T>> Combine<T>(this Expression<Func<T>> first, Expression<Func<T>> second)
        {
            var bindings = Bindings(first).Concat(Bindings(second)).GroupBy(b => b.Member).Select(g => g.Last());
            return Expression.Lambda<Func<T>>(Expression.MemberInit(Expression.New(typeof(T)), bindings));
        }

        private static MemberBinding[] Bindings<T>(Expression<Func<T>> initializer)
        {
            return initializer.Body is MemberInitExpression init ? init.Bindings.ToArray() : new MemberBinding[0];
        }
    }
}
