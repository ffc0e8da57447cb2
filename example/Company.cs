using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Report.Services.Example
{
    /// <summary>
    /// The company's details as the host reads them from the company file.
    /// </summary>
    public class Company : ICompany
    {
        public string CompanyName { get; set; }
        public string Address { get; set; }
        public string ABN { get; set; }
        public string ACN { get; set; }
        public string ABNBranch { get; set; }
        public string Email { get; set; }
        public string FaxNumber { get; set; }
        public string PhoneNumber { get; set; }
        public string PayeeNumber { get; set; }
        public string SalesTaxNO { get; set; }
    }
}
