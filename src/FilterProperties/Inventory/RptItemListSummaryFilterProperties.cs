/*
 * Wraps RfItemListSummaryFilterProperties for the item list summary report. It builds two LLBLGen
 * IN predicates, one on item IDs and one on supplier IDs, for the database query. It also builds a
 * compiled in-memory filter over IRptItemListSummary rows for quantity, item kind, custom list
 * text and over-long ID lists. With null properties, both predicates are null and the filter
 * passes every row.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.Utilities.Linq;
using VALNEVIK.Huxley.Report.API.Inventory;
using VALNEVIK.Huxley.Report.API.FilterProperties.Base;
using VALNEVIK.Huxley.Report.API.Entities;
using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.RelationClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;

namespace VALNEVIK.Huxley.Report.Services.FilterProperties.Inventory
{
    /// <summary>
    /// This class inherits RptBaseFilterProperties to provide Filter Expression and LLBLgen Predicates which are used to query database
    /// 
    /// 1. FilterExpression - Filter Expressions will provide where clause on the output of the object with specific properties
    /// 2. GetItem - for Item predicate
    /// 3. GetSupplier - for Supplier predicate
    /// </summary>
    public class RptItemListSummaryFilterProperties : RptBaseFilterProperties<IRptItemListSummary, RfItemListSummaryFilterProperties>
    {
        /// <summary>
        /// The properties go to the base class and are read back through Properties.
        /// </summary>
        public RptItemListSummaryFilterProperties(RfItemListSummaryFilterProperties properties) : base(properties) { }

        /// <summary>
        /// Null when there are no properties. Otherwise it is an IN condition on
        /// ItemFields.RecordId built from ItemsFilters.
        /// </summary>
        public IPredicate GetItemPredicate()
        {
            return Properties == null
                       ? null
                       : new PredicateExpression().AddWithAnd(LLBLGenPredicateBuilder.BuildInPredicate(ItemFields.RecordId, Properties.ItemsFilters));
        }

        /// <summary>
        /// Filters on PurchasedItemFields.SupplierId, so the query it is used in must include the
        /// purchased item entity.
        /// </summary>
        public IPredicate GetSupplierPredicate()
        {
            return Properties == null
                       ? null
                       : new PredicateExpression().AddWithAnd(LLBLGenPredicateBuilder.BuildInPredicate(PurchasedItemFields.SupplierId, Properties.SupplierFilters));
        }

        /// <summary>
        /// Each access starts from an always-true expression, ANDs on the active conditions, and
        /// compiles a new delegate.
        /// </summary>
        public override Func<IRptItemListSummary, bool> FilterExpression
        {
            get
            {
                Expression<Func<IRptItemListSummary, bool>> predicate = PredicateBuilder.True<IRptItemListSummary>();

                if (Properties != null)
                {
                    // For the Payroll product, the zero-quantity rule is skipped whatever
                    // IncludeZeroQuantities says.
                    if (Properties.Product != ProductCode.Payroll)
                    {
                        if (!Properties.IncludeZeroQuantities)
                        {
                            // A null QuantityOnHand counts as zero, so such rows are dropped along
                            // with rows at exactly 0.
                            predicate =
                                predicate.And(
                                    a => a.QuantityOnHand.HasValue && a.QuantityOnHand != 0);
                        }
                    }

                    // AllItems adds no condition. Values not listed in the switch also add none,
                    // since it has no default branch.
                    if (Properties.IncludeItems !=
                        Huxley.Report.API.Entities.IncludeItems.AllItems)
                    {
                        switch (Properties.IncludeItems)
                        {
                            case Huxley.Report.API.Entities.IncludeItems.BoughtItems:
                                predicate = predicate.And(a => a.IsBought);
                                break;

                            case Huxley.Report.API.Entities.IncludeItems.SoldItems:
                                predicate = predicate.And(a => a.IsSold);
                                break;

                            case Huxley.Report.API.Entities.IncludeItems.Inventoried:
                                predicate = predicate.And(a => a.IsInventoried);
                                break;
                        }
                    }

                    // Each non-empty description must equal the row's matching CustomList text
                    // exactly. The lambdas capture Properties, so the values are read when the
                    // delegate runs.
                    if (Properties.ItemFilterGroup != null)
                    {
                        if (string.IsNullOrEmpty(Properties.ItemFilterGroup.CustomListDesc1) == false)
                        {
                            predicate =
                                predicate.And(
                                    t => t.CustomList1 == Properties.ItemFilterGroup.CustomListDesc1);
                        }

                        if (string.IsNullOrEmpty(Properties.ItemFilterGroup.CustomListDesc2) == false)
                        {
                            predicate =
                                predicate.And(
                                    t => t.CustomList2 == Properties.ItemFilterGroup.CustomListDesc2);
                        }

                        if (string.IsNullOrEmpty(Properties.ItemFilterGroup.CustomListDesc3) == false)
                        {
                            predicate =
                                predicate.And(
                                    t => t.CustomList3 == Properties.ItemFilterGroup.CustomListDesc3);
                        }
                    }

                    // These ID checks run in memory only when a list is longer than
                    // MaxInParameterLength, the most values of one database IN clause; the query
                    // predicates above filter every list, a long one in batches of IN clauses.
                    if (Properties.ItemsFilters != null && Properties.ItemsFilters.Any() && Properties.ItemsFilters.Count() > MaxInParameterLength)
                    {
                        // Contains runs over the whole ItemsFilters sequence for every row.
                        predicate = predicate.And(t => Properties.ItemsFilters.Contains(t.Id));
                    }

                    if (Properties.SupplierFilters != null && Properties.SupplierFilters.Any() && Properties.SupplierFilters.Count() > MaxInParameterLength)
                    {
                        // A row with no supplier is treated as supplier 0, so it passes only if 0
                        // is in SupplierFilters.
                        predicate = predicate.And(a => Properties.SupplierFilters.Contains(a.SupplierId.HasValue ? a.SupplierId.Value : 0));
                    }
                }

                // Compiling turns the expression tree into a delegate that can be called directly
                // on each row.
                return predicate.Compile();
            }
        }
    }
}
