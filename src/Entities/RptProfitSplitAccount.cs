/*
 * Account row for splitting profit, holding record ids, identifier, name, balance and earnings
 * flags. The ids, identifier and name can be set only within the assembly or by subclasses. The
 * earnings flags and CurrentBalance stay publicly settable.
 */
using System;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Accounts;

namespace VALNEVIK.Huxley.Report.Services.Entities
{
    [Serializable]
    public class RptProfitSplitAccount : IRptProfitSplitAccount
    {
        public int AccountRecordId { get; protected internal set; }
        public int? ParentAccountRecordId { get; protected internal set; }
        public bool IsCurrentEarnings { get; set; }
        public bool IsRetainedEarnings { get; set; }
        public string Identifier { get; protected internal set; }
        public string AccountName { get; protected internal set; }
        public decimal CurrentBalance { get; set; }
    }
}
