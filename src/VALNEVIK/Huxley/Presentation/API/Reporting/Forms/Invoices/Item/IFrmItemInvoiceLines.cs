/*
 * An invoice form item line, with nullable ExAmount and ExAmountForeign, the nullable quantities
 * Qty_Units and Inv_Qty_Units, and an InvLineType.
 */
using VALNEVIK.Huxley.Presentation.API.Reporting.Forms.Invoices.Base;

namespace VALNEVIK.Huxley.Presentation.API.Reporting.Forms.Invoices.Item
{
    public interface IFrmItemInvoiceLines
    {
        int Id { get; }
        decimal? ExAmount { get; }
        decimal? ExAmountForeign { get; }
        decimal? Qty_Units { get; }
        decimal? Inv_Qty_Units { get; }
        InvLineType LineType { get; }
    }
}
