/*
 * Builds the supplier payment history report: one row per payment line applied to a bill or a
 * purchase order, filled in with that bill's or order's details, total, balance and year-to-date
 * debit notes. GetSupplierPaymentHistory reads the payment lines, then gathers the referenced
 * bills through GetBillsPaid and the referenced orders through GetOrdersPaid.
 * FixupPurchaseEventInfo then copies those figures onto the rows. The filter acts twice: its
 * predicate narrows the database query and its expression runs over the finished rows.
 */
namespace VALNEVIK.Huxley.Report.Services.Repositories.Purchases
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using SD.LLBLGen.Pro.ORMSupportClasses;
    using SD.LLBLGen.Pro.QuerySpec;
    using SD.LLBLGen.Pro.QuerySpec.Adapter;
    using VALNEVIK.Huxley.BusinessLayer.Utilities;
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.API.Enums;
    using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
    using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
    using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
    using VALNEVIK.Huxley.PresentationDomain.Reporting.Common;
    using VALNEVIK.Huxley.Report.API.Entities;
    using VALNEVIK.Huxley.Report.Services.Entities;
    using VALNEVIK.Huxley.Report.Services.FilterProperties;
    using VALNEVIK.Huxley.Report.Services.Repositories.Helpers;
    using VALNEVIK.Huxley.Utilities;

    internal static class SupplierPaymentHistoryRepository
    {
        /// <summary>
        /// One row per amount that a supplier payment dated in the range applies to a bill or an
        /// order, for the suppliers that the filter's database part keeps, with the bill's or
        /// order's details and the debit notes settled against the bill in the fiscal year to the
        /// to date; then the rows that the filter keeps. The company file keeps no discounts,
        /// negated debits or received refunds on purchases, so those year-to-date figures are 0.
        /// </summary>
        public static IEnumerable<IRptSupplierPaymentHistory> GetSupplierPaymentHistory(IAdapterContext context, DateTime fromDate, DateTime toDate,
            RptSupplierPaymentHistoryFilterProperties filter)
        {
            // All queries share this adapter. The rows are fetched, fixed up and filtered into a
            // list before it is disposed.
            using (var adapter = new HuxleyAdapter(context.DbConnection))
            {
                var factory = new QueryFactory();
                // Card summaries with tags. Each row takes its supplier from here by the payment's
                // card id, so every payment's card is expected to be present.
                var cards = CardHelper.GetCardSummary(adapter, factory, null, new CardHelper.CardSummaryOptions { IncludeCardTag = true });
                var localCurrency = CompanySettingHelper.GetLocalCurrency(adapter, factory);
                // Payment lines dated from the start of fromDate up to, but not including, the day
                // after toDate, so all of toDate counts, and applied to a bill or an order. The
                // currency join is a left join, so payments with no foreign currency still appear;
                // for them Currency falls back to the company's local currency. Cheque number,
                // payee and both dates come from the payment's description, address and date.
                var query = factory.Create()
                    .From(factory.BusinessEventLine
                        .InnerJoin(factory.BusinessEvent).On(BusinessEventLineFields.BusinessEventId == BusinessEventFields.RecordId)
                        .LeftJoin(factory.Currency).On(BusinessEventFields.ForeignCurrencyId == CurrencyFields.RecordId))
                    .Where(new PredicateExpression(BusinessEventFields.Type == BusinessEventOfType.MakePayment)
                        .AddWithAnd(BusinessEventFields.DateOccurred >= fromDate.Date)
                        .AddWithAnd(BusinessEventFields.DateOccurred < toDate.Date.AddDays(1))
                        .AddWithAnd(BusinessEventLineFields.AppliedEventId != null | BusinessEventLineFields.PurchaseOrderId != null)
                        .AddWithAnd(filter.FilterPredicate))
                    .Select(BusinessEventLineFields.RecordId, BusinessEventFields.RecordId, BusinessEventLineFields.AppliedEventId, BusinessEventLineFields.PurchaseOrderId,
                        BusinessEventFields.Description, BusinessEventFields.DateOccurred, BusinessEventFields.Memo, BusinessEventFields.Address,
                        BusinessEventFields.ForeignCurrencyId, CurrencyFields.Code, BusinessEventLineFields.Amount, BusinessEventLineFields.AmountForeign, BusinessEventFields.CardId,
                        BusinessEventFields.Type)
                    .WithProjector(f => new RptSupplierPaymentHistory
                    {
                        Id = f.Get<int>(0),
                        PaymentEventId = f.Get<int>(1),
                        PurchaseEventId = f.Get<int?>(2),
                        PurchaseOrderId = f.Get<int?>(3),
                        ChequeNo = f.Get<string>(4),
                        ChequeDate = f.Get<DateTime>(5),
                        SessionDate = f.Get<DateTime>(5),
                        Memo = f.Get<string>(6),
                        Payee = f.Get<string>(7),
                        ForeignCurrencyId = f.Get<int?>(8),
                        ForeignCurrencyCode = f.Get<string>(9),
                        Currency = f.Get<int?>(8) == null ? localCurrency : new RptCurrency { Id = f.Get<int>(8), Code = f.Get<string>(9) },
                        AmountApplied = f.Get<decimal>(10),
                        AmountAppliedValue = new AmountValue(f.Get<decimal>(10), f.Get<decimal?>(11), f.Get<int?>(8)),
                        Supplier = cards[f.Get<int>(12)],
                        // A payment credits the bank.
                        IsCredit = f.Get<BusinessEventOfType>(13) == BusinessEventOfType.MakePayment
                    });
                // Sorting is done in memory, by payment date with ties broken by line id.
                var rows = adapter.FetchQuery(query).OrderBy(r => r.ChequeDate).ThenBy(r => r.Id).ToList();

                // The year-to-date window starts at the fiscal year start for toDate, or at
                // toDate's own day if none is found.
                var yearStart = FiscalPeriodHelper.GetFiscalStartDate(adapter, toDate).GetValueOrDefault(toDate.Date);
                // Only the bills and orders that the rows refer to are read. A row carrying both
                // ids adds to both lists.
                var purchaseEventInfo = GetBillsPaid(adapter, factory, rows.Where(r => r.PurchaseEventId.HasValue).Select(r => r.PurchaseEventId.Value).ToList(), yearStart, toDate);
                var purchaseOrderInfo = GetOrdersPaid(adapter, factory, rows.Where(r => r.PurchaseOrderId.HasValue).Select(r => r.PurchaseOrderId.Value).ToList());
                // The fix-up updates the rows in place. The filter's expression runs after it, so
                // it sees the bill and order details.
                return rows.FixupPurchaseEventInfo(purchaseEventInfo, purchaseOrderInfo).Where(filter.FilterExpression).ToList();
            }
        }

        /// <summary>
        /// The bills by id, each with its total, balance and the debit notes settled against it from
        /// yearStart to the end of toDate.
        /// </summary>
        private static IDictionary<int, RptEventPaid> GetBillsPaid(IDataAccessAdapter adapter, QueryFactory factory, IList<int> billIds, DateTime yearStart, DateTime toDate)
        {
            // Settle-purchase-return lines of the supplier-invoice card account type that were
            // applied to one of the bills, summed per bill in local and foreign currency. This is
            // fetched before the bills because the bill projector reads the resulting dictionary
            // as each bill is built.
            var debitsQuery = factory.Create()
                .From(factory.BusinessEventLine.InnerJoin(factory.BusinessEvent).On(BusinessEventLineFields.BusinessEventId == BusinessEventFields.RecordId))
                .Where(new PredicateExpression(BusinessEventFields.Type == BusinessEventOfType.SettlePurchaseReturn)
                    .AddWithAnd(BusinessEventLineFields.Type == BusinessEventLineTypes.SupplierInvoiceCardAccount)
                    .AddWithAnd(BusinessEventLineFields.AppliedEventId.In(billIds))
                    .AddWithAnd(BusinessEventFields.DateOccurred >= yearStart)
                    .AddWithAnd(BusinessEventFields.DateOccurred < toDate.Date.AddDays(1)))
                .GroupBy(BusinessEventLineFields.AppliedEventId)
                .Select(BusinessEventLineFields.AppliedEventId, BusinessEventLineFields.Amount.Sum(), BusinessEventLineFields.AmountForeign.Sum())
                .WithProjector(f => new RptYTD { RecId = f.Get<int>(0), Amount = f.Get<decimal?>(1), AmountForeign = f.Get<decimal?>(2) });
            var debits = adapter.FetchQuery(debitsQuery).ToDictionary(d => d.RecId);

            // A bill's total is its cached amount plus cached tax. The local balance subtracts the
            // applied and allocated amounts, while the foreign balance subtracts only the applied
            // foreign amount. For example, amount 100, tax 10, applied 60 and allocated 5 give a
            // total of 110 and a balance of 45.
            var billsQuery = factory.Create()
                .Where(BusinessEventFields.RecordId.In(billIds))
                .Select(BusinessEventFields.RecordId, BusinessEventFields.Description, BusinessEventFields.DateOccurred, BusinessEventFields.PurchaseOrigin,
                    BusinessEventFields.ReferenceForCard, BusinessEventFields.CategoryId, BusinessEventFields.PurchaseOrderId, BusinessEventFields.ForeignCurrencyId,
                    BusinessEventFields.CachedAmount, BusinessEventFields.CachedTaxAmount, BusinessEventFields.AppliedAmount, BusinessEventFields.AllocatedAmount,
                    BusinessEventFields.CachedAmountForeign, BusinessEventFields.CachedTaxAmountForeign, BusinessEventFields.AppliedAmountForeign)
                .WithProjector(f =>
                {
                    var currencyId = f.Get<int?>(7);
                    // A bill with no debit lines in the window gets null here, and so zero
                    // year-to-date debits; a null sum also counts as zero.
                    var debit = debits.GetValueElseDefault(f.Get<int>(0));
                    return new RptEventPaid
                    {
                        Id = f.Get<int>(0),
                        PONo = f.Get<string>(1),
                        PurchaseDate = f.Get<DateTime?>(2),
                        PurchaseOrigin = f.Get<int?>(3),
                        SupplierInvoiceNo = f.Get<string>(4),
                        CategoryId = f.Get<int>(5),
                        PurchaseOrderId = f.Get<int?>(6),
                        PurchaseTotalAmountValue = new AmountValue(f.Get<decimal>(8) + f.Get<decimal>(9), f.Get<decimal>(12) + f.Get<decimal>(13), currencyId),
                        BalanceDueValue = new AmountValue(f.Get<decimal>(8) + f.Get<decimal>(9) - f.Get<decimal>(10) - f.Get<decimal>(11),
                            f.Get<decimal>(12) + f.Get<decimal>(13) - f.Get<decimal>(14), currencyId),
                        YTDDebitsValue = new AmountValue(debit?.Amount ?? 0, debit?.AmountForeign ?? 0, currencyId),
                        YTDDisountsValue = new AmountValue(0, 0, currencyId),
                        YTDNegateDebitsValue = new AmountValue(0, 0, currencyId),
                        YTDRcvRefundsValue = new AmountValue(0, 0, currencyId)
                    };
                });
            return adapter.FetchQuery(billsQuery).ToDictionary(b => b.Id);
        }

        /// <summary>
        /// The orders by id, each with its total and balance.
        /// </summary>
        private static IDictionary<int, RptEventPaid> GetOrdersPaid(IDataAccessAdapter adapter, QueryFactory factory, IList<int> orderIds)
        {
            // Orders carry local amounts only. The total is cached amount plus tax, and the
            // balance is that total less the allocated amount; for example, 200 plus 20 with 50
            // allocated gives 220 and 170. Status is read so the fix-up can single out order-only
            // orders.
            var query = factory.Create()
                .Where(PurchaseOrderFields.RecordId.In(orderIds))
                .Select(PurchaseOrderFields.RecordId, PurchaseOrderFields.Description, PurchaseOrderFields.DateOccurred, PurchaseOrderFields.ReferenceForCard,
                    PurchaseOrderFields.CategoryId, PurchaseOrderFields.Status, PurchaseOrderFields.CachedAmount, PurchaseOrderFields.CachedTaxAmount,
                    PurchaseOrderFields.AllocatedAmount)
                .WithProjector(f => new RptEventPaid
                {
                    Id = f.Get<int>(0),
                    PONo = f.Get<string>(1),
                    PurchaseDate = f.Get<DateTime?>(2),
                    SupplierInvoiceNo = f.Get<string>(3),
                    CategoryId = f.Get<int>(4),
                    Status = f.Get<int>(5),
                    PurchaseTotalAmountValue = new AmountValue(f.Get<decimal>(6) + f.Get<decimal>(7)),
                    BalanceDueValue = new AmountValue(f.Get<decimal>(6) + f.Get<decimal>(7) - f.Get<decimal>(8)),
                    YTDDisountsValue = new AmountValue(0),
                    YTDDebitsValue = new AmountValue(0),
                    YTDNegateDebitsValue = new AmountValue(0),
                    YTDRcvRefundsValue = new AmountValue(0)
                });
            return adapter.FetchQuery(query).ToDictionary(o => o.Id);
        }

        /// <summary>
        /// Copies bill or order details onto each row in place and returns the same list. When the
        /// row's bill was read, the bill wins over any order on the row. Rows that match neither a
        /// bill nor an order keep their fields as fetched.
        /// </summary>
        public static IList<RptSupplierPaymentHistory> FixupPurchaseEventInfo(this IList<RptSupplierPaymentHistory> result, IDictionary<int, RptEventPaid> purchaseEventInfo, IDictionary<int, RptEventPaid> purchaseOrderInfo)
        {
          
			// Bill and order id pairs for the bills that came from an order; bills without an
			// order id are left out.
			var eventToOrderList = purchaseEventInfo.Select(x => new
			{
				PurchaseEventId = x.Key,
				PurchaseOrderId = x.Value.PurchaseOrderId
			}).Where(x => x.PurchaseOrderId != null)
																		  .Select(x => new
																		  {
																		      PurchaseEventId = x.PurchaseEventId,
																		      PurchaseOrderId = x.PurchaseOrderId.Value
																		  })
																		  .ToList();

			// Maps each order id to a bill raised from it, keeping the first one met when there
			// are several. Only bills that some row pays are in purchaseEventInfo, so an order's
			// bill is found only when a row also pays that bill.
			var eventToOrderDict = eventToOrderList.GroupBy(x => x.PurchaseOrderId)
                                                   .ToDictionary(x => x.Key, x => x.First().PurchaseEventId);
            
            foreach (var i in result)
            {
                // Every row from GetSupplierPaymentHistory is a payment with IsCredit set, so its
                // sign is 1; other rows would have their applied amount negated. The amount is
                // rebuilt in local and foreign currency with the row's own currency id.
                var sign = (i.IsCredit ? 1 : -1);
                i.AmountAppliedValue = new AmountValue(i.AmountAppliedValue.ValueInLocalCurrency * sign, ((AmountValue)i.AmountAppliedValue).ValueInForeignCurrency * sign, i.ForeignCurrencyId);
                // A missing id becomes -1 so the lookups below need no null check; a -1 key would
                // only match a record with that id.
                var eId = i.PurchaseEventId.HasValue ? i.PurchaseEventId.Value : -1;
                var poId = i.PurchaseOrderId.HasValue ? i.PurchaseOrderId.Value : -1;
                // The bill raised from this row's order, or -1 when no such bill was read.
                var ePOId = eventToOrderDict.GetValueOr(poId, -1);
                
                if (purchaseEventInfo.ContainsKey(eId))
                {
                    var palEvent = purchaseEventInfo[eId];
                    i.CategoryId = palEvent.CategoryId;
                    // A bill whose purchase origin is Rcvd shows no PO number.
                    i.PONo = (palEvent.PurchaseOrigin == (int)VALNEVIK.Huxley.Enums.Purchases.PurchaseOrigin.Rcvd) ? string.Empty : palEvent.PONo;
                    i.PurchaseDate = palEvent.PurchaseDate;
                    i.SupplierInvoiceNo = palEvent.SupplierInvoiceNo;
                    i.PurchaseTotalAmountValue = palEvent.PurchaseTotalAmountValue;
                    i.BalanceDueValue = palEvent.BalanceDueValue;
                    i.YTDDisountsValue = palEvent.YTDDisountsValue;
                    // Year-to-date debits are debits plus negated debits minus received refunds.
                    // GetBillsPaid sets the last two to zero, so 50 of debits gives 50.
                    i.YTDDebitsValue = new AmountValue(palEvent.YTDDebitsValue.ValueInLocalCurrency + palEvent.YTDNegateDebitsValue.ValueInLocalCurrency - palEvent.YTDRcvRefundsValue.ValueInLocalCurrency,
                                                        ((AmountValue)palEvent.YTDDebitsValue).ValueInForeignCurrency + ((AmountValue)palEvent.YTDNegateDebitsValue).ValueInForeignCurrency - ((AmountValue)palEvent.YTDRcvRefundsValue).ValueInForeignCurrency,
                                                        palEvent.YTDDebitsValue.ForeignCurrencyId);
                }
                else if (purchaseOrderInfo.ContainsKey(poId))
                {
                    var palOrder = purchaseOrderInfo[poId];
                    i.CategoryId = palOrder.CategoryId;
                    i.PONo = palOrder.PONo;
                    i.PurchaseDate = palOrder.PurchaseDate;
                    i.SupplierInvoiceNo = palOrder.SupplierInvoiceNo;
                    i.PurchaseTotalAmountValue = palOrder.PurchaseTotalAmountValue;

                    // An order that is not order-only uses its own balance and the zero
                    // year-to-date figures set by GetOrdersPaid.
                    if(palOrder.Status != (int)VALNEVIK.Huxley.Enums.Purchases.PurchaseOrder.Status.Orderonly)
                    {
                        i.BalanceDueValue = palOrder.BalanceDueValue;
                        i.YTDDisountsValue = palOrder.YTDDisountsValue;
                        i.YTDDebitsValue = palOrder.YTDDebitsValue;
                    }
                    else
                    {
                        // An order-only order borrows the balance and year-to-date figures of a
                        // bill raised from it. Without such a bill, these fields keep their
                        // fetched values.
                        if (purchaseEventInfo.ContainsKey(ePOId))
                        {
                            var palEvent = purchaseEventInfo[ePOId];
                            i.BalanceDueValue = palEvent.BalanceDueValue;
                            i.YTDDisountsValue = palEvent.YTDDisountsValue;
                            i.YTDDebitsValue = new AmountValue(palEvent.YTDDebitsValue.ValueInLocalCurrency + palEvent.YTDNegateDebitsValue.ValueInLocalCurrency - palEvent.YTDRcvRefundsValue.ValueInLocalCurrency,
                                                                ((AmountValue)palEvent.YTDDebitsValue).ValueInForeignCurrency + ((AmountValue)palEvent.YTDNegateDebitsValue).ValueInForeignCurrency - ((AmountValue)palEvent.YTDRcvRefundsValue).ValueInForeignCurrency,
                                                                palEvent.YTDDebitsValue.ForeignCurrencyId);
                        }
                    }
                }
            }

            return result;
        }
    }
}
