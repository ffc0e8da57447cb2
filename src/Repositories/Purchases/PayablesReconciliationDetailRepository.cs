/*
 * Builds the payables reconciliation detail report: one row per outstanding supplier bill or debit
 * note at a given date, with its balance placed in one of four ageing periods and linked to a
 * summary for its supplier and currency. GetReconciliationDetail runs all queries on one adapter
 * and groups the documents into per supplier and currency summaries. FixupLastTransactionInfo then
 * writes last purchase and payment details into those summary objects, and SetAllPeriods ages each
 * document's line. All detail rows of one supplier and currency point at the same summary object,
 * so the fix-up's writes show on every one of them.
 */
namespace VALNEVIK.Huxley.Report.Services.Repositories.Purchases
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.API.Enums;
    using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
    using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
    using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
    using VALNEVIK.Huxley.Utilities;
    using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases;
    using VALNEVIK.Huxley.PresentationDomain.Reporting.Common;
    using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Purchases;
    using SD.LLBLGen.Pro.QuerySpec;
    using SD.LLBLGen.Pro.QuerySpec.Adapter;

    /// <summary>
    /// Reads the payables reconciliation detail rows, with the helpers that fill in their
    /// figures.
    /// </summary>
    internal static class PayablesReconciliationDetailRepository
    {
        /// <summary>
        /// The suppliers' bills and debit notes dated up to the end of asOfDate with a balance at
        /// that date (also those without, with include0Balances), each in the ageing period back
        /// from asOfDate that holds its due date (useBillTerms) or its date, under one summary per
        /// supplier and currency with the supplier's details, its payables balance at that date
        /// and its last purchase and payment up to it.
        /// </summary>
        public static IEnumerable<IRptPayablesReconciliationDetail> GetReconciliationDetail(IAdapterContext context, DateTime asOfDate,
            bool useBillTerms, bool reconciliationReport, bool include0Balances)
        {
            // Moving asOfDate to the end of its day lets the queries below include anything dated
            // at any time on that day. The ageing periods use asOfDate.Date to get back to
            // midnight.
            asOfDate = DateUtility.GetEndOfDay(asOfDate);
            // Every query shares this one adapter, which is disposed once the rows have been
            // materialised by the final ToList.
            using (var adapter = new HuxleyAdapter(context.DbConnection))
            {
                var factory = new QueryFactory();
                // The payments and purchase settlements dated after asOfDate are read first and
                // handed to GetDocumentsAsOfDate together with the two document types. A document
                // is dropped only when both its local and foreign balances are zero, unless
                // include0Balances keeps it.
                var documents = SalesPurchasesHelper.GetDocumentsAsOfDate(adapter, factory, asOfDate,
                        SalesPurchasesHelper.GetFuturePaymentAsOfDate(adapter, factory, asOfDate),
                        SalesPurchasesHelper.GetFutureSettlePurchaseAsOfDate(adapter, factory, asOfDate),
                        BusinessEventOfType.SupplierInvoice, BusinessEventOfType.SupplierDebitNote)
                    .Where(d => include0Balances || d.BalanceDue != decimal.Zero || d.BalanceDueForeign != decimal.Zero)
                    .ToList();
                // Card summaries with tags, custom list and field values and addresses. Both the
                // summaries and the detail rows look them up by the document's card id, so every
                // document's card is expected to be present.
                var cards = CardHelper.GetCardSummary(adapter, factory, null, new CardHelper.CardSummaryOptions
                {
                    IncludeCardTag = true, IncludeCustomListValue = true, IncludeCustomFieldValue = true, IncludeAddress = true
                });
                // Each supplier's transaction amount over events dated up to the end of asOfDate,
                // keyed by card id. A supplier missing from it gets an account balance of zero
                // below.
                var balances = CardHelper.GetSupplierTransactionAmount(adapter, factory, BusinessEventFields.DateOccurred <= asOfDate);
                var currency = CompanySettingHelper.GetLocalCurrency(adapter, factory);
                // Terms and statistics for every supplier card, fetched once and keyed by card id.
                // A null terms type gives empty terms text; otherwise GetCardTerms builds the text
                // from the type, the early payment discount, the discount days and the balance due
                // days.
                var supplierQuery = factory.Create()
                    .Where(CardFields.CardType == CardType.Supplier)
                    .Select(CardFields.RecordId, CardFields.TermsPaymentType, CardFields.DiscountForEarlyPayment, CardFields.NumberOfDaysForDiscount,
                        CardFields.NumberOfDaysForBalanceDue, CardFields.VolumeDiscount, CardFields.TaxIdNumber, CardFields.SupplierSince,
                        CardFields.AverageDaysToPay, CardFields.HighestBillAmount, CardFields.HighestPayablesBalance)
                    .WithProjector(f => new RptPayablesReconciliationSummary
                    {
                        Id = f.Get<int>(0),
                        SupplierTerms = f.Get<TermsPaymentType?>(1) == null ? string.Empty
                            : CardHelper.GetCardTerms(f.Get<TermsPaymentType>(1), f.Get<double>(2), f.Get<int>(3), f.Get<int>(4)),
                        VolumeDiscount = f.Get<double>(5),
                        TaxIdNumber = f.Get<string>(6),
                        SupplierSince = f.Get<DateTime?>(7),
                        AvgDaysToPay = f.Get<int>(8),
                        HighestBillAmount = f.Get<decimal>(9),
                        HighestPayablesBalance = f.Get<decimal>(10)
                    });
                var suppliers = adapter.FetchQuery(supplierQuery).ToDictionary(s => s.Id);
                // Documents are grouped by supplier and foreign currency, so a supplier with bills
                // in local currency and in one foreign currency gets two summaries. The anonymous
                // key type compares by value, which lets each detail row find its summary later by
                // building the same key. The indexers below expect each document's card to be in
                // both the supplier and card lookups.
                var summaries = documents.GroupBy(d => new { d.CardId, d.ForeignCurrencyId }).ToDictionary(g => g.Key, g =>
                {
                    var supplier = suppliers[g.Key.CardId];
                    var card = cards[g.Key.CardId];
                    return (IRptPayablesReconciliationSummary)new RptPayablesReconciliationSummary
                    {
                        // ForeignCurrencyCode is taken from the group's first document, since
                        // every document in the group shares the currency id. The titles match the
                        // ranges that SetAllPeriods uses: with AgeingPeriodDays of 30 they read 0
                        // - 30, 31 - 60, 61 - 90 and Over 90.
                        Id = g.Key.CardId,
                        CardSummary = card,
                        ForeignCurrencyId = g.Key.ForeignCurrencyId,
                        ForeignCurrency = g.Key.ForeignCurrencyId == null ? null : new RptForeignCurrency
                        {
                            ForeignCurrencyId = g.Key.ForeignCurrencyId.Value,
                            ForeignCurrencyCode = g.First().ForeignCurrencyCode
                        },
                        Currency = currency,
                        AccountBalance = balances.TryGetValue(g.Key.CardId, out var balance) ? balance : decimal.Zero,
                        Address1 = card.CardAddresses.GetValueElseDefault(1),
                        Address2 = card.CardAddresses.GetValueElseDefault(2),
                        SupplierSince = supplier.SupplierSince,
                        SupplierTerms = supplier.SupplierTerms,
                        VolumeDiscount = supplier.VolumeDiscount,
                        TaxIdNumber = supplier.TaxIdNumber,
                        AvgDaysToPay = supplier.AvgDaysToPay,
                        HighestBillAmount = supplier.HighestBillAmount,
                        HighestPayablesBalance = supplier.HighestPayablesBalance,
                        Period1Title = "0 - " + SalesPurchasesHelper.AgeingPeriodDays,
                        Period2Title = (SalesPurchasesHelper.AgeingPeriodDays + 1) + " - " + 2 * SalesPurchasesHelper.AgeingPeriodDays,
                        Period3Title = (2 * SalesPurchasesHelper.AgeingPeriodDays + 1) + " - " + 3 * SalesPurchasesHelper.AgeingPeriodDays,
                        Period4Title = "Over " + 3 * SalesPurchasesHelper.AgeingPeriodDays
                    };
                });
                // The listed summaries are the same objects held in the dictionary, so
                // FixupLastTransactionInfo fills them in place and its return value is not needed.
                // The map sends each transaction type's number to the event types counted for it:
                // supplier invoices for the last purchase and payments for the last payment.
                summaries.Values.ToList().FixupLastTransactionInfo(SalesPurchasesHelper.GetLastTransactionInfo(adapter, factory, asOfDate,
                    new Dictionary<int, BusinessEventOfType[]>
                    {
                        [(int)VALNEVIK.Huxley.Enums.Purchases.TransactionType.Purchase] = new[] { BusinessEventOfType.SupplierInvoice },
                        [(int)VALNEVIK.Huxley.Enums.Purchases.TransactionType.Payment] = new[] { BusinessEventOfType.MakePayment }
                    }));

                // Each period boundary steps back another AgeingPeriodDays from midnight of
                // asOfDate. With 30 days, a date 30 days back still falls in period 1, 31 to 60
                // days back in period 2, 61 to 90 in period 3 and anything older in period 4.
                // Dates after asOfDate also count as period 1.
                var period1StartDate = asOfDate.Date.AddDays(-SalesPurchasesHelper.AgeingPeriodDays);
                // Distinct keeps the first row for each document Id, so a document that appears
                // more than once in the fetched list yields a single row.
                return documents.Select(d =>
                    {
                        // All eight period figures start at zero. SetAllPeriods fills at most one
                        // local and foreign pair with the document's balance and leaves the others
                        // at zero.
                        var line = new RptReconciliationDetailBillLines
                        {
                            BillNumber = d.Identifier,
                            Date = d.Date,
                            DueDate = d.DueDate,
                            BalanceDue = d.BalanceDue,
                            BalanceDueForeign = d.BalanceDueForeign,
                            Period1 = 0, Period2 = 0, Period3 = 0, Period4 = 0,
                            Period1Foreign = 0, Period2Foreign = 0, Period3Foreign = 0, Period4Foreign = 0
                        };
                        SetAllPeriods(useBillTerms, line, period1StartDate, period1StartDate.AddDays(-SalesPurchasesHelper.AgeingPeriodDays),
                            period1StartDate.AddDays(-2 * SalesPurchasesHelper.AgeingPeriodDays));
                        return (IRptPayablesReconciliationDetail)new RptPayablesReconciliationDetail
                        {
                            Id = d.Id,
                            CardSummary = cards[d.CardId],
                            Summary = summaries[new { d.CardId, d.ForeignCurrencyId }],
                            ReconciliationDetailBillLines = line
                        };
                    })
                    .Distinct(new PayablesDetailComparer())
                    .ToList();
            }
        }

        /// <summary>
        /// Reads each summary's last purchase and last payment from info. Its keys are the summary
        /// Id and the transaction type number joined by '|'. Its values split on '|' into a date
        /// first and an identifier last, with the record id made from the parts between them. For
        /// example, parts [date, 42, 00017] give record id 42 and identifier 00017. A summary with
        /// no entry for a key keeps those fields unset. Writes go through the concrete summary
        /// class, and the same list is returned for chaining.
        /// </summary>
        public static IList<IRptPayablesReconciliationSummary> FixupLastTransactionInfo(this IList<IRptPayablesReconciliationSummary> result,
                                                                                        Dictionary<string, string> info)
        {
            foreach (var i in result)
            {
                var purchaseKey = i.Id + "|" + (int)VALNEVIK.Huxley.Enums.Purchases.TransactionType.Purchase;
                var paymentKey = i.Id + "|" + (int)VALNEVIK.Huxley.Enums.Purchases.TransactionType.Payment;

                if (info.ContainsKey(purchaseKey))
                {
                    var temp = info[purchaseKey].Split('|');
                    (i as RptPayablesReconciliationSummary).LastPurchaseIdentifier = temp.Last();
                    (i as RptPayablesReconciliationSummary).LastPurchaseRecordId = Convert.ToInt32(StringUtility.ConvertToString(temp.Skip(1).Take(temp.Length - 2)
                                                                                                                                        , "|"
                                                                                                                                        , "{0}"));
                    (i as RptPayablesReconciliationSummary).LastPurchaseDate = Convert.ToDateTime(StringUtility.ConvertToString(temp.Take(1)
                                                                                                                                        , "|"
                                                                                                                                        , "{0}"));
                }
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

            return result;
        }
        /// <summary>
        /// Puts the line's local and foreign balance into the one period that holds its due date
        /// when useBillTerms is set, or its document date otherwise. The checks run from the newest
        /// period to the oldest and return at the first match. The line passed must be the concrete
        /// line class, because the writes go through it.
        /// </summary>
        private static void SetAllPeriods(bool useBillTerms, IRptReconciliationDetailBillLines line,
            DateTime period1StartDate, DateTime period2StartDate, DateTime period3StartDate)
        {
            if (useBillTerms)
            {
                if (line.DueDate >= period1StartDate)
                {
                    (line as RptReconciliationDetailBillLines).Period1 = line.BalanceDue;
                    (line as RptReconciliationDetailBillLines).Period1Foreign = line.BalanceDueForeign;
                    return;
                }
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
                if (line.DueDate < period3StartDate)
                {
                    (line as RptReconciliationDetailBillLines).Period4 = line.BalanceDue;
                    (line as RptReconciliationDetailBillLines).Period4Foreign = line.BalanceDueForeign;
                    return;
                }
            }
            else
            {
                // Same ranges as above, measured on the document date instead of the due date.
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
        /// Treats two detail rows as equal when their Id matches, whatever their card, summary or
        /// line, so Distinct keeps one row per document.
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
