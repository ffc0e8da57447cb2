/*
 * Extension methods that turn item analysis filter settings into query conditions.
 * GetQueryPredicate ANDs an item id condition with the item filter group's own conditions.
 * JoinFilter extends a join using that same group, keyed on the item record id.
 */
using System.Linq;
using VALNEVIK.Huxley.Domain.LLBLGen;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Report.API.FilterProperties.Base;
using VALNEVIK.Huxley.Report.Services.FilterProperties.Inventory;
using SD.LLBLGen.Pro.ORMSupportClasses;
using SD.LLBLGen.Pro.QuerySpec;

namespace VALNEVIK.Huxley.Report.Services.FilterProperties.Base
{
	public static class RptItemAnalyseBaseFilterProperties
	{
		public static IPredicateExpression GetItemIdsQueryPredicate(this RfItemAnalyseBaseFilterProperties filter, EntityField2 itemIdField)
		{
			// A null or empty ItemFilters list gives an empty expression rather than null, so
			// GetQueryPredicate can AND it in without a check.
			if (filter.ItemFilters == null || !filter.ItemFilters.Any())
			{
				return new PredicateExpression();
			}
			return new PredicateExpression(LLBLGenPredicateBuilder.BuildInPredicate(itemIdField, filter.ItemFilters));
		}

		public static IPredicateExpression GetItemIdsQueryPredicate(this RfItemAnalyseBaseFilterProperties filter)
		{
			return filter.GetItemIdsQueryPredicate(ItemFields.RecordId);
		}

		public static IJoinOperand JoinFilter(this IJoinOperand currentJoin, RfItemAnalyseBaseFilterProperties filter, QueryFactory qf)
		{
			return currentJoin.JoinFilter(filter.ItemFilterGroup, qf, ItemFields.RecordId);
		}

		public static IPredicateExpression GetQueryPredicate(this RfItemAnalyseBaseFilterProperties filter)
		{
			// A null filter yields an empty expression instead of reading its properties.
			if (filter == null)
			{
				return new PredicateExpression();
			}
			var predicate = new PredicateExpression();
			predicate.AddWithAnd(filter.GetItemIdsQueryPredicate());
			predicate.AddWithAnd(filter.ItemFilterGroup.GetQueryPredicate());

			return predicate;
		}
	}
}
