namespace VALNEVIK.Huxley.API.Core
{
    /// <summary>
    /// The open company file that the host hands to every service.
    /// </summary>
    public interface ICompanyFile
    {
        /// <summary>
        /// Connection string of the company file's database.
        /// </summary>
        string Connection { get; }

        /// <summary>
        /// The company's details.
        /// </summary>
        VALNEVIK.Huxley.API.Entities.ICompany Company { get; }

        ILicence Licence { get; }

        IApplication Application { get; }

        /// <summary>
        /// The company's fiscal calendar.
        /// </summary>
        IAccountingProperties AccountingProperties { get; }

        /// <summary>
        /// The product and region of the company file.
        /// </summary>
        VALNEVIK.Huxley.API.Configuration.IProductProfile ProductProfile { get; }
    }
}
