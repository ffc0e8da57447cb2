// Replacement of the ORM runtime, written for this project from its calls (see README): what a FROM
// clause is built of: an entity query or a join of two operands.
namespace SD.LLBLGen.Pro.QuerySpec
{
    public interface IJoinOperand
    {
    }
}
