using System;
using VALNEVIK.Huxley.Report.API.Entities;

namespace VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Accounts
{
    /// <summary>
    /// One posting of money received or paid, in the shape of the accrual row.
    /// </summary>
    [Serializable]
    public class RptAccountTransactionsCash : RptAccountTransactionsAccrual, IRptAccountTransactionsCash
    {
    }
}
