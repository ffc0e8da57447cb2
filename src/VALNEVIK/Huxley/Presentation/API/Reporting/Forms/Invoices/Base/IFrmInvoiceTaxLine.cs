/*
 * An invoice form tax line, with an integer Id and a nullable double TaxRate.
 */
namespace VALNEVIK.Huxley.Presentation.API.Reporting.Forms.Invoices.Base
{
    public interface IFrmInvoiceTaxLine
    {
        int Id { get; }
        double? TaxRate { get; }
    }
}
