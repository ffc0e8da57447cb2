/*
 * Profit and loss account row built on RptAccount, adding hierarchy, balance, tax, bank and
 * classification details. Almost every property can be set only inside this assembly or by a
 * subclass, so outside callers read the row as it is. ShowReportSubTotal and Uid are the
 * exceptions and can be set by any caller.
 */
using System;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Accounts;

namespace VALNEVIK.Huxley.Report.Services.Entities
{
    [Serializable]
    public class RptProfitAndLossAccrual : RptAccount, IRptProfitAndLossAccrual
    {
        public bool IsHeader { get; protected internal set; }
        /// <summary>
        /// Level and the nullable ParentId place the row within a hierarchy; a null ParentId means
        /// the row names no parent.
        /// </summary>
        public int Level { get; protected internal set; }
        public int? ParentId { get; protected internal set; }
        public bool ShowReportSubTotal { get; set; }
        /// <summary>
        /// Balance and CurrentBalance are stored separately, and nothing here computes one from the
        /// other.
        /// </summary>
        public decimal Balance { get; protected internal set; }
        public string AccountDescription { get; protected internal set; }
        public SubAccountType SubType { get; protected internal set; }
        public bool IsPostable { get; protected internal set; }
        public decimal CurrentBalance { get; protected internal set; }
        public int? ForeignCurrencyId { get; protected internal set; }
        public bool IsCredit { get; protected internal set; }
        public int? TaxCodeId { get; protected internal set; }
        public string TaxCode { get; protected internal set; }
        public string TaxDescription { get; protected internal set; }
        public bool IsVisible { get; protected internal set; }
        public CashFlowClassification ClassificationForStatementOfCashFlow { get; protected internal set; }
        public string AccountantLinkCode { get; protected internal set; }
        public string BankNumber { get; protected internal set; }
        public string BankAccountNumber { get; protected internal set; }
        public string BankAccountName { get; protected internal set; }
        public string CompanyTradingName { get; protected internal set; }
        public string BankCode { get; protected internal set; }
        public string DirectEntryUserId { get; protected internal set; }
        public bool IsProfitAndLossAccount { get; protected internal set; }
        public bool IsBalanceSheetAccount { get; protected internal set; }
        public bool IsCurrentYearEarning { get; protected internal set; }
        /// <summary>
        /// Uid is nullable and publicly settable, unlike the inherited Id.
        /// </summary>
        public Guid? Uid { get; set; }
    }
}
