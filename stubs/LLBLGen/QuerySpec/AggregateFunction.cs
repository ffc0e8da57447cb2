// Replacement of the ORM runtime, written for this project from its calls (see README): an aggregate
// of a field, such as COUNT.
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace SD.LLBLGen.Pro.QuerySpec
{
    public sealed class AggregateFunction : IExpression, ISqlFragment
    {
        internal AggregateFunction(string name, IExpression field)
        {
            Name = name;
            Field = field;
        }

        internal string Name { get; }
        internal IExpression Field { get; }

        string ISqlFragment.ToSql(QueryWriter writer)
        {
            return Name + "(" + writer.Write(Field) + ")";
        }
    }
}
