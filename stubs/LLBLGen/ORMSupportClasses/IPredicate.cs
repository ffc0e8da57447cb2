// Replacement of the ORM runtime, written for this project from its calls (see README): a condition of a WHERE, ON or HAVING clause.
namespace SD.LLBLGen.Pro.ORMSupportClasses
{
    public interface IPredicate
    {
    }
}
