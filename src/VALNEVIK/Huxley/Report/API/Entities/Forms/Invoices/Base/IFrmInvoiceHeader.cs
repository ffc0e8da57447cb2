using System;
using VALNEVIK.Huxley.Presentation.API;

namespace VALNEVIK.Huxley.Report.API.Entities.Forms.Invoices.Base
{
    /// <summary>
    /// The header of a printed invoice, order or quote.
    /// </summary>
    public interface IFrmInvoiceHeader : IUidable
    {
        int Id { get; }
        string InvoiceNo { get; }
        DateTime? DueDate { get; }
        decimal? Balance { get; }
        string CRN { get; set; }
        string BillerCode { get; set; }
    }
}
