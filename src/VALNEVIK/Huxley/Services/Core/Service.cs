using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.Services.Core
{
    /// <summary>
    /// Base of every service: holds the company file it was created for.
    /// </summary>
    public abstract class Service
    {
        protected Service(ICompanyFile companyFile)
        {
            CompanyFile = companyFile;
        }

        public ICompanyFile CompanyFile { get; }
    }
}
