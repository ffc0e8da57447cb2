namespace VALNEVIK.Huxley.Report.Services.Repositories.Purchases
{
    using System.Collections.Generic;
    using System.Linq;
    using VALNEVIK.Huxley.BusinessLayer.Utilities;
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.Report.Services.Entities;
    using VALNEVIK.Huxley.Utilities;

    internal static class SupplierPaymentHistoryRepository
    {
        /// <summary>
        /// Fills each history row from its purchase event when there is one; otherwise from its
        /// purchase order. The rows are changed in place and the same list is returned.
        /// </summary>
        public static IList<RptSupplierPaymentHistory> FixupPurchaseEventInfo(this IList<RptSupplierPaymentHistory> result, IDictionary<int, RptEventPaid> purchaseEventInfo, IDictionary<int, RptEventPaid> purchaseOrderInfo)
        {
          
			// Pairs each event with its order, dropping events that have no order.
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

			// Several events can share one order. Only the first one in the sequence is kept per
			// order, so the order-only lookup below uses that event.
			var eventToOrderDict = eventToOrderList.GroupBy(x => x.PurchaseOrderId)
                                                   .ToDictionary(x => x.Key, x => x.First().PurchaseEventId);
            
            foreach (var i in result)
            {
                // Credits keep their sign and all other rows are negated; for example, a
                // non-credit row of 50 becomes -50.
                var newAmount = (i.IsCredit ? 1 : -1);
                i.AmountAppliedValue = new AmountValue(i.AmountAppliedValue.ValueInLocalCurrency * newAmount, ((AmountValue)i.AmountAppliedValue).ValueInForeignCurrency * newAmount, i.ForeignCurrencyId);
                // -1 stands for a missing id, so the dictionary lookups below simply miss.
                var eId = i.PurchaseEventId.HasValue ? i.PurchaseEventId.Value : -1;
                var poId = i.PurchaseOrderId.HasValue ? i.PurchaseOrderId.Value : -1;
                var ePOId = eventToOrderDict.GetValueOr(poId, -1);
                
                if (purchaseEventInfo.ContainsKey(eId))
                {
                    var palEvent = purchaseEventInfo[eId];
                    i.CategoryId = palEvent.CategoryId;
                    // A Rcvd origin shows no PO number.
                    i.PONo = (palEvent.PurchaseOrigin == (int)VALNEVIK.Huxley.Enums.Purchases.PurchaseOrigin.Rcvd) ? string.Empty : palEvent.PONo;
                    i.PurchaseDate = palEvent.PurchaseDate;
                    i.SupplierInvoiceNo = palEvent.SupplierInvoiceNo;
                    i.PurchaseTotalAmountValue = palEvent.PurchaseTotalAmountValue;
                    i.BalanceDueValue = palEvent.BalanceDueValue;
                    i.YTDDisountsValue = palEvent.YTDDisountsValue;
                    // Net debits equal debits plus negated debits minus received refunds, in both
                    // currencies; for example, 100 + 20 - 30 = 90.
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

                    // An order-only order has no balance of its own, so the balance, discount and
                    // debit figures come from its first linked event.
                    if(palOrder.Status != (int)VALNEVIK.Huxley.Enums.Purchases.PurchaseOrder.Status.Orderonly)
                    {
                        i.BalanceDueValue = palOrder.BalanceDueValue;
                        i.YTDDisountsValue = palOrder.YTDDisountsValue;
                        i.YTDDebitsValue = palOrder.YTDDebitsValue;
                    }
                    else
                    {
                        // If no event is linked, those three fields keep the values they already
                        // had.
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
