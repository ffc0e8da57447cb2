/*
 * Re-exposes the presentation-layer item invoice lines contract here and adds no members.
 */
namespace VALNEVIK.Huxley.Report.API.Entities.Forms.Invoices.Item
{
    public interface IFrmItemInvoiceLines : Presentation.API.Reporting.Forms.Invoices.Item.IFrmItemInvoiceLines
    {
    }
}
