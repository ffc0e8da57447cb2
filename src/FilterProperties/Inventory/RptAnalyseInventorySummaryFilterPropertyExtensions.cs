using System;
using System.Collections.Generic;
using BrightSword.SwissKnife;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.RelationClasses;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Report.API.FilterProperties.Inventory;
using SD.LLBLGen.Pro.ORMSupportClasses;
using SD.LLBLGen.Pro.QuerySpec;
using System.Linq.Expressions;
using VALNEVIK.Huxley.Utilities.Linq;

namespace VALNEVIK.Huxley.Report.Services.FilterProperties.Inventory
{
    internal static class RptAnalyseInventorySummaryFilterPropertyExtensions
    {
        public static IPredicateExpression GetItemIdsQueryPredicate(
            this RfAnalyseInventorySummaryFilterProperties _this, IEnumerable<int> itemIds)
        {
            var predicate = new PredicateExpression();

            // A null list adds no ID condition, so every item can match on the custom list
            // conditions alone.
            if (itemIds != null)
            {
                predicate.AddWithAnd(LLBLGenPredicateBuilder.BuildInPredicate(ItemFields.RecordId,itemIds));
            }

            // The custom list conditions are ANDed after the ID condition; with null properties the
            // fallback is null rather than an expression.
            predicate.AddWithAnd(_this.Maybe(a => a.GetQueryPredicate(), null));

            return predicate;
        }

        public static IPredicateExpression GetQueryPredicate(
            this RfAnalyseInventorySummaryFilterProperties _this)
        {
            // The null check covers only the properties object; ItemFilterGroup is read without a
            // null check.
            if (_this == null) return new PredicateExpression();

            // Each set description is matched on its own list's joins, which the query makes with
            // RptItemFilterGroupExtensions.JoinFilter.
            return _this.ItemFilterGroup.GetQueryPredicate();
        }

        public static Func<IRptAnalyseInventorySummary, bool> FilterExpression(
            this RfAnalyseInventorySummaryFilterProperties _this)
        {
            Expression<Func<IRptAnalyseInventorySummary, bool>> predicate = PredicateBuilder.True<IRptAnalyseInventorySummary>();

            // Payroll products never get the zero-quantity check, so all their rows pass.
            if (_this != null && _this.Product != ProductCode.Payroll)
            {
                // A row is kept if any one of the four quantities is non-zero; all four must be
                // zero to drop it.
                if (!_this.IncludeZeroQuantities)
                {
                    predicate =
                        predicate.And(
                            a =>
                            a.OnHand != 0 || a.OnOrder != 0 || a.Committed != 0 || a.Available != 0);
                }
            }

            return predicate.Compile();
        }
    }
}
