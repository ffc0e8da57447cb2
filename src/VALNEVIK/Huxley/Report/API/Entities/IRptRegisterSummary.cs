/*
 * Read-only payroll register row for one employee: wage, deduction, tax, expense and entitlement
 * totals, net pay, and the employee card.
 */
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Cards;

namespace VALNEVIK.Huxley.Report.API.Entities
{
    public interface IRptRegisterSummary
    {
        int Id { get; }
        decimal Wages { get; }
        decimal Deductions { get; }
        decimal Taxes { get; }
        decimal Expenses { get; }
        decimal Entitlements { get; }
        decimal NetPay { get; }
        IRptCardSummary Employee { get; }
    }
}
