// Replacement of the ORM runtime, written for this project from its calls (see README): runs SQL on
// the connection it is given, opening it when closed and closing what it opened when disposed.
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace SD.LLBLGen.Pro.ORMSupportClasses
{
    public abstract class DataAccessAdapterBase : IDataAccessAdapter
    {
        private readonly DbConnection _connection;
        private readonly bool _opened;

        protected DataAccessAdapterBase(DbConnection connection)
        {
            _connection = connection;
            if (_connection.State != ConnectionState.Open)
            {
                _connection.Open();
                _opened = true;
            }
        }

        /// <summary>
        /// How many values a query may send, which SQLite bounds.
        /// </summary>
        public int ParameterBlockSize { get; set; } = 900;

        /// <summary>
        /// The names of the result's columns go into columns when it is given.
        /// </summary>
        internal List<object[]> FetchRows(ISqlFragment query, List<string> columns = null)
        {
            var writer = new QueryWriter();
            var rows = new List<object[]>();
            using (var command = _connection.CreateCommand())
            {
                command.CommandText = query.ToSql(writer);
                for (var i = 0; i < writer.Parameters.Count; i++)
                {
                    var parameter = command.CreateParameter();
                    parameter.ParameterName = "@p" + i;
                    parameter.Value = writer.Parameters[i];
                    command.Parameters.Add(parameter);
                }
                using (var reader = command.ExecuteReader())
                {
                    for (var i = 0; columns != null && i < reader.FieldCount; i++)
                    {
                        columns.Add(reader.GetName(i));
                    }
                    while (reader.Read())
                    {
                        var row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        rows.Add(row);
                    }
                }
            }
            return rows;
        }

        public void Dispose()
        {
            if (_opened)
            {
                _connection.Close();
            }
        }
    }
}
