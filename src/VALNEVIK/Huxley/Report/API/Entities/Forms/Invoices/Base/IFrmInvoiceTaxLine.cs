/*
 * Re-exposes the presentation-layer invoice tax line contract in this namespace and adds nothing.
 */
namespace VALNEVIK.Huxley.Report.API.Entities.Forms.Invoices.Base
{
    public interface IFrmInvoiceTaxLine : Presentation.API.Reporting.Forms.Invoices.Base.IFrmInvoiceTaxLine
    {
    }
}
