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
        private IPredicate _on;

        internal JoinOperand(IJoinOperand left, string joinType, IJoinOperand right)
        {
            _left = left;
            _joinType = joinType;
            _right = right;
        }

        public IJoinOperand On(IPredicate predicate)
        {
            _on = predicate;
            return this;
        }

        string ISqlFragment.ToSql(QueryWriter writer)
        {
            return writer.Write(_left) + " " + _joinType + " JOIN " + writer.Write(_right) + " ON " + writer.Write(_on);
        }
    }
}
