namespace VALNEVIK.Huxley.Report.API.Entities
{
    /// <summary>
    /// One open sale document of a receivables ageing.
    /// </summary>
    public interface IRptReceivablesReconciliationDetail
    {
        int Id { get; }
        IRptReceivableReconciliationSummary Summary { get; }
        decimal TotalAmountDue { get; }
        decimal TotalAmountDueForeign { get; }
        IRptReceivablesReconciliationDetailInvoiceLines DetailInvoiceLines { get; }
    }
}
