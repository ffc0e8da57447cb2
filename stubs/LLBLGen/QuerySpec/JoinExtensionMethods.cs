// Replacement of the ORM runtime, written for this project from its calls (see README): starts a join
// of two operands; On completes it.
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace SD.LLBLGen.Pro.QuerySpec
{
    public static class JoinExtensionMethods
    {
        public static JoinOperand InnerJoin(this IJoinOperand left, IJoinOperand right)
        {
            return new JoinOperand(left, "INNER", right);
        }

        public static JoinOperand InnerJoin(this IJoinOperand left, IEntityRelation relation)
        {
            return new JoinOperand(left, "INNER", relation);
        }

        public static JoinOperand LeftJoin(this IJoinOperand left, IEntityRelation relation)
        {
            return new JoinOperand(left, "LEFT", relation);
        }

        /// <summary>
        /// Keeps every row of the left operand; the right operand's fields read null where nothing matches.
        /// </summary>
        public static JoinOperand LeftJoin(this IJoinOperand left, IJoinOperand right)
        {
            return new JoinOperand(left, "LEFT", right);
        }
    }
}
