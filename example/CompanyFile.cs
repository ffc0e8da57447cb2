using System;
using Microsoft.Data.Sqlite;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Report.Services.Example
{
    /// <summary>
    /// The host's company file: a SQLite file made from Schema.sql. It must exist; it is never
    /// created here. The company details, the licence and the fiscal calendar are read from its tables when asked for.
    /// </summary>
    public class CompanyFile : ICompanyFile
    {
        public CompanyFile(string path)
        {
            Connection = new SqliteConnectionStringBuilder { DataSource = path, Mode = SqliteOpenMode.ReadWrite }.ToString();
        }

        public string Connection { get; }

        /// <summary>
        /// The company row, or null when the file has none.
        /// </summary>
        public ICompany Company
        {
            get
            {
                return ReadFirstRow("SELECT CompanyName, Address, ABN, ACN, ABNBranch, Email, FaxNumber, PhoneNumber, PayeeNumber, SalesTaxNO FROM Company",
                    r => new Company
                    {
                        CompanyName = Text(r, 0), Address = Text(r, 1), ABN = Text(r, 2), ACN = Text(r, 3), ABNBranch = Text(r, 4), Email = Text(r, 5),
                        FaxNumber = Text(r, 6), PhoneNumber = Text(r, 7), PayeeNumber = Text(r, 8), SalesTaxNO = Text(r, 9)
                    });
            }
        }

        /// <summary>
        /// The licence row; a file without one has a licence with no data file Guid.
        /// </summary>
        public ILicence Licence
        {
            get
            {
                return ReadFirstRow("SELECT DataFileGuid, ProductCode, ComplianceRegion FROM Licence", r => new Licence
                    {
                        DataFileGuid = r.IsDBNull(0) ? (Guid?)null : Guid.Parse(r.GetString(0)),
                        ProductProfile = new ProductProfile { ProductCode = (ProductCode)r.GetInt32(1), ComplianceRegion = (ComplianceRegion)r.GetInt32(2) }
                    })
                    ?? new Licence();
            }
        }

        public IApplication Application { get; } = new Application();

        /// <summary>
        /// The licence's product profile.
        /// </summary>
        public IProductProfile ProductProfile => Licence.ProductProfile;

        /// <summary>
        /// The fiscal calendar row, or null when the file has none.
        /// </summary>
        public IAccountingProperties AccountingProperties
        {
            get
            {
                return ReadFirstRow("SELECT CurrentFiscalYear, LastFiscalMonth FROM AccountingProperty",
                    r => new AccountingProperties { CurrentFiscalYear = r.GetInt32(0), LastFiscalMonth = r.GetInt32(1) });
            }
        }

        private T ReadFirstRow<T>(string sql, Func<SqliteDataReader, T> read) where T : class
        {
            using (var connection = new SqliteConnection(Connection))
            using (var command = connection.CreateCommand())
            {
                connection.Open();
                command.CommandText = sql;
                using (var reader = command.ExecuteReader())
                {
                    return reader.Read() ? read(reader) : null;
                }
            }
        }

        private static string Text(SqliteDataReader reader, int ordinal)
        {
            return reader.IsDBNull(ordinal) ? null : reader.GetString(ordinal);
        }
    }
}
