/*
 * Extensions that build query conditions for an item register summary. Unlike the other item
 * filters, these match item ids and join the filter group on InventoriedItemFields.ItemId, and
 * they read the id list from ItemsFilters.
 */
using System.Linq;
using VALNEVIK.Huxley.Domain.LLBLGen;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Report.API.FilterProperties.Inventory;
using SD.LLBLGen.Pro.ORMSupportClasses;
using SD.LLBLGen.Pro.QuerySpec;

namespace VALNEVIK.Huxley.Report.Services.FilterProperties.Inventory
{
    public static class RptItemRegisterSummaryFilterPropertiesExtensions
    {
        public static IPredicateExpression GetItemIdsQueryPredicate(this RfItemRegisterSummaryFilterProperties filter,
            EntityField2 itemIdField)
        {
	        // A null or empty ItemsFilters list returns an empty expression, so items are not
	        // restricted by id.
	        if (filter.ItemsFilters == null || !filter.ItemsFilters.Any())
	        {
		        return new PredicateExpression();
	        }

			return new PredicateExpression(LLBLGenPredicateBuilder.BuildInPredicate(itemIdField, filter.ItemsFilters));
		}

        public static IJoinOperand JoinFilter(this IJoinOperand currentJoin, RfItemRegisterSummaryFilterProperties filter, QueryFactory qf)
        {
            return currentJoin.JoinFilter(filter.ItemFilterGroup, qf, InventoriedItemFields.ItemId);
        }

        public static IPredicateExpression GetQueryPredicate(this RfItemRegisterSummaryFilterProperties filter)
        {
            // A null filter returns an empty expression.
            if (filter == null)
            {
                return new PredicateExpression();
            }
            var predicate = new PredicateExpression();
            // Uses the same InventoriedItemFields.ItemId column as JoinFilter, so the id list and
            // the filter group both test the inventoried item.
            predicate.AddWithAnd(filter.GetItemIdsQueryPredicate(InventoriedItemFields.ItemId));
            predicate.AddWithAnd(filter.ItemFilterGroup.GetQueryPredicate());
            return predicate;
        }
    }
}
