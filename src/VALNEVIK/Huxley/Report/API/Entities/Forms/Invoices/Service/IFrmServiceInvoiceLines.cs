/*
 * Re-exposes the presentation-layer service invoice lines contract here and adds no members.
 */
namespace VALNEVIK.Huxley.Report.API.Entities.Forms.Invoices.Service
{
    public interface IFrmServiceInvoiceLines : Presentation.API.Reporting.Forms.Invoices.Item.IFrmServiceInvoiceLines
    {
    }
}
