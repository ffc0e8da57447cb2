using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories.Utilities;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Accounts;
using VALNEVIK.Huxley.Report.API.Entities.Accounts;
using VALNEVIK.Huxley.Report.Services.Repositories.Common;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Report.Services.Repositories.Accounts
{
    /// <summary>
    /// Holds no members or state; constructing it does nothing.
    /// </summary>
    class AccountTransactionsAccrualRepository
    {
        public AccountTransactionsAccrualRepository()
        {
        }
    }
}
