// Replacement of the ORM runtime, written for this project from its calls (see README): conditions
// joined with AND or OR, in brackets; an empty one is always true.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace SD.LLBLGen.Pro.ORMSupportClasses
{
    public class PredicateExpression : Predicate, IPredicateExpression, IEnumerable<IPredicate>, ISqlFragment
    {
        private readonly List<KeyValuePair<string, IPredicate>> _predicates = new List<KeyValuePair<string, IPredicate>>();

        public PredicateExpression()
        {
        }

        public PredicateExpression(IPredicate predicate)
        {
            Add(predicate);
        }

        public IPredicateExpression Add(IPredicate predicate)
        {
            return AddWithAnd(predicate);
        }

        /// <summary>
        /// A null predicate adds nothing.
        /// </summary>
        public IPredicateExpression AddWithAnd(IPredicate predicate)
        {
            return Append("AND", predicate);
        }

        public IPredicateExpression AddWithOr(IPredicate predicate)
        {
            return Append("OR", predicate);
        }

        private IPredicateExpression Append(string joiner, IPredicate predicate)
        {
            if (predicate != null)
            {
                _predicates.Add(new KeyValuePair<string, IPredicate>(joiner, predicate));
            }
            return this;
        }

        string ISqlFragment.ToSql(QueryWriter writer)
        {
            if (_predicates.Count == 0)
            {
                return "1 = 1";
            }
            var parts = _predicates.Select((p, i) => (i == 0 ? string.Empty : " " + p.Key + " ") + writer.Write(p.Value));
            return "(" + string.Concat(parts) + ")";
        }

        public IEnumerator<IPredicate> GetEnumerator()
        {
            return _predicates.Select(p => p.Value).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
