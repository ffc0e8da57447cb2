/*
 * Settable IFormFilterParameters holding the form kind, the form ids and the company details;
 * FormIds and CompanyInfo stay null until set.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Report.API.FilterProperties.Form
{
    public class FormFilterParameters : IFormFilterParameters
    {
        public InvoiceFormType InvoiceFormType { get; set; }
        public IEnumerable<int> FormIds { get; set; }
        public ICompany CompanyInfo { get; set; }
    }
}
