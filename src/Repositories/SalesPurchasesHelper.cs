/*
 * Works out sale and purchase balances as they stood on an earlier date. The Future methods total
 * the payments and settlements dated after the as-of date, per sale or purchase event id, in home
 * and foreign currency. GetBalanceDue adds those totals back onto the current amount less applied
 * and allocated amounts, since they had not yet happened on that date. GetMonthName gives short
 * month names counted back from a statement date.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Report.Services.Repositories
{
    internal static partial class SalesPurchasesHelper
    {
        #region Payment/Settle method
        /// <summary>
        /// Totals for one event id, in home currency and in foreign currency.
        /// </summary>
        internal class Payments
        {
            public int Id { get; set; }
            public decimal Total { get; set; }
            public decimal TotalForeign { get; set; }
        }

        private class LastTransaction
        {
            public int RecordId { get; set; }
            public DateTime LastDate { get; set; }
            public string Id { get; set; }
            public string Data { get; set; }
        }

        public static IDictionary<int, Payments> GetFutureReceivePaymentAsOfDate(IDataAccessAdapter adapter, QueryFactory factory, DateTime asOfDate)
        {
            // The comparison is strictly greater, so events dated on the as-of date itself count
            // as already made and are not added back.
            var datePredicate = new PredicateExpression { BusinessEventFields.DateOccurred > asOfDate };

            // Receive payments and settlements of sale returns and sale invoices are passed
            // together, so they come back as one total per sale event.
            return GetEventTotalsBySaleEventId(adapter, factory, datePredicate, BusinessEventOfType.ReceivePayment, BusinessEventOfType.SettleSaleReturn, BusinessEventOfType.SettleSaleInvoice);
        }

        public static IDictionary<int, Payments> GetFuturePaymentAsOfDate(IDataAccessAdapter adapter, QueryFactory factory, DateTime asOfDate)
        {
            var datePredicate = new PredicateExpression { BusinessEventFields.DateOccurred > asOfDate };

            // The purchase side passes make payments and settlements of purchase returns and
            // purchase invoices, keyed by purchase event id.
            return GetEventTotalsByPurchaseEventId(adapter, factory, datePredicate, BusinessEventOfType.MakePayment, BusinessEventOfType.SettlePurchaseReturn, BusinessEventOfType.SettlePurchaseInvoice);
        }

        public static IDictionary<int, Payments> GetFutureSettleSalesAsOfDate(IDataAccessAdapter adapter, QueryFactory factory, DateTime asOfDate)
        {
            var datePredicate = new PredicateExpression { BusinessEventFields.DateOccurred > asOfDate };


            // Only settle-sale-return events are passed here.
            return GetSettleSaleReturnByEventId(adapter, factory, datePredicate, BusinessEventOfType.SettleSaleReturn);
        }

        public static IDictionary<int, Payments> GetFutureSettlePurchaseAsOfDate(IDataAccessAdapter adapter, QueryFactory factory, DateTime asOfDate)
        {
            var datePredicate = new PredicateExpression { BusinessEventFields.DateOccurred > asOfDate };


            return GetSettlePurchaseReturnByEventId(adapter, factory, datePredicate, BusinessEventOfType.SettlePurchaseReturn);
        }
        #endregion

        #region Misc method
        /// <summary>
        /// monthsBack counts months back from stmtDate, and the result is the three-letter month name.
        /// A null date converts to DateTime.MinValue, where going back any months throws.
        /// </summary>
        public static string GetMonthName(DateTime? stmtDate, int monthsBack)
        {
            // A new DateTimeFormatInfo is culture-independent, so month names are the invariant
            // English ones, and their first three letters give forms such as "Nov".
            var cTimeInfo = new System.Globalization.DateTimeFormatInfo();
            var valdate = Convert.ToDateTime(stmtDate);

            // Only the month is used afterwards, so the day AddMonths lands on doesn't matter. For
            // example, 15 February with monthsBack 3 gives November, "Nov".
            valdate  = valdate.AddMonths(-monthsBack);
            return cTimeInfo.GetMonthName(valdate.Month).Substring(0, 3);
        }

        /// <summary>
        /// Computes the home and foreign balances separately from the same future payment and
        /// settlement dictionaries, then pairs them with the currency id.
        /// </summary>
        public static IAmount GetBalanceDue(decimal cacheAmount, decimal cacheTaxAmount, decimal appliedAmount, decimal allocatedAmount,
                                            decimal? cacheAmountForeign, decimal? cacheTaxAmountForeign, decimal? appliedAmountForeign, decimal? allocatedAmountForeign,
                                            int eventId,
                                            IDictionary<int, Payments> futurePayment, IDictionary<int, Payments> futureSettle,
                                            int? curId)
        {
            var balanceDue = GetBalanceDue(cacheAmount, cacheTaxAmount, appliedAmount, allocatedAmount, eventId, futurePayment, futureSettle);
            var balanceDueForeign = GetBalanceDueForeign(cacheAmountForeign, cacheTaxAmountForeign, appliedAmountForeign, allocatedAmountForeign, eventId, futurePayment, futureSettle);

            return new AmountValue(balanceDue, balanceDueForeign, curId);
        }

        public static decimal GetBalanceDue(decimal cacheAmount, decimal cacheTaxAmount, decimal appliedAmount, decimal allocatedAmount, int eventId,
                                            IDictionary<int, Payments> futurePayment, IDictionary<int, Payments> futureSettle)
        {
            // An event id absent from either dictionary adds zero. Take an amount of 100, tax of
            // 10, applied 60, allocated 0, a later payment of 30 and no settlement. The result is
            // 100 + 10 − 60 − 0 + 30 = 80.
            var payment = futurePayment.ContainsKey(eventId) ? futurePayment[eventId].Total : decimal.Zero;
            var settle = futureSettle.ContainsKey(eventId) ? futureSettle[eventId].Total: decimal.Zero;

            return cacheAmount + cacheTaxAmount - appliedAmount - allocatedAmount + payment + settle;
        }

        public static decimal GetBalanceDueForeign(decimal? cacheAmountForeign, decimal? cacheTaxAmountForeign, decimal? appliedAmountForeign, decimal? allocatedAmountForeign, int eventId,
                                                   IDictionary<int, Payments> futurePayment, IDictionary<int, Payments> futureSettle)
        {
            var payment = futurePayment.ContainsKey(eventId) ? futurePayment[eventId].TotalForeign : decimal.Zero;
            var settle = futureSettle.ContainsKey(eventId) ? futureSettle[eventId].TotalForeign : decimal.Zero;

            // Each null foreign amount counts as zero, so an event without foreign figures gives
            // only its foreign future totals.
            return cacheAmountForeign.GetValueOrDefault(decimal.Zero) + cacheTaxAmountForeign.GetValueOrDefault(decimal.Zero) - appliedAmountForeign.GetValueOrDefault(decimal.Zero) - allocatedAmountForeign.GetValueOrDefault(decimal.Zero) + payment + settle;
        }

        #endregion

    }
}
