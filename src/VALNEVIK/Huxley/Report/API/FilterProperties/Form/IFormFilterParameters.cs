using System.Collections.Generic;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Report.API.FilterProperties.Form
{
    /// <summary>
    /// The documents of one kind to print, and the company details to print on them.
    /// </summary>
    public interface IFormFilterParameters
    {
        InvoiceFormType InvoiceFormType { get; }
        IEnumerable<int> FormIds { get; }
        ICompany CompanyInfo { get; }
    }
}
