/*
 * Declares no members and serves only as a type tag.
 */
namespace VALNEVIK.Huxley.Presentation.API.Reporting.Forms.Invoices.Base
{
    public interface IFrmTaxInvoiceLineBase
    {
    }
}
