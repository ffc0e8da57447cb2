/*
 * Serves the accounts reports for one company file. Each public method opens its own adapter
 * context on the file's connection, hands it to a repository and disposes it when the method ends.
 * The profit and loss path does more: it totals the accrual rows into gross, operating and net
 * profit. It then loads the equity accounts and attaches them only when the profit split applies
 * to that net profit.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.ARLive.CommonLedger;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.BusinessLayer.Framework.Core;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Accounts;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Reports.Accounts;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Report.API.Entities.Accounts;
using VALNEVIK.Huxley.Report.API.FilterProperties;
using VALNEVIK.Huxley.Report.API.FilterProperties.Accounts;
using VALNEVIK.Huxley.Report.API.Services;
using VALNEVIK.Huxley.Report.Services.FilterProperties;
using VALNEVIK.Huxley.Report.Services.Repositories;
using VALNEVIK.Huxley.Report.Services.Repositories.Accounts;
using VALNEVIK.Huxley.ServiceModel;
using VALNEVIK.Huxley.Services.Core;
using VALNEVIK.Huxley.Utilities;

#endregion

namespace VALNEVIK.Huxley.Report.Services.Services
{
    /// <summary>
    /// Service class for retrieving Accounts Reports
    /// </summary>
    [RegisterProfiledType(typeof(IAccountsReportsService), ProductCode.None, ComplianceRegion.None)]
    [EndpointContract(typeof(IAccountsReportsService))]
    public class AccountsReportsService : Service, IAccountsReportsService
    {
        /// <summary>
        /// The company file passed to the base class supplies the connection and settings that
        /// every method below uses.
        /// </summary>
        public AccountsReportsService(ICompanyFile cf) : base(cf) { }

        public IEnumerable<IRptGeneralLedgerDetail> GetGeneralLedgerDetail(DateTime fromDate, DateTime toDate, Period13Options p13Option, RfGeneralLedgerDetailFilterProperties filterProperties)
        {
            using (var context = AdapterContextFactory.CreateAdapterContext(CompanyFile.Connection))
            {
                var repository = new GeneralLedgerDetailRepository(CompanyFile);
                // The raw filter properties are wrapped in the repository's own filter type before
                // the query runs.
                return repository.GetGeneralLedgerDetail(context, fromDate, toDate, p13Option, new RptGeneralLedgerDetailFilterProperties(filterProperties));
            }
        }

        public IRptProfitAndLossAccrualComposite GetProfitAndLossAccrual(DateTime fromDate, DateTime toDate, Period13Options option)
        {
            using (var context = AdapterContextFactory.CreateAdapterContext(CompanyFile.Connection))
            {
                // Profit has to be computed before the split, because the split reads NetProfit
                // from the composite that CalculateProfit builds.
                var composite = CalculateProfit(ProfitAndLossAccrualRepository.GetProfitAndLossAccrual(context, fromDate, toDate, option).ToListWithCheck());
                // The start of the requested range, not its end, is passed as the date for the
                // profit split.
                ApplyProfitSplit(context, fromDate, composite);
                return composite;
            }
        }

        /// <summary>
        /// Only non-header rows are totalled, and rows of any account type outside the five cases
        /// add nothing. Example: income 1000, cost of sales 400, expenses 300, other income 50 and
        /// other expenses 20 give gross 600, operating 300 and net 330. Records keeps the full
        /// list, headers included.
        /// </summary>
        private static RptProfitAndLossAccrualComposite CalculateProfit(IList<IRptProfitAndLossAccrual> accruals)
        {
            var totalIncome = 0m;
            var totalCostOfSales = 0m;
            var totalOtherIncomes = 0m;
            var totalExpenses = 0m;
            var totalOtherExpenses = 0m;

            foreach (var model in accruals.Where(model => !model.IsHeader))
            {
                switch (model.AccountType)
                {
                    case AccountType.Income:
                        totalIncome += model.Balance;
                        break;

                    case AccountType.CostOfSales:
                        totalCostOfSales += model.Balance;
                        break;

                    case AccountType.Expense:
                        totalExpenses += model.Balance;
                        break;

                    case AccountType.OtherExpenses:
                        totalOtherExpenses += model.Balance;
                        break;

                    case AccountType.OtherIncome:
                        totalOtherIncomes += model.Balance;
                        break;
                }
            }

            var gp = totalIncome - totalCostOfSales;
            var op = gp - totalExpenses;
            var np = op + totalOtherIncomes - totalOtherExpenses;

            var composite = new RptProfitAndLossAccrualComposite
            {
                Records = accruals,
                GrossProfit = gp,
                OperatingProfit = op,
                NetProfit = np
            };

            return composite;
        }

        private void ApplyProfitSplit(IAdapterContext context, DateTime asOfDate, RptProfitAndLossAccrualComposite accrualComposite)
        {
            // The profit split runs against the composite's net profit and the given date. When it
            // returns true the filled list is attached; otherwise an empty sequence is set, so
            // ProfitSplitAccounts is assigned on both paths.
            var profitSplitAccounts = ProfitSplitRepository.GetEquityAccountsForProfitSplit(context).ToListWithCheck();
            if (profitSplitAccounts.ApplyProfitSplit(CompanyFile, accrualComposite.NetProfit, asOfDate))
            {
                accrualComposite.ProfitSplitAccounts = profitSplitAccounts;
            }
            else
            {
                accrualComposite.ProfitSplitAccounts = Enumerable.Empty<IRptProfitSplitAccount>();
            }
        }

        public IEnumerable<IRptAccountTransactionsAccrual> GetAccountTransactionsAccrual(DateTime fromDate, DateTime toDate, Period13Options option, RfAccountTransactionsAccrualFilterProperties filterProperties)
        {
            using (var context = AdapterContextFactory.CreateAdapterContext(CompanyFile.Connection))
            {
                // The accrual filter properties are wrapped the same way as the ledger detail ones
                // before they reach the repository.
                return AccountTransactionsAccrualRepository.GetAccountTransactionsAccrual(context, fromDate, toDate, option, new RptAccountTransactionsAccrualFilterProperties(filterProperties));
            }
        }

        public IEnumerable<IRptAccountTransactionsCash> GetAccountTransactionsCash(DateTime fromDate, DateTime toDate, Period13Options option)
        {
            using (var context = AdapterContextFactory.CreateAdapterContext(CompanyFile.Connection))
            {
                // Cash transactions take no filter here; the repository limits them to the receipt
                // and payment business events.
                return AccountTransactionsCashRepository.GetAccountTransactionsCash(context, fromDate, toDate, option);
            }
        }
    }
}
