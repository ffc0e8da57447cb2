/*
 * Turns payables reconciliation detail into one summary row per supplier and currency. The detail
 * rows come from PayablesReconciliationDetailRepository, queried with the same date, terms, report
 * and zero-balance options. They are grouped on card id and foreign currency id. Each group's
 * amounts are summed, while card-level fields are copied from the group's first row. The result is
 * a list, so it is fully built before it is returned.
 */
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Purchases;
using VALNEVIK.Huxley.Report.API.Entities;
using RptForeignCurrency = VALNEVIK.Huxley.PresentationDomain.Reporting.Common.RptForeignCurrency;

namespace VALNEVIK.Huxley.Report.Services.Repositories.Purchases
{
    /// <summary>
    /// Holds no state; its only method reads through the context passed to it.
    /// </summary>
    internal static class PayablesReconciliationSummaryRepository
    {
        /// <summary>
        /// asOfDate, useBillTerms, reconciliationReport and include0Balances are not read here but
        /// passed straight to the detail query. That query decides which bills appear and how they
        /// fall into Period1 to Period4. An empty detail result gives an empty list.
        /// </summary>
        public static IEnumerable<IRptPayablesAgeingSummary> GetReconciliationSummary(IAdapterContext context, System.DateTime asOfDate, bool useBillTerms, bool reconciliationReport, bool include0Balances)
        {
            // Each line of this result falls into exactly one summary row, because it carries one
            // card id and one foreign currency id.
            var rptData = PayablesReconciliationDetailRepository.GetReconciliationDetail(context, asOfDate,
                useBillTerms, reconciliationReport, include0Balances);

            //group all the returned data by supplier no. and then by currency
            return (from l in rptData
                    group l by new { CardId = l.CardSummary.Id, l.Summary.ForeignCurrencyId }
                        into r
                        select new { r, card = r.First().Summary }
                                    into a
                                    select new RptPayablesAgeingSummary
                                    {

                                        // Id and CardId are both the card id, so a supplier with
                                        // bills in two currencies gives two rows with the same Id,
                                        // told apart by ForeignCurrencyId. Amounts and Period1 to
                                        // Period4, home and foreign, are sums over the group's
                                        // bill lines; for example, balances of 100, 50 and 25 give
                                        // TotalAmountDue 175. The other card fields and the period
                                        // titles come from the first line's Summary, so they are
                                        // taken as equal across the group. ForeignCurrency copies
                                        // only id and code, and null stays null.
                                        // AgeingDetailBillLines starts empty.
                                        Id = a.card.CardSummary.Id,
                                        CardId = a.card.CardSummary.Id,
                                        CardName = a.card.CardSummary.CardName,
                                        TotalAmountDue = a.r.Sum(l => l.ReconciliationDetailBillLines.BalanceDue.Value),
                                        TotalAmountDueForeign = a.r.Sum(l => l.ReconciliationDetailBillLines.BalanceDueForeign),
                                        AccountBalance = a.card.AccountBalance.Value,
                                        Currency = a.card.Currency,
                                        ForeignCurrencyId = a.card.ForeignCurrencyId,
                                        ForeignCurrency = a.card.ForeignCurrency == null ? null : new RptForeignCurrency
                                        {
                                            ForeignCurrencyId = a.card.ForeignCurrency.ForeignCurrencyId,
                                            ForeignCurrencyCode = a.card.ForeignCurrency.ForeignCurrencyCode
                                        },
                                        Identifiers = a.card.CardSummary.Identifier,
                                        Period1 = a.r.Sum(l => l.ReconciliationDetailBillLines.Period1.Value),
                                        Period1Foreign = a.r.Sum(l => l.ReconciliationDetailBillLines.Period1Foreign),
                                        Period2 = a.r.Sum(l => l.ReconciliationDetailBillLines.Period2.Value),
                                        Period2Foreign = a.r.Sum(l => l.ReconciliationDetailBillLines.Period2Foreign),
                                        Period3 = a.r.Sum(l => l.ReconciliationDetailBillLines.Period3.Value),
                                        Period3Foreign = a.r.Sum(l => l.ReconciliationDetailBillLines.Period3Foreign),
                                        Period4 = a.r.Sum(l => l.ReconciliationDetailBillLines.Period4.Value),
                                        Period4Foreign = a.r.Sum(l => l.ReconciliationDetailBillLines.Period4Foreign),
                                        CustomList1 = a.card.CardSummary.CustomList1,
                                        CustomList2 = a.card.CardSummary.CustomList2,
                                        CustomList3 = a.card.CardSummary.CustomList3,
                                        CardIdentifier = a.card.CardSummary.CardIdentifier,
                                        CustomField1 = a.card.CardSummary.CustomField1,
                                        CustomField2 = a.card.CardSummary.CustomField2,
                                        CustomField3 = a.card.CardSummary.CustomField3,

                                        Address1 = a.card.Address1,
                                        Address2 = a.card.Address2,
                                        SupplierSince = a.card.SupplierSince,
                                        SupplierTerms = a.card.SupplierTerms,
                                        VolumeDiscount = a.card.VolumeDiscount,
                                        TaxIdNumber = a.card.TaxIdNumber,
                                        AvgDaysToPay = a.card.AvgDaysToPay,
                                        LastPurchaseRecordId = a.card.LastPurchaseRecordId,
                                        LastPurchaseDate = a.card.LastPurchaseDate,
                                        LastPurchaseIdentifier = a.card.LastPurchaseIdentifier,
                                        LastPaymentRecordId = a.card.LastPaymentRecordId,
                                        LastPaymentDate = a.card.LastPaymentDate,
                                        LastPaymentIdentifier = a.card.LastPaymentIdentifier,
                                        HighestBillAmount = a.card.HighestBillAmount.Value,
                                        HighestPayablesBalance = a.card.HighestPayablesBalance.Value,
                                        AgeingDetailBillLines = new List<RptAgeingDetailBillLines>(),
                                        Period1Title = a.card.Period1Title,
                                        Period2Title = a.card.Period2Title,
                                        Period3Title = a.card.Period3Title,
                                        Period4Title = a.card.Period4Title
                                    }).ToList();
        }
    }
}
