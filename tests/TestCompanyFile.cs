/*
 * Gives each test its own SQLite company file. The constructor runs Schema.sql into a new
 * temporary database and opens it as a CompanyFile. Insert then adds rows whose columns are the
 * properties of anonymous objects, and returns the instance so calls can be chained. Dispose
 * clears pooled connections and deletes the database file.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;
using VALNEVIK.Huxley.Report.Services.Example;

namespace VALNEVIK.Huxley.Report.Services.Tests
{
    /// <summary>
    /// A fresh company file made from Schema.sql, opened through the example's host class.
    /// </summary>
    public sealed class TestCompanyFile : IDisposable
    {
        /// <summary>
        /// A new GUID file name per instance keeps tests from sharing or overwriting each other's
        /// data.
        /// </summary>
        private readonly string _path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");

        public TestCompanyFile()
        {
            // The schema must exist before CompanyFile opens the path.
            Execute(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Schema.sql")));
            CompanyFile = new CompanyFile(_path);
        }

        public CompanyFile CompanyFile { get; }

        /// <summary>
        /// Inserts one row whose columns are the properties of the given object.
        /// </summary>
        public TestCompanyFile Insert(string table, object row)
        {
            var properties = row.GetType().GetProperties();
            // Column names are the property names, written into the SQL as they stand, while the
            // values are passed as parameters.
            Execute(string.Format("INSERT INTO {0} ({1}) VALUES ({2})", table,
                    string.Join(", ", properties.Select(p => p.Name)),
                    string.Join(", ", properties.Select(p => "@" + p.Name))),
                properties.Select(p => new SqliteParameter("@" + p.Name, p.GetValue(row) ?? DBNull.Value)).ToArray());
            return this;
        }

        private void Execute(string sql, params SqliteParameter[] parameters)
        {
            // Each statement opens and closes its own connection, so no connection stays open
            // between inserts.
            using (var connection = new SqliteConnection("Data Source=" + _path))
            using (var command = connection.CreateCommand())
            {
                connection.Open();
                command.CommandText = sql;
                command.Parameters.AddRange(parameters);
                command.ExecuteNonQuery();
            }
        }

        public void Dispose()
        {
            // Pooled connections can keep the file open, and then the delete would fail.
            SqliteConnection.ClearAllPools();
            File.Delete(_path);
        }
    }
}
