// Replacement of the ORM runtime, written for this project from its calls (see README): an entity set
// of a query, under its table name or alias.
namespace SD.LLBLGen.Pro.QuerySpec
{
    internal interface IEntitySource
    {
        string SourceName { get; }
    }
}
