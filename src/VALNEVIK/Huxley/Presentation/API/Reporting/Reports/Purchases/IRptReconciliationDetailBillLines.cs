using System;

namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases
{
    /// <summary>
    /// A purchase document's balance and the ageing period that holds it.
    /// </summary>
    public interface IRptReconciliationDetailBillLines
    {
        DateTime Date { get; }
        DateTime? DueDate { get; }
        decimal? BalanceDue { get; }
        decimal? BalanceDueForeign { get; }
        decimal? Period1 { get; }
        decimal? Period1Foreign { get; }
        decimal? Period2 { get; }
        decimal? Period2Foreign { get; }
        decimal? Period3 { get; }
        decimal? Period3Foreign { get; }
        decimal? Period4 { get; }
        decimal? Period4Foreign { get; }
    }
}
