/*
 * Plain holders for figures that the supplier payment history query reads for each bill or order
 * before copying them onto its report rows. One holds a per-record total in local and foreign
 * currency; the other holds a bill's or order's details and amounts.
 */
using System;
using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Report.Services.Entities;
namespace VALNEVIK.Huxley.Report.Services.Repositories.Purchases
{
    /// <summary>
    /// Sum for one record id; in GetBillsPaid, RecId is the bill that the debit note lines were
    /// applied to.
    /// </summary>
    internal class RptYTD
    {
        public int RecId { get; set; }
        public decimal? Amount { get; set; }
        public decimal? AmountForeign { get; set; }
        public int? CurrencyId { get; set; }
        public string CurrencyCode { get; set; }
    }
    internal class RptEventPaid
    {
        public int Id { get; set; }
        public string PONo { get; set; }
        public DateTime? PurchaseDate { get; set; }
        /// <summary>
        /// Compared with the Rcvd origin to decide whether the row shows a PO number.
        /// </summary>
        public int? PurchaseOrigin { get; set; }
        public string SupplierInvoiceNo { get; set; }
        public decimal PurchaseTotalAmount { get; set; }
        public decimal BalanceDue { get; set; }
        public int CategoryId { get; set; }
        public int UserId { get; set; }
        /// <summary>
        /// Read only for orders. The fix-up compares it with the order-only status to choose where
        /// the balance comes from.
        /// </summary>
        public int Status { get; set; }
        public int? PurchaseOrderId { get; set; }
       
        public IAmount PurchaseTotalAmountValue { get; set; }
        public IAmount BalanceDueValue { get; set;}
        public IAmount YTDDisountsValue { get; set; }
        public IAmount YTDDebitsValue { get; set; }
        public IAmount YTDNegateDebitsValue { get; set; }
        public IAmount YTDRcvRefundsValue { get; set; }
    }
    
}
