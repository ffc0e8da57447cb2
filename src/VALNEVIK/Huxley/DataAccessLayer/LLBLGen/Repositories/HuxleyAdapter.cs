using System.Data.Common;
using VALNEVIK.Huxley.Domain.LLBLGen.DatabaseSpecific;

namespace VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories
{
    /// <summary>
    /// The adapter every repository runs its queries on; disposing it closes the connection it
    /// opened.
    /// </summary>
    public class HuxleyAdapter : DataAccessAdapter
    {
        public HuxleyAdapter(DbConnection connection) : base(connection)
        {
        }
    }
}
