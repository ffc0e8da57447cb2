/*
 * Retargets every filter at sales quote tables, using SaleQuote columns for header filters and the
 * sale quote line table for items. The class derives from the sales order predicates but overrides
 * all of their virtual methods. From its bases it reuses only GetAppendedUpperCaseId, and it keeps
 * the same null-on-absent behavior.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Brivodex.Domain.LLBLGen.HelperClasses;

namespace VALNEVIK.Brivodex.Report.Services.FilterProperties
{
	// Sales Quotes item based reports
	public class ItemSaleQuotePredicates : ItemSaleOrderPredicates
	{
		public override IPredicate GetItemFiltersPredicate(System.Collections.Generic.IEnumerable<int> itemIds)
		{
			// Item ids are read from quote lines rather than the quote header.
			return LLBLGenPredicateBuilder.BuildInPredicate<int>(SaleQuoteLineFields.ItemId, itemIds);
		}

		public override IPredicate GetSalesPersonFilterPredicate(System.Collections.Generic.IEnumerable<int> salesPersonIds)
		{
			return LLBLGenPredicateBuilder.BuildInPredicate<int>(SaleQuoteFields.SalesPersonId, salesPersonIds);
		}

		public override IPredicate GetDescriptionFromFilterPredicate(string idFrom)
		{
			// The Description column is upper-cased in the query and the bound is normalized, so a
			// stored "abc" compares as "ABC", and a bound of "42" compares as "00000042".
			if (!string.IsNullOrEmpty(idFrom))
			{
				return SD.LLBLGen.Pro.QuerySpec.GreaterEqualOpPredicateProducers.GreaterEqual(
					SD.LLBLGen.Pro.QuerySpec.FunctionMappingExtensionMethods.ToUpper(SaleQuoteFields.Description), GetAppendedUpperCaseId(idFrom));
			}

			return null;
		}

		public override IPredicate GetDescriptionToFilterPredicate(string idTo)
		{
			if (!string.IsNullOrEmpty(idTo))
			{
				// This upper bound passes an equal value and is normalized like the lower one.
				// Empty input gives null and adds no filter.
				return SD.LLBLGen.Pro.QuerySpec.LesserEqualOpPredicateProducers.LesserEqual(
					SD.LLBLGen.Pro.QuerySpec.FunctionMappingExtensionMethods.ToUpper(SaleQuoteFields.Description), GetAppendedUpperCaseId(idTo));
			}

			return null;
		}

		public override IPredicate GetCategoryFiltersPredicate(System.Collections.Generic.IEnumerable<int> categoryIds)
		{
			return LLBLGenPredicateBuilder.BuildInPredicate<int>(SaleQuoteFields.CategoryId, categoryIds);
		}

		public override IPredicate GetReferralSourceFiltersPredicate(System.Collections.Generic.IEnumerable<int> referralSourceIds)
		{
			return LLBLGenPredicateBuilder.BuildInPredicate<int>(SaleQuoteFields.ReferralSourceId, referralSourceIds);
		}

		public override IPredicate GetShippingMethodFiltersPredicate(System.Collections.Generic.IEnumerable<int> shippingMethodId)
		{
			return LLBLGenPredicateBuilder.BuildInPredicate<int>(SaleQuoteFields.ShippingMethodId, shippingMethodId);
		}

		public override IPredicate GetPromisedDateFilterPredicate(ComparisonOperator oOperator, System.DateTime? promisedDate)
		{
			// The caller's operator decides the comparison, and a null date gives no predicate.
			if (promisedDate != null)
			{
				return LLBLGenPredicateBuilder.BuildPredicate(SaleQuoteFields.PromisedDate, oOperator, promisedDate);
			}

			return null;
		}

		public override IPredicate GetCurrencyFiltersPredicate(System.Collections.Generic.IEnumerable<string> currencyCodes)
		{
			// Matches on the quote's foreign currency code.
			return LLBLGenPredicateBuilder.BuildInPredicate<string>(SaleQuoteFields.ForeignCurrencyCode, currencyCodes);
		}
	}
}
