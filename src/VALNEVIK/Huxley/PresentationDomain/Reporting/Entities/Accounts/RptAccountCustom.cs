using System;
using VALNEVIK.Huxley.Report.Services.Entities;

namespace VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Accounts
{
    /// <summary>
    /// An account with its opening (Amount01) and closing (Amount02) balances over a report's
    /// range, debits positive.
    /// </summary>
    [Serializable]
    public class RptAccountCustom : RptAccount
    {
        public decimal Amount01 { get; set; }
        public decimal Amount02 { get; set; }
    }
}
