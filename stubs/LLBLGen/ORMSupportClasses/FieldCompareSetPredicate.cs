// Replacement of the ORM runtime, written for this project from its calls (see README): an expression
// IN a list of values or IN the rows of a sub-query.
using System.Collections;
using System.Linq;

namespace SD.LLBLGen.Pro.ORMSupportClasses
{
    public class FieldCompareSetPredicate : Predicate, ISqlFragment
    {
        private readonly IExpression _field;
        private readonly object _set;

        /// <summary>
        /// The set is a list of values or a query part (a sub-query).
        /// </summary>
        public FieldCompareSetPredicate(IExpression field, object set)
        {
            _field = field;
            _set = set;
        }

        string ISqlFragment.ToSql(QueryWriter writer)
        {
            var set = _set is ISqlFragment subQuery
                ? subQuery.ToSql(writer)
                : string.Join(", ", ((IEnumerable)_set).Cast<object>().Select(writer.AddParameter));
            return writer.Write(_field) + " IN (" + set + ")";
        }
    }
}
