/*
 * Points each virtual filter of the sales event predicates at sales order tables instead. Header
 * filters use SaleOrder columns, and the item filter uses the sale order line table. Only the
 * column changes; null handling, equal-value bounds and GetAppendedUpperCaseId normalization stay
 * as in the base class.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Brivodex.Domain.LLBLGen.HelperClasses;

namespace VALNEVIK.Brivodex.Report.Services.FilterProperties
{
	// Sales Orders item based reports
	public class ItemSaleOrderPredicates : ItemSaleEventPredicates
	{
		public override IPredicate GetItemFiltersPredicate(System.Collections.Generic.IEnumerable<int> itemIds)
		{
			// Item ids sit on order lines, so this predicate refers to the line table, not the
			// order header.
			return LLBLGenPredicateBuilder.BuildInPredicate<int>(SaleOrderLineFields.ItemId, itemIds);
		}

		public override IPredicate GetSalesPersonFilterPredicate(System.Collections.Generic.IEnumerable<int> salesPersonIds)
		{
			return LLBLGenPredicateBuilder.BuildInPredicate<int>(SaleOrderFields.SalesPersonId, salesPersonIds);
		}

		public override IPredicate GetDescriptionFromFilterPredicate(string idFrom)
		{
			// An empty bound returns null and adds no filter. Otherwise the upper-cased
			// Description must be at or above the normalized bound; for example, "7" compares as
			// "00000007".
			if (!string.IsNullOrEmpty(idFrom))
			{
				return SD.LLBLGen.Pro.QuerySpec.GreaterEqualOpPredicateProducers.GreaterEqual(
					SD.LLBLGen.Pro.QuerySpec.FunctionMappingExtensionMethods.ToUpper(SaleOrderFields.Description), GetAppendedUpperCaseId(idFrom));
			}

			return null;
		}

		public override IPredicate GetDescriptionToFilterPredicate(string idTo)
		{
			if (!string.IsNullOrEmpty(idTo))
			{
				// This uses the same normalization as the lower bound, so a range of "3" to "12"
				// compares the text "00000003" to "00000012".
				return SD.LLBLGen.Pro.QuerySpec.LesserEqualOpPredicateProducers.LesserEqual(
					SD.LLBLGen.Pro.QuerySpec.FunctionMappingExtensionMethods.ToUpper(SaleOrderFields.Description), GetAppendedUpperCaseId(idTo));
			}

			return null;
		}

		public override IPredicate GetCategoryFiltersPredicate(System.Collections.Generic.IEnumerable<int> categoryIds)
		{
			return LLBLGenPredicateBuilder.BuildInPredicate<int>(SaleOrderFields.CategoryId, categoryIds);
		}

		public override IPredicate GetReferralSourceFiltersPredicate(System.Collections.Generic.IEnumerable<int> referralSourceIds)
		{
			return LLBLGenPredicateBuilder.BuildInPredicate<int>(SaleOrderFields.ReferralSourceId, referralSourceIds);
		}

		public override IPredicate GetShippingMethodFiltersPredicate(System.Collections.Generic.IEnumerable<int> shippingMethodId)
		{
			return LLBLGenPredicateBuilder.BuildInPredicate<int>(SaleOrderFields.ShippingMethodId, shippingMethodId);
		}

		public override IPredicate GetPromisedDateFilterPredicate(ComparisonOperator oOperator, System.DateTime? promisedDate)
		{
			// A null date returns null rather than a predicate that compares against null.
			if (promisedDate != null)
			{
				return LLBLGenPredicateBuilder.BuildPredicate(SaleOrderFields.PromisedDate, oOperator, promisedDate);
			}

			return null;
		}

		public override IPredicate GetCurrencyFiltersPredicate(System.Collections.Generic.IEnumerable<string> currencyCodes)
		{
			// Currency is matched by foreign currency code strings, not by ids.
			return LLBLGenPredicateBuilder.BuildInPredicate<string>(SaleOrderFields.ForeignCurrencyCode, currencyCodes);
		}
	}
}
