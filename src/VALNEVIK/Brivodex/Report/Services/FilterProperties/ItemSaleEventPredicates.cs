/*
 * Supplies LLBLGen predicates for item-based sales event reports, with one virtual method per
 * filter. Each method targets a BusinessEvent column, except the item filter, which targets the
 * event line table. Derived classes override the virtual methods to point the same filters at
 * other tables, while reusing GetAppendedUpperCaseId. Methods that guard an optional value return
 * null when the value is absent, so callers must skip null predicates.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Brivodex.Domain.LLBLGen.HelperClasses;

namespace VALNEVIK.Brivodex.Report.Services.FilterProperties
{
	// Journal Memorised Transaction Sales Event item based reports
	public class ItemSaleEventPredicates
	{
		public virtual IPredicate GetItemFiltersPredicate(System.Collections.Generic.IEnumerable<int> itemIds)
		{
			// The item id lives on the line, so this predicate refers to the line table rather
			// than the event header.
			return LLBLGenPredicateBuilder.BuildInPredicate<int>(BusinessEventLineFields.ItemId, itemIds);
		}

		public virtual IPredicate GetSalesPersonFilterPredicate(System.Collections.Generic.IEnumerable<int> salesPersonIds)
		{
			return LLBLGenPredicateBuilder.BuildInPredicate<int>(BusinessEventFields.SalesPersonId, salesPersonIds);
		}

		public virtual IPredicate GetDescriptionFromFilterPredicate(string idFrom)
		{
			// The column is upper-cased in SQL and the bound is normalized in .NET by
			// GetAppendedUpperCaseId, so the comparison ignores case, and an equal value passes.
			// The empty check also stops ToUpper from running on null.
			if (!string.IsNullOrEmpty(idFrom))
			{
				return SD.LLBLGen.Pro.QuerySpec.GreaterEqualOpPredicateProducers.GreaterEqual(
					SD.LLBLGen.Pro.QuerySpec.FunctionMappingExtensionMethods.ToUpper(BusinessEventFields.Description), GetAppendedUpperCaseId(idFrom));
			}

			return null;
		}

		public virtual IPredicate GetDescriptionToFilterPredicate(string idTo)
		{
			// This upper bound passes an equal value and is normalized the same way as the lower
			// bound, so both ends of a range compare alike.
			if (!string.IsNullOrEmpty(idTo))
			{
				return SD.LLBLGen.Pro.QuerySpec.LesserEqualOpPredicateProducers.LesserEqual(
					SD.LLBLGen.Pro.QuerySpec.FunctionMappingExtensionMethods.ToUpper(BusinessEventFields.Description), GetAppendedUpperCaseId(idTo));
			}

			return null;
		}

		public virtual IPredicate GetCategoryFiltersPredicate(System.Collections.Generic.IEnumerable<int> categoryIds)
		{
			return LLBLGenPredicateBuilder.BuildInPredicate<int>(BusinessEventFields.CategoryId, categoryIds);
		}

		public virtual IPredicate GetReferralSourceFiltersPredicate(System.Collections.Generic.IEnumerable<int> referralSourceIds)
		{
			return LLBLGenPredicateBuilder.BuildInPredicate<int>(BusinessEventFields.ReferralSourceId, referralSourceIds);
		}

		public virtual IPredicate GetShippingMethodFiltersPredicate(System.Collections.Generic.IEnumerable<int> shippingMethodId)
		{
			return LLBLGenPredicateBuilder.BuildInPredicate<int>(BusinessEventFields.ShippingMethodId, shippingMethodId);
		}

		public virtual IPredicate GetPromisedDateFilterPredicate(ComparisonOperator oOperator, System.DateTime? promisedDate)
		{
			// The operator comes from the caller, so one method serves whatever comparison the
			// caller picks.
			if (promisedDate != null)
			{
				return LLBLGenPredicateBuilder.BuildPredicate(BusinessEventFields.PromisedDate, oOperator, promisedDate);
			}

			return null;
		}

		public virtual IPredicate GetCurrencyFiltersPredicate(System.Collections.Generic.IEnumerable<string> currencyCodes)
		{
			return LLBLGenPredicateBuilder.BuildInPredicate<string>(BusinessEventFields.ForeignCurrencyCode, currencyCodes);
		}

		/// <summary>
		/// This puts a range bound into the same form as stored descriptions. It upper-cases the
		/// text and, when StringUtility.IsDigit accepts it, pads the number to at least eight
		/// digits, so "7" becomes "00000007". A longer number keeps all its digits.
		/// </summary>
		public string GetAppendedUpperCaseId(string id)
		{
			string upperCaseId = id.ToUpper();

			if (VALNEVIK.Brivodex.Utilities.StringUtility.IsDigit(upperCaseId))
			{
				// BigInteger accepts numbers of any length and drops leading zeros, so "007" also
				// becomes "00000007".
				upperCaseId = System.Numerics.BigInteger.Parse(upperCaseId).ToString("0000000#");
			}

			return upperCaseId;
		}
	}
}
