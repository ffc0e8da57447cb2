/*
 * Checks the supplier payment history report from PurchasesReportsService against a seeded company
 * file, over a fixed one-month window. CreateFile adds two suppliers and a purchase order.
 * InsertEvent adds the bills, payments and a purchase-return settlement, each with lines that
 * point at a bill or an order. The tests expect one row per payment line dated inside the window.
 * Balances and year-to-date debits come from the bill and order amounts: bill 2 has 85 applied out
 * of 200, leaving 115 due.
 */
using System;
using System.Linq;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Report.API.FilterProperties.Purchases;
using VALNEVIK.Huxley.Report.Services.Entities;
using VALNEVIK.Huxley.Report.Services.Services;
using Xunit;

namespace VALNEVIK.Huxley.Report.Services.Tests
{
    public class SupplierPaymentHistoryTests
    {
        /// <summary>
        /// Suppliers 3 and 4. Bills 1 (100, paid) and 2 (200, 50 paid and a 15 debit note settled on 8
        /// July) and order 1 (300, 30 deposit) of supplier 3; bill 3 (40) of supplier 4. Payments: 100
        /// to bill 1 and 50 to bill 2 on 5 July, 30 to order 1 on 10 July, 40 to bill 3 on 12 July, and
        /// 20 to bill 2 on 5 August.
        /// </summary>
        private static TestCompanyFile CreateFile()
        {
            // The payment and bill cards are company cards, so the rows show CompanyName; AUD is
            // the only currency and is local.
            var file = new TestCompanyFile()
                .Insert("AccountingProperty", new { CurrentFiscalYear = 2027, LastFiscalMonth = 6 })
                .Insert("Currency", new { RecordId = 1, Code = "AUD", IsLocal = true })
                .Insert("Card", new { RecordId = 3, CardType = 2, CardIdentifier = "SUP001", CompanyName = "Paper Co", IsIndividual = false })
                .Insert("Card", new { RecordId = 4, CardType = 2, CardIdentifier = "SUP002", CompanyName = "US Parts Inc", IsIndividual = false })
                .Insert("PurchaseOrder", new { RecordId = 1, CardId = 3, DateOccurred = "2026-06-20 00:00:00", Description = "PO1", CachedAmount = 300m, AllocatedAmount = 30m });
            InsertEvent(file, 1, BusinessEventOfType.SupplierInvoice, 3, "2026-06-01", "BILL1", 100m, 100m);
            // The 85 applied to bill 2 is the 50 payment, the 15 settlement and the later 20
            // payment together.
            InsertEvent(file, 2, BusinessEventOfType.SupplierInvoice, 3, "2026-06-15", "BILL2", 200m, 85m);
            InsertEvent(file, 3, BusinessEventOfType.SupplierInvoice, 4, "2026-06-20", "BILL3", 40m, 40m);
            // One payment can cover several purchases; each tuple becomes its own line and, in the
            // report, its own row.
            InsertEvent(file, 10, BusinessEventOfType.MakePayment, 3, "2026-07-05", "CHQ10", 150m, 0m, (1, null, 100m), (2, null, 50m));
            // A line with an Order and no Bill applies the payment to the purchase order instead
            // of a bill.
            InsertEvent(file, 11, BusinessEventOfType.MakePayment, 3, "2026-07-10", "CHQ11", 30m, 0m, (null, 1, 30m));
            InsertEvent(file, 12, BusinessEventOfType.MakePayment, 4, "2026-07-12", "CHQ12", 40m, 0m, (3, null, 40m));
            // This payment is dated after the report window, so no row for CHQ13 is expected.
            InsertEvent(file, 13, BusinessEventOfType.MakePayment, 3, "2026-08-05", "CHQ13", 20m, 0m, (2, null, 20m));
            // The settlement of a debit note is not a payment row, but its 15 shows up as
            // YTDDebits on bill 2's row.
            InsertEvent(file, 14, BusinessEventOfType.SettlePurchaseReturn, 3, "2026-07-08", "SET14", 0m, 0m, (2, null, 15m));
            return file;
        }

