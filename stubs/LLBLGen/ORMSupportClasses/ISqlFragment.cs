// Replacement of the ORM runtime, written for this project from its calls (see README): a query part that writes itself as SQL for SQLite.
namespace SD.LLBLGen.Pro.ORMSupportClasses
{
    internal interface ISqlFragment
    {
        string ToSql(QueryWriter writer);
    }
}
