namespace VALNEVIK.Huxley.API.Core
{
    /// <summary>
    /// The host program, which creates the services that the company file's reports call.
    /// </summary>
    public interface IApplication
    {
        T CreateService<T>(ICompanyFile companyFile);
    }
}
