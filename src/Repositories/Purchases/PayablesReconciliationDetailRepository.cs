namespace VALNEVIK.Huxley.Report.Services.Repositories.Purchases
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using VALNEVIK.Huxley.Utilities;
    using VALNEVIK.Huxley.Report.API.Entities;
    using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Purchases;

    /// <summary>
    /// Extension helpers that fill in or spread figures on reconciliation rows already loaded by
    /// the caller; each returns or alters the rows it is given.
    /// </summary>
    internal static class PayablesReconciliationDetailRepository
    {
        /// <summary>
        /// Keys in info are "&lt;supplier id&gt;|&lt;transaction type number&gt;", and values are
        /// "&lt;date&gt;|&lt;record id&gt;|&lt;identifier&gt;"; for example "2023-03-01|512|INV-9"
        /// gives date 2023-03-01, record id 512 and identifier "INV-9". Suppliers with no matching
        /// key keep their current values.
        /// </summary>
        public static IList<IRptPayablesReconciliationSummary> FixupLastTransactionInfo(this IList<IRptPayablesReconciliationSummary> result,
                                                                                        Dictionary<string, string> info)
        {
            foreach (var i in result)
            {
                // The enum is cast to int so the key carries its number, not its name, and matches
                // the keys built for info.
                var purchaseKey = i.Id + "|" + (int)VALNEVIK.Huxley.Enums.Purchases.TransactionType.Purchase;
                var paymentKey = i.Id + "|" + (int)VALNEVIK.Huxley.Enums.Purchases.TransactionType.Payment;

                if (info.ContainsKey(purchaseKey))
                {
                    // The first part is the date and the last part is the identifier; whatever
                    // lies between is joined again with "|" and read as the record id. Fewer than
                    // three parts gives an empty or mixed middle, and Convert.ToInt32 then throws.
                    var temp = info[purchaseKey].Split('|');
                    (i as RptPayablesReconciliationSummary).LastPurchaseIdentifier = temp.Last();
                    (i as RptPayablesReconciliationSummary).LastPurchaseRecordId = Convert.ToInt32(StringUtility.ConvertToString(temp.Skip(1).Take(temp.Length - 2)
                                                                                                                                        , "|"
                                                                                                                                        , "{0}"));
                    (i as RptPayablesReconciliationSummary).LastPurchaseDate = Convert.ToDateTime(StringUtility.ConvertToString(temp.Take(1)
                                                                                                                                        , "|"
                                                                                                                                        , "{0}"));
                }
                // This is checked on its own, not as an else, so one supplier can get both
                // purchase and payment details.
                if (info.ContainsKey(paymentKey))
                {
                    var temp = info[paymentKey].Split('|');
                    (i as RptPayablesReconciliationSummary).LastPaymentIdentifier = temp.Last();
                    (i as RptPayablesReconciliationSummary).LastPaymentRecordId = Convert.ToInt32(StringUtility.ConvertToString(temp.Skip(1).Take(temp.Length - 2)
                                                                                                                       , "|"
                                                                                                                       , "{0}"));
                    (i as RptPayablesReconciliationSummary).LastPaymentDate = Convert.ToDateTime(StringUtility.ConvertToString(temp.Take(1)
                                                                                                                                        , "|"
                                                                                                                                        , "{0}"));
                }
            }

            // The same list is returned after it is changed in place, so calls can be chained.
            return result;
        }
        /// <summary>
        /// Puts a line's balance in exactly one of four ageing periods. The order is period1
        /// newest, then period2, period3 and period4 oldest. Each branch returns, so only the first
        /// match is set, and the other periods keep their values.
        /// </summary>
        private static void SetAllPeriods(bool useBillTerms, IRptReconciliationDetailBillLines line,
            DateTime period1StartDate, DateTime period2StartDate, DateTime period3StartDate)
        {
            // Bill terms age by due date; otherwise the bill date is used.
            if (useBillTerms)
            {
                if (line.DueDate >= period1StartDate)
                {
                    (line as RptReconciliationDetailBillLines).Period1 = line.BalanceDue;
                    (line as RptReconciliationDetailBillLines).Period1Foreign = line.BalanceDueForeign;
                    return;
                }
                // The upper bound repeats what the early return already ensures. Boundaries are
                // inclusive at each start date.
                if (line.DueDate >= period2StartDate && line.DueDate <period1StartDate)
                {
                    (line as RptReconciliationDetailBillLines).Period2 = line.BalanceDue;
                    (line as RptReconciliationDetailBillLines).Period2Foreign = line.BalanceDueForeign;
                    return;
                }
                if (line.DueDate >= period3StartDate && line.DueDate < period2StartDate)
                {
                    (line as RptReconciliationDetailBillLines).Period3 = line.BalanceDue;
                    (line as RptReconciliationDetailBillLines).Period3Foreign = line.BalanceDueForeign;
                    return;
                }
                // Anything older than period3's start falls into period4, so every date lands in
                // some period.
                if (line.DueDate < period3StartDate)
                {
                    (line as RptReconciliationDetailBillLines).Period4 = line.BalanceDue;
                    (line as RptReconciliationDetailBillLines).Period4Foreign = line.BalanceDueForeign;
                    return;
                }
            }
            else
            {
                // Same bands as the due-date branch, applied to the bill date.
                if (line.Date >= period1StartDate)
                {
                    (line as RptReconciliationDetailBillLines).Period1 = line.BalanceDue;
                    (line as RptReconciliationDetailBillLines).Period1Foreign = line.BalanceDueForeign;
                    return;
                }
                if (line.Date >= period2StartDate && line.Date < period1StartDate)
                {
                    (line as RptReconciliationDetailBillLines).Period2 = line.BalanceDue;
                    (line as RptReconciliationDetailBillLines).Period2Foreign = line.BalanceDueForeign;
                    return;
                }
                if (line.Date >= period3StartDate && line.Date < period2StartDate)
                {
                    (line as RptReconciliationDetailBillLines).Period3 = line.BalanceDue;
                    (line as RptReconciliationDetailBillLines).Period3Foreign = line.BalanceDueForeign;
                    return;
                }
                if (line.Date < period3StartDate)
                {
                    (line as RptReconciliationDetailBillLines).Period4 = line.BalanceDue;
                    (line as RptReconciliationDetailBillLines).Period4Foreign = line.BalanceDueForeign;
                }
            }
        }
        /// <summary>
        /// Treats two detail rows as equal when their Ids match, so Distinct or grouping with it
        /// keeps one row per Id.
        /// </summary>
        private class PayablesDetailComparer : IEqualityComparer<IRptPayablesReconciliationDetail>
        {
            public bool Equals(IRptPayablesReconciliationDetail x, IRptPayablesReconciliationDetail y)
            {
                return x.Id == y.Id;
            }

            public int GetHashCode(IRptPayablesReconciliationDetail obj)
            {
                return obj.Id.GetHashCode();
            }
        }
    }
}
