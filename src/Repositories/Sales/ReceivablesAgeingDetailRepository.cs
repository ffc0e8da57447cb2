/*
 * Builds a customer receivables ageing report as of the end of a given day. GetAgeingDetail loads
 * the open customer invoices and credit notes and groups them into one summary per customer and
 * currency. It attaches each customer's last sale and payment to those summaries and puts each
 * document's balance into one of four ageing periods. GetReceivableReconciliationSummary calls
 * GetAgeingDetail and totals the detail amounts back onto each distinct summary. Details from the
 * same group all point at one shared summary object, so totals written onto it are seen through
 * every one of those details.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Core.Transactions;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Cards;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Common;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Sales;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.Report.Services.Repositories.Sales
{
    internal static partial class ReceivablesAgeingDetailRepository
    {
        /// <summary>
        /// The customers' invoices and credit notes dated up to asOfDate with a balance at that date
        /// (also those without, with include0Balances), each in the 30-day ageing period back from
        /// asOfDate that holds its due date (useInvoiceTerms) or its date, under one summary per
        /// customer and currency with the customer's last sale and payment up to that date.
        /// </summary>
        public static IEnumerable<Report.API.Entities.IRptReceivablesReconciliationDetail> GetAgeingDetail(IAdapterContext context, DateTime asOfDate,
            bool useInvoiceTerms, bool reconciliationReport, bool include0Balances)
        {
            // The time is pushed to the end of the day so that documents and payments at any hour
            // of asOfDate are counted.
            asOfDate = DateUtility.GetEndOfDay(asOfDate);
            using (var adapter = new HuxleyAdapter(context.DbConnection))
            {
                var factory = new QueryFactory();
                // A document is kept if either its base or its foreign balance is non-zero, or
                // always when include0Balances is set. ToList runs the query once, because
                // documents is enumerated twice below: once for grouping and once for the detail
                // lines.
                var documents = SalesPurchasesHelper.GetDocumentsAsOfDate(adapter, factory, asOfDate,
                        SalesPurchasesHelper.GetFutureReceivePaymentAsOfDate(adapter, factory, asOfDate),
                        SalesPurchasesHelper.GetFutureSettleSalesAsOfDate(adapter, factory, asOfDate),
                        BusinessEventOfType.CustomerInvoice, BusinessEventOfType.CustomerCreditNote)
                    .Where(d => include0Balances || d.BalanceDue != decimal.Zero || d.BalanceDueForeign != decimal.Zero)
                    .ToList();
                // The card summaries are looked up by each document's CardId when the group
                // summaries are built.
                var cards = CardHelper.GetCardSummary(adapter, factory, null, new CardHelper.CardSummaryOptions());
                // The key is an anonymous type, which compares by value, so the lookup built with
                // new { d.CardId, d.ForeignCurrencyId } further down finds the same entry. That
                // only works while both expressions keep the same property names, order and types.
                // A null ForeignCurrencyId forms its own group for base-currency documents.
                var summaries = documents.GroupBy(d => new { d.CardId, d.ForeignCurrencyId }).ToDictionary(g => g.Key,
                    g => (Report.API.Entities.IRptReceivableReconciliationSummary)new RptReceivableReconciliationSummary
                    {
                        // Id holds the card id, so one customer with two currencies gets two
                        // summaries with the same Id. The currency code is taken from the group's
                        // first document.
                        Id = g.Key.CardId,
                        CardSummary = cards[g.Key.CardId],
                        ForeignCurrency = g.Key.ForeignCurrencyId == null ? null : new RptForeignCurrency
                        {
                            ForeignCurrencyId = g.Key.ForeignCurrencyId.Value,
                            ForeignCurrencyCode = g.First().ForeignCurrencyCode
                        }
                    });
                // The summaries are updated in place, because the new list holds the same objects
                // the dictionary holds. The map tells the helper which business event types count
                // as a sale and which as a payment.
                summaries.Values.ToList().FixupLastTransactionInfo(SalesPurchasesHelper.GetLastTransactionInfo(adapter, factory, asOfDate,
                    new Dictionary<int, BusinessEventOfType[]>
                    {
                        [(int)TransactionTypes.Sale] = new[] { BusinessEventOfType.CustomerInvoice },
                        [(int)TransactionTypes.Payment] = new[] { BusinessEventOfType.ReceivePayment }
                    }));

                // Boundaries are built from asOfDate.Date, so they fall on midnights even though
                // asOfDate is at the end of its day. With a period length of 30, period 1 starts
                // 30 days back, period 2 starts 60 days back and period 3 starts 90 days back;
                // anything older goes to period 4.
                var period1StartDate = asOfDate.Date.AddDays(-SalesPurchasesHelper.AgeingPeriodDays);
                // Each detail shares its group's summary object. Distinct with
                // ReceivablesDetailComparer keeps only the first detail for any repeated document
                // Id.
                return documents.Select(d =>
                    {
                        var line = new RptReceivablesReconciliationDetailInvoiceLines
                        {
                            InvoiceNumber = d.Identifier,
                            Date = d.Date,
                            DueDate = d.DueDate,
                            BalanceDue = d.BalanceDue,
                            BalanceDueForeign = d.BalanceDueForeign
                        };
                        // The three start dates passed are each one period length earlier than the
                        // previous one.
                        SetAllPeriods(useInvoiceTerms, line, period1StartDate, period1StartDate.AddDays(-SalesPurchasesHelper.AgeingPeriodDays),
                            period1StartDate.AddDays(-2 * SalesPurchasesHelper.AgeingPeriodDays));
                        return (Report.API.Entities.IRptReceivablesReconciliationDetail)new RptReceivablesReconciliationDetail
                        {
                            Id = d.Id,
                            Summary = summaries[new { d.CardId, d.ForeignCurrencyId }],
                            TotalAmountDue = d.BalanceDue,
                            TotalAmountDueForeign = d.BalanceDueForeign,
                            DetailInvoiceLines = line
                        };
                    })
                    .Distinct(new ReceivablesDetailComparer())
                    .ToList();
            }
        }

        public static IEnumerable<Report.API.Entities.IRptReceivableReconciliationSummary>
            GetReceivableReconciliationSummary(IAdapterContext context, DateTime asOfDate, bool useInvoiceTerms, bool show0balances)
        {
            //need to make sure we have the end of this day, to ensure we show only transactions up to this day.
            asOfDate = DateUtility.GetEndOfDay(asOfDate);
            //get the detail

            IEnumerable<Report.API.Entities.IRptReceivablesReconciliationDetail> sourceDetails 
                = GetAgeingDetail(context, asOfDate, useInvoiceTerms, true, show0balances);

            // Details of one customer and currency already share a single summary object, and the
            // comparer keeps one summary per card and currency pair.
            var result = sourceDetails.Select(d => d.Summary).Distinct(new ReceivablesSummaryComparer()).ToList();
            foreach (IRptReceivableReconciliationSummary s in result)
            {
                // The filter is lazy and runs again for each of the ten sums below, each time over
                // the full sourceDetails list.
                IEnumerable<Report.API.Entities.IRptReceivablesReconciliationDetail> details = sourceDetails.Where(l => CompareSummaries(l.Summary, s));

                ((RptReceivableReconciliationSummary)s).TotalAmountDue = details.Sum(l => l.TotalAmountDue);
                ((RptReceivableReconciliationSummary)s).TotalAmountDueForeign = details.Sum(l => l.TotalAmountDueForeign);
                ((RptReceivableReconciliationSummary)s).Period1 = details.Sum(l => l.DetailInvoiceLines.Period1);
                ((RptReceivableReconciliationSummary)s).Period1Foreign = details.Sum(l => l.DetailInvoiceLines.Period1Foreign);
                ((RptReceivableReconciliationSummary)s).Period2 = details.Sum(l => l.DetailInvoiceLines.Period2);
                ((RptReceivableReconciliationSummary)s).Period2Foreign = details.Sum(l => l.DetailInvoiceLines.Period2Foreign);
                ((RptReceivableReconciliationSummary)s).Period3 = details.Sum(l => l.DetailInvoiceLines.Period3);
                ((RptReceivableReconciliationSummary)s).Period3Foreign = details.Sum(l => l.DetailInvoiceLines.Period3Foreign);
                ((RptReceivableReconciliationSummary)s).Period4 = details.Sum(l => l.DetailInvoiceLines.Period4);
                ((RptReceivableReconciliationSummary)s).Period4Foreign = details.Sum(l => l.DetailInvoiceLines.Period4Foreign);
            }

            return result;
        }

        /// <summary>
        /// Two summaries match when their card ids are equal and either both lack a currency or
        /// both have the same currency id. For example, card 5 in base currency does not match card
        /// 5 with currency 3.
        /// </summary>
        private static bool CompareSummaries(Report.API.Entities.IRptReceivableReconciliationSummary x, Report.API.Entities.IRptReceivableReconciliationSummary y)
        {
            bool result = x.CardSummary.Id == y.CardSummary.Id;
            if (result && (x.ForeignCurrency != null || y.ForeignCurrency != null))
            {
                return (x.ForeignCurrency != null && y.ForeignCurrency != null) && x.ForeignCurrency.ForeignCurrencyId == y.ForeignCurrency.ForeignCurrencyId;
            }
            return result;
        }

        /// <summary>
        /// Details are considered equal by document Id alone; amounts and summaries are ignored.
        /// </summary>
        private class ReceivablesDetailComparer : IEqualityComparer<Report.API.Entities.IRptReceivablesReconciliationDetail>
        {
            public bool Equals(Report.API.Entities.IRptReceivablesReconciliationDetail x, Report.API.Entities.IRptReceivablesReconciliationDetail y)
            {
                return x.Id == y.Id;
            }

            public int GetHashCode(Report.API.Entities.IRptReceivablesReconciliationDetail obj)
            {
                return obj.Id.GetHashCode();
            }
        }

        /// <summary>
        /// The hash uses only the card Id, so summaries for the same customer in different
        /// currencies share a hash and are told apart by CompareSummaries.
        /// </summary>
        private class ReceivablesSummaryComparer : IEqualityComparer<Report.API.Entities.IRptReceivableReconciliationSummary>
        {
            public bool Equals(Report.API.Entities.IRptReceivableReconciliationSummary x, Report.API.Entities.IRptReceivableReconciliationSummary y)
            {
                return ReceivablesAgeingDetailRepository.CompareSummaries(x, y);
            }

            public int GetHashCode(Report.API.Entities.IRptReceivableReconciliationSummary obj)
            {
                return obj.Id.GetHashCode();
            }
        }

        /// <summary>
        /// An extension method that fills in last sale and last payment fields, looking each one up
        /// by the key "cardId|transactionType". Each value is split on '|': the first field is read
        /// as the date, the last field is the identifier, and the fields in between are joined back
        /// with '|' and read as the event id. So "d|1234|INV42" gives date d, event id 1234 and
        /// identifier INV42. When a key is missing, those fields are left as they were. The same
        /// list is returned so calls can be chained.
        /// </summary>
        public static IList<Report.API.Entities.IRptReceivableReconciliationSummary> FixupLastTransactionInfo(this IList<Report.API.Entities.IRptReceivableReconciliationSummary> result
            , Dictionary<string, string> info)
        {
            foreach (var item in result)
            {
                // The key uses the summary Id, which is the card id, so every currency summary of
                // one customer gets the same last sale and payment.
                string saleKey = item.Id.ToString() + '|' + ((int)TransactionTypes.Sale).ToString();
                string paymentKey = item.Id.ToString() + '|' + ((int)TransactionTypes.Payment).ToString();
                if (info.ContainsKey(saleKey))
                {
                    var sale = info[saleKey].Split('|');
                    ((RptReceivableReconciliationSummary)item).LastSaleIdentifier = sale[sale.Length - 1];
                    ((RptReceivableReconciliationSummary)item).LastSaleEventId = Convert.ToInt32(StringUtility.ConvertToString(sale.Skip(1).Take(sale.Length - 2), "|", "{0}")); //0: EventId, Last: TransId
                    ((RptReceivableReconciliationSummary)item).LastSaleDate = Convert.ToDateTime(StringUtility.ConvertToString(sale.Take(1), "|", "{0}")); //0: EventDate
                }
                if (info.ContainsKey(paymentKey))
                {
                    var payment = info[paymentKey].Split('|');
                    ((RptReceivableReconciliationSummary)item).LastPaymentIdentifier = payment[payment.Length - 1];
                    ((RptReceivableReconciliationSummary)item).LastPaymentEventId = Convert.ToInt32(StringUtility.ConvertToString(payment.Skip(1).Take(payment.Length - 2), "|", "{0}")); //0: EventId, Last: TransId
                    ((RptReceivableReconciliationSummary)item).LastPaymentDate = Convert.ToDateTime(StringUtility.ConvertToString(payment.Take(1), "|", "{0}")); //0: EventDate
                }
            }
            return result;
        }

        /// <summary>
        /// Sets exactly one period pair on the line to its base and foreign balances, leaving the
        /// others untouched. Each period includes its start date and excludes the start of the next
        /// newer period. With a period length of 30, a date exactly 30 days before asOfDate's
        /// midnight equals period1StartDate and goes to Period1, while one a second earlier goes to
        /// Period2.
        /// </summary>
        private static void SetAllPeriods(bool useInvoiceTerms, IRptReceivablesReconciliationDetailInvoiceLines line, DateTime period1StartDate, DateTime period2StartDate, DateTime period3StartDate)
        {
            // With useInvoiceTerms the line is aged by due date, otherwise by document date.
            // Period 1 has no upper bound, so due dates after asOfDate also fall into Period1.
            if (useInvoiceTerms)
            {
                //Based on the due date
                if (line.DueDate >= period1StartDate)
                {
                    ((RptReceivablesReconciliationDetailInvoiceLines)line).Period1 = line.BalanceDue;
                    ((RptReceivablesReconciliationDetailInvoiceLines)line).Period1Foreign = line.BalanceDueForeign;
                }
                else
                    if (line.DueDate >= period2StartDate && line.DueDate < period1StartDate)
                    {
                        ((RptReceivablesReconciliationDetailInvoiceLines)line).Period2 = line.BalanceDue;
                        ((RptReceivablesReconciliationDetailInvoiceLines)line).Period2Foreign = line.BalanceDueForeign;

                    }
                    else
                        if (line.DueDate >= period3StartDate && line.DueDate < period2StartDate)
                        {
                            ((RptReceivablesReconciliationDetailInvoiceLines)line).Period3 = line.BalanceDue;
                            ((RptReceivablesReconciliationDetailInvoiceLines)line).Period3Foreign = line.BalanceDueForeign;
                        }
                        else
                            if (line.DueDate < period3StartDate)
                            {
                                ((RptReceivablesReconciliationDetailInvoiceLines)line).Period4 = line.BalanceDue;
                                ((RptReceivablesReconciliationDetailInvoiceLines)line).Period4Foreign = line.BalanceDueForeign;
                            }
            }
            else
            {
                //Based on the date of the transaction
                if (line.Date >= period1StartDate)
                {
                    ((RptReceivablesReconciliationDetailInvoiceLines)line).Period1 = line.BalanceDue;
                    ((RptReceivablesReconciliationDetailInvoiceLines)line).Period1Foreign = line.BalanceDueForeign;
                }
                else
                    if (line.Date >= period2StartDate && line.Date < period1StartDate)
                    {
                        ((RptReceivablesReconciliationDetailInvoiceLines)line).Period2 = line.BalanceDue;
                        ((RptReceivablesReconciliationDetailInvoiceLines)line).Period2Foreign = line.BalanceDueForeign;
                    }
                    else
                        if (line.Date >= period3StartDate && line.Date < period2StartDate)
                        {
                            ((RptReceivablesReconciliationDetailInvoiceLines)line).Period3 = line.BalanceDue;
                            ((RptReceivablesReconciliationDetailInvoiceLines)line).Period3Foreign = line.BalanceDueForeign;
                        }
                        else
                            if (line.Date < period3StartDate)
                            {
                                ((RptReceivablesReconciliationDetailInvoiceLines)line).Period4 = line.BalanceDue;
                                ((RptReceivablesReconciliationDetailInvoiceLines)line).Period4Foreign = line.BalanceDueForeign;
                            }
            }
        }
    }
}
