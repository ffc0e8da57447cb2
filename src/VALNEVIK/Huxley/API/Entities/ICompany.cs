/*
 * Declares the company details that forms print as read-only strings, so code that reads an
 * ICompany can get each value but cannot set it.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// The company's details that its forms print.
    /// </summary>
    public interface ICompany
    {
        string CompanyName { get; }
        string Address { get; }
        string ABN { get; }
        string ACN { get; }
        string ABNBranch { get; }
        string Email { get; }
        string FaxNumber { get; }
        string PhoneNumber { get; }
        string PayeeNumber { get; }
        string SalesTaxNO { get; }
    }
}
