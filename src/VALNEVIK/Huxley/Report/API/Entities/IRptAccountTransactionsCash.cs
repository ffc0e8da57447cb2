using VALNEVIK.Huxley.Report.API.Entities.Accounts;

namespace VALNEVIK.Huxley.Report.API.Entities
{
    /// <summary>
    /// One posting of money received or paid.
    /// </summary>
    public interface IRptAccountTransactionsCash : IRptAccountTransactionsAccrual
    {
    }
}
