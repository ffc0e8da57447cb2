using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Classes;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Domain.LLBLGen;
using VALNEVIK.Huxley.Domain.LLBLGen.DatabaseSpecific;
using VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Report.API.Parameters;
using VALNEVIK.Huxley.Report.Services.Entities;
using VALNEVIK.Huxley.Report.Services.Memoisers;
using VALNEVIK.Huxley.Report.Services.Parameters;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Report.Services.Repositories
{
    /// <summary>
    /// Ledger detail lines grouped by category, with a comparer for removing duplicate lines.
    /// </summary>
    internal class CategoriesGeneralLedgerDetailRepository
    {
        /// <summary>
        /// This identifier and memo name the end-of-year adjustment lines.
        /// </summary>
        private const string GeneralAccountingIdentifier = "GJ000000";
        private const string GeneralAccountingMemo = "End Of Year Adjustment";


        internal class CategoryGeneralLedger
        {
            public string Id { get; set; }
            public int? EventAccountId { get; set; }
            public int? EventLineAccountId { get; set; }
            public int CategoryID { get; set; }
            public bool Is13Period { get; set; }
            public bool isCredit { get; set; }
            public string EventAccountName { get; set; }
            public short EventAccountType { get; set; }
            public string EventAccountIdentifier { get; set; }
            public string EventLineAccountName { get; set; }
            public short EventLineAccountType { get; set; }
            public string EventLineAccountIdentifier { get; set; }
            public string CategoryDescription { get; set; }
            public string CategoryName { get; set; }
            public string CategoryNumber { get; set; }
            public int EventType { get; set; }
            public string Identifier { get; set; }
            public string Source { get; set; }
            public DateTime Date { get; set; }
            public string Memo { get; set; }
            public string AllocationMemo { get; set; }
            public BusinessEventOfType BusinessType { get; set; }
            public decimal Amount { get; set; }
            public string CardName { get; set; }
            public string InvoicesOrPO { get; set; }
            public string Terms { get; set; }
            public string Comments { get; set; }
            public string Salesman { get; set; }
            public DateTime SessionDate { get; set; }
            public int? JournalType { get; set; }
            public int? CardId { get; set; }
            public int BusinessEventID { get; set; }
            public int UserId { get; set; }
        }

        /// <summary>
        /// Two lines are equal when Id, event account type, date, category, event account and
        /// amount all match; memo, card and the other fields are ignored, so lines that differ only
        /// there count as one.
        /// </summary>
        internal class CategoryGeneralLedgerComparer : IEqualityComparer<CategoryGeneralLedger>
        {
            #region Implementation of IEqualityComparer<in CategoryGeneralLedger>

            public bool Equals(CategoryGeneralLedger x, CategoryGeneralLedger y)
            {
                if (x == null || y == null) return false;
                if (ReferenceEquals(x, y)) return true;
                return x.Id == y.Id
                       && x.EventAccountType == y.EventAccountType && x.Date == y.Date
                       && x.CategoryID == y.CategoryID && x.EventAccountId == y.EventAccountId
                       && x.Amount == y.Amount;
            }

            public int GetHashCode(CategoryGeneralLedger obj)
            {
                if (obj == null) return 0;

                // Id is dereferenced here, so every line passed in must have a non-null Id.
                var hash = obj.Id.GetHashCode()
                           ^ obj.EventAccountType.GetHashCode()
                           ^ obj.Date.GetHashCode()
                           ^ obj.CategoryID.GetHashCode();

                var result = hash ^ obj.EventAccountId?.GetHashCode() ??
                             0 ^ obj.Amount.GetHashCode();
                return result;
            }

            #endregion
        }
    }
}
