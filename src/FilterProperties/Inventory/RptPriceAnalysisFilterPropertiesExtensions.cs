/*
 * Extensions that build price analysis query conditions from a filter's ItemIds list and item
 * filter group, both tested against ItemFields.RecordId. There is no parameterless id overload
 * here, so callers pass the item id field explicitly.
 */
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Domain.LLBLGen;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Report.API.FilterProperties.Inventory;
using SD.LLBLGen.Pro.ORMSupportClasses;
using SD.LLBLGen.Pro.QuerySpec;

namespace VALNEVIK.Huxley.Report.Services.FilterProperties.Inventory
{
    public static class RptPriceAnalysisFilterPropertiesExtensions
    {
		public static IPredicateExpression GetItemIdsQueryPredicate(this RfPriceAnalysisFilterProperties filter,
			EntityField2 itemIdField)
		{
			// A null or empty ItemIds list gives an empty expression, so the price analysis then
			// covers items with no id restriction.
			if (filter.ItemIds == null || !filter.ItemIds.Any())
			{
				return new PredicateExpression();
			}
			return new PredicateExpression(LLBLGenPredicateBuilder.BuildInPredicate(itemIdField, filter.ItemIds));
		}

		public static IJoinOperand JoinFilter(this IJoinOperand currentJoin, RfPriceAnalysisFilterProperties filter, QueryFactory qf)
        {
	        return currentJoin.JoinFilter(filter.ItemFilterGroup, qf, ItemFields.RecordId);
		}

        public static IPredicateExpression GetQueryPredicate(this RfPriceAnalysisFilterProperties filter)
        {
            // A null filter returns an empty expression; otherwise the id condition and the filter
            // group condition are ANDed together.
            if (filter == null)
            {
                return new PredicateExpression();
            }
            var predicate = new PredicateExpression();
            predicate.AddWithAnd(filter.GetItemIdsQueryPredicate(ItemFields.RecordId));
            predicate.AddWithAnd(filter.ItemFilterGroup.GetQueryPredicate());
			return predicate;
        }
    }
}
