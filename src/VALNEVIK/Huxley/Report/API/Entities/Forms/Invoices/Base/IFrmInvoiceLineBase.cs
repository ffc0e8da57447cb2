/*
 * Empty marker interface for invoice lines; it declares no members.
 */
namespace VALNEVIK.Huxley.Report.API.Entities.Forms.Invoices.Base
{
    public interface IFrmInvoiceLineBase
    {
    }
}