        private static void InsertEvent(TestCompanyFile file, int id, BusinessEventOfType type, int cardId, string date, string number, decimal amount, decimal applied,
            params (int? Bill, int? Order, decimal Amount)[] lines)
        {
            // ReferenceForCard "SI-" plus the id is what the report shows as the supplier invoice
            // number, e.g. "SI-2".
            file.Insert("BusinessEvent", new
            {
                RecordId = id, Type = (int)type, CardId = cardId, DateOccurred = date + " 00:00:00", Description = number, ReferenceForCard = "SI-" + id,
                CachedAmount = amount, AppliedAmount = applied
            });
            foreach (var line in lines)
            {
                // Every line uses the SupplierInvoiceCardAccount type; AppliedEventId links it to
                // a bill and PurchaseOrderId to an order.
                file.Insert("BusinessEventLine", new
                {
                    BusinessEventId = id, Type = (int)BusinessEventLineTypes.SupplierInvoiceCardAccount, line.Amount, AppliedEventId = line.Bill, PurchaseOrderId = line.Order
                });
            }
        }

        private static RptSupplierPaymentHistory[] GetHistory(TestCompanyFile file, RFSupplierPaymentHistoryFilterProperties filter)
        {
            // The window spans one month and holds payments 10 to 12 and settlement 14.
            return new PurchasesReportsService(file.CompanyFile).GetSupplierPaymentHistory(new DateTime(2026, 7, 1), new DateTime(2026, 7, 31), filter)
                .Cast<RptSupplierPaymentHistory>().ToArray();
        }

        [Fact]
        public void GetSupplierPaymentHistory_GivesEachAmountAPaymentAppliesWithItsPurchase()
        {
            using (var file = CreateFile())
            {
                var rows = GetHistory(file, new RFSupplierPaymentHistoryFilterProperties());

                // The order is chronological: CHQ10's two lines come first and then the later
                // payments, with purchase orders and bills alike appearing as PONo.
                Assert.Equal(new[] { ("CHQ10", "BILL1"), ("CHQ10", "BILL2"), ("CHQ11", "PO1"), ("CHQ12", "BILL3") }, rows.Select(r => (r.ChequeNo, r.PONo)));
                Assert.Equal(new[] { 100m, 50m, 30m, 40m }, rows.Select(r => r.AmountAppliedValue.ValueInLocalCurrency));
                Assert.Equal(("SI-2", 200m, 115m, 15m), (rows[1].SupplierInvoiceNo, rows[1].PurchaseTotalAmountValue.Value, rows[1].BalanceDueValue.Value, rows[1].YTDDebitsValue.Value));
                // For the order, 270 is its 300 total less the 30 allocated as a deposit.
                Assert.Equal((300m, 270m), (rows[2].PurchaseTotalAmountValue.Value, rows[2].BalanceDueValue.Value));
                Assert.Equal(("Paper Co", "AUD"), (rows[0].Supplier.CardName, rows[0].Currency.Code));
            }
        }

        [Fact]
        public void GetSupplierPaymentHistory_SupplierFilterAndAmountRange_KeepTheirRows()
        {
            using (var file = CreateFile())
            {
                var bySupplier = GetHistory(file, new RFSupplierPaymentHistoryFilterProperties { SupplierFilters = new[] { 4 } });
                var byAmount = GetHistory(file, new RFSupplierPaymentHistoryFilterProperties
                {
                    SupplierPaymentHistoryFilterGroup = new SupplierPaymentHistoryFilterGroup { AmountFromFilter = 35m, AmountToFilter = 60m }
                });

                Assert.Equal(new[] { "BILL3" }, bySupplier.Select(r => r.PONo));
                // The 35 to 60 range keeps the 50 and 40 rows and drops the 100 and 30 rows.
                Assert.Equal(new[] { "BILL2", "BILL3" }, byAmount.Select(r => r.PONo));
            }
        }
    }
}
