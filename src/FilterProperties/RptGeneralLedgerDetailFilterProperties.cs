/*
 * Filters for the general ledger detail report in two stages: GetPredicateExpression narrows the
 * database query by journal-line account, and FilterExpression repeats the account test on the
 * fetched rows.
 */
using System;
using System.Linq;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Accounts;
using VALNEVIK.Huxley.Report.API.FilterProperties;
using VALNEVIK.Huxley.Utilities.Linq;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Report.Services.FilterProperties
{
    public class RptGeneralLedgerDetailFilterProperties : RptBaseFilterProperties<IRptGeneralLedgerDetail, RfGeneralLedgerDetailFilterProperties>
    {
        public RptGeneralLedgerDetailFilterProperties(RfGeneralLedgerDetailFilterProperties properties) : base(properties)
        {
        }

        public IPredicate GetPredicateExpression()
        {
            // With no properties there is no database predicate, and FilterExpression below keeps
            // every row.
            if (Properties == null)
                return null;

            return new PredicateExpression()
                .AddWithAnd(JournalLinePredicates.GetAccountIdPredicate(Properties.AccountFilters));
        }

        public override Func<IRptGeneralLedgerDetail, bool> FilterExpression
        {
            get
            {
                var predicate = PredicateBuilder.True<IRptGeneralLedgerDetail>();

                if (Properties != null)
                {
                    // A null or empty account list adds no test, so the always-true predicate
                    // keeps every row.
                    if (Properties.AccountFilters != null && Properties.AccountFilters.Any())
                        predicate = predicate.And(t => Properties.AccountFilters.Contains(t.AccountId));
                }

                return predicate.Compile();
            }
        }
    }
}
