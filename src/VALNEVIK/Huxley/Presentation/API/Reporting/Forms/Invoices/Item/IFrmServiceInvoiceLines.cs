/*
 * Declares no members and serves as a type tag for service invoice lines.
 */
namespace VALNEVIK.Huxley.Presentation.API.Reporting.Forms.Invoices.Item
{
    public interface IFrmServiceInvoiceLines
    {
    }
}
