// Replacement of the ORM runtime, written for this project from its calls (see README): two operands
// joined, with the condition that On gives.
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace SD.LLBLGen.Pro.QuerySpec
{
    public class JoinOperand : IJoinOperand, ISqlFragment
    {
        private readonly IJoinOperand _left;
        private readonly IJoinOperand _right;
        private readonly string _joinType;
        private readonly EntityRelation _relation;
        private IPredicate _on;

        internal JoinOperand(IJoinOperand left, string joinType, IJoinOperand right)
        {
            _left = left;
            _joinType = joinType;
            _right = right;
        }

        /// <summary>
        /// A join over a relation, which adds the relation's entity that the left operand lacks.
        /// </summary>
        internal JoinOperand(IJoinOperand left, string joinType, IEntityRelation relation)
        {
            _left = left;
            _joinType = joinType;
            _relation = (EntityRelation)relation;
            _on = _relation.PrimaryKeyField == _relation.ForeignKeyField;
        }

        /// <summary>
        /// The names under which the operand's entities stand in the query.
        /// </summary>
        internal System.Collections.Generic.IEnumerable<string> Sources()
        {
            var left = _left is JoinOperand join ? join.Sources() : new[] { ((IEntitySource)_left).SourceName };
            return System.Linq.Enumerable.Concat(left, new[] { RightSourceName() });
        }

        private string RightSourceName()
        {
            if (_relation == null)
            {
                return ((IEntitySource)_right).SourceName;
            }
            var present = _left is JoinOperand join ? join.Sources() : new[] { ((IEntitySource)_left).SourceName };
            return System.Linq.Enumerable.Contains(present, _relation.PrimaryKeyField.ContainingObjectName)
                ? _relation.ForeignKeyField.ContainingObjectName
                : _relation.PrimaryKeyField.ContainingObjectName;
        }

        public IJoinOperand On(IPredicate predicate)
        {
            _on = predicate;
            return this;
        }

        string ISqlFragment.ToSql(QueryWriter writer)
        {
            var right = _relation == null ? writer.Write(_right) : QueryWriter.Quote(RightSourceName());
            return writer.Write(_left) + " " + _joinType + " JOIN " + right + " ON " + writer.Write(_on);
        }
    }
}
