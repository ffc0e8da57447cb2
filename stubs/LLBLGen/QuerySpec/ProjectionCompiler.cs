// Replacement of the ORM runtime, written for this project from its calls (see README): turns a
// projection lambda into the expressions that a query selects and the projector of its rows, each
// ToValue call becoming the read of one selected column.
using System.Collections.Generic;
using System.Linq.Expressions;
using SD.LLBLGen.Pro.ORMSupportClasses;
using LinqExpression = System.Linq.Expressions.Expression;

namespace SD.LLBLGen.Pro.QuerySpec
{
    internal sealed class ProjectionCompiler : ExpressionVisitor
    {
        private readonly List<object> _selected = new List<object>();
        private readonly ParameterExpression _row = LinqExpression.Parameter(typeof(ProjectionRow), "row");

        public static (object[] Selected, System.Func<ProjectionRow, T> Projector) Compile<T>(Expression<System.Func<T>> projection)
        {
            var compiler = new ProjectionCompiler();
            var body = compiler.Visit(projection.Body);
            return (compiler._selected.ToArray(), LinqExpression.Lambda<System.Func<ProjectionRow, T>>(body, compiler._row).Compile());
        }

        protected override LinqExpression VisitMethodCall(MethodCallExpression node)
        {
            if (node.Method.DeclaringType != typeof(ProjectionExtensions))
            {
                return base.VisitMethodCall(node);
            }
            var selected = LinqExpression.Lambda(node.Arguments[0]).Compile().DynamicInvoke();
            _selected.Add(selected);
            return LinqExpression.Call(_row, nameof(ProjectionRow.Get), new[] { node.Type }, LinqExpression.Constant(_selected.Count - 1));
        }
    }
}
