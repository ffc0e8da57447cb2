using System;
using System.Linq;
using System.Linq.Expressions;
using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Report.API.FilterProperties.Base;
using VALNEVIK.Huxley.Report.API.FilterProperties.Sales;
using VALNEVIK.Huxley.Utilities.Linq;
using IRptItemAnalyseSales = VALNEVIK.Huxley.Report.API.Entities.IRptItemAnalyseSales;

namespace VALNEVIK.Huxley.Report.Services.FilterProperties.Sales
{
    /// <summary>
    /// This class inherits RptBaseFilterProperties to provide Filter Expression and LLBLgen Predicates which are used to query database
    /// 
    /// 1. FilterExpression - Filter Expressions will provide where clause on the output of the object with specific properties
    /// 2. GetItem - for Item predicate
    /// 3. GetBusinessLineItemPredicate - This will affect Item Predicate, it will process the query regarding the transaction filter group.
    /// </summary>
    public class RptItemAnalyseSalesFilterProperties : RptBaseFilterProperties<IRptItemAnalyseSales,
                                                                                    RfItemAnalyseSalesFilterProperties>
    {
        public RptItemAnalyseSalesFilterProperties(RfItemAnalyseSalesFilterProperties properties) : base(properties) { }

        /// <summary>
        /// Returns null when no filter properties were given; otherwise an AND expression holding
        /// the item ID condition on business event lines.
        /// </summary>
        public IPredicate GetBusinessLineItemPredicate()
        {
            if (Properties == null) return null;
            return new PredicateExpression().AddWithAnd(BusinessEventLinePredicates.GetItemIdPredicate(Properties.ItemFilters));
        }

        /// <summary>
        /// Returns null when no filter properties were given; otherwise an IN condition on the item
        /// record ID built from ItemFilters.
        /// </summary>
        public IPredicate GetItemPredicate()
        {
            return Properties == null
                       ? null
                       : new PredicateExpression().AddWithAnd(LLBLGenPredicateBuilder.BuildInPredicate(ItemFields.RecordId,Properties.ItemFilters));
        }

        /// <summary>
        /// Conditions are ANDed onto an always-true start, so with no properties every row passes;
        /// each read compiles the expression again.
        /// </summary>
        public override Func<IRptItemAnalyseSales, bool> FilterExpression
        {
            get
            {
                Expression<Func<IRptItemAnalyseSales, bool>> predicate = PredicateBuilder.True<IRptItemAnalyseSales>();

                if (Properties != null)
                {
                    if (!Properties.IncludeZeroBalance)
                    {
                        // Rows with no sales value and no units sold are dropped unless zero
                        // balances are asked for.
                        predicate = predicate.And(a => a.TotalSales != 0 || a.UnitSold != 0);
                    }

                    if (Properties.ItemFilterGroup != null)
                    {
                        // An empty or null description means no filter for that custom list, and
                        // rows without an ItemSummary never match a set one.
                        if (string.IsNullOrEmpty(Properties.ItemFilterGroup.CustomListDesc1) == false)
                        {
                            predicate =
                                predicate.And(
                                    t =>
                                    (t.ItemSummary != null) &&
                                    (t.ItemSummary.CustomList1 == Properties.ItemFilterGroup.CustomListDesc1));
                        }

                        if (string.IsNullOrEmpty(Properties.ItemFilterGroup.CustomListDesc2) == false)
                        {
                            predicate =
                                predicate.And(
                                    t =>
                                    (t.ItemSummary != null) &&
                                    (t.ItemSummary.CustomList2 == Properties.ItemFilterGroup.CustomListDesc2));
                        }

                        if (string.IsNullOrEmpty(Properties.ItemFilterGroup.CustomListDesc3) == false)
                        {
                            predicate =
                                predicate.And(
                                    t =>
                                    (t.ItemSummary != null) &&
                                    (t.ItemSummary.CustomList3 == Properties.ItemFilterGroup.CustomListDesc3));
                        }
                    }

                    // The in-memory ID check applies only when the list is longer than
                    // MaxInParameterLength; the query's IN clauses, split into batches of that
                    // size, already keep the same items. Shorter lists leave every row through.
                    if (Properties.ItemFilters != null && Properties.ItemFilters.Any() && Properties.ItemFilters.Count() > MaxInParameterLength)
                    {
                        predicate = predicate.And(t => Properties.ItemFilters.Contains(t.Id));
                    }
                }

                return predicate.Compile();
            }
        }

    }
}
