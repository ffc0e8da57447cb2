using Microsoft.Data.Sqlite;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.Report.Services.Example
{
    /// <summary>
    /// The host's company file: a SQLite file made from Schema.sql. It must exist; it is never
    /// created here.
    /// </summary>
    public class CompanyFile : ICompanyFile
    {
        public CompanyFile(string path)
        {
            Connection = new SqliteConnectionStringBuilder { DataSource = path, Mode = SqliteOpenMode.ReadWrite }.ToString();
        }

        public string Connection { get; }
    }
}
