/*
 * Holds one SQLite connection, made unopened from the connection string, for a report call's
 * adapters; disposing the context disposes the connection.
 */
using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories
{
    internal sealed class AdapterContext : IAdapterContext
    {
        public AdapterContext(string connection)
        {
            DbConnection = new SqliteConnection(connection);
        }

        public DbConnection DbConnection { get; }

        public void Dispose()
        {
            DbConnection.Dispose();
        }
    }
}
