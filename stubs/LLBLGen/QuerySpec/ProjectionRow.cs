// Replacement of the ORM runtime, written for this project from its calls (see README): one fetched
// row, read by the index of each selected field.
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace SD.LLBLGen.Pro.QuerySpec
{
    public sealed class ProjectionRow
    {
        private readonly object[] _values;

        internal ProjectionRow(object[] values)
        {
            _values = values;
        }

        public T Get<T>(int index)
        {
            return (T)ValueReader.Read(_values[index], typeof(T));
        }
    }
}
