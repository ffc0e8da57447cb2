/*
 * Adapter whose constructor hands the caller's DbConnection straight to DataAccessAdapterBase and
 * adds no behaviour of its own.
 */
using System.Data.Common;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.DatabaseSpecific
{
    public class DataAccessAdapter : DataAccessAdapterBase
    {
        public DataAccessAdapter(DbConnection connection) : base(connection)
        {
        }
    }
}
