/*
 * Turns the supplier payment history report's filter settings into two filters: an LLBLGen
 * predicate on supplier card ids for the database query, and a compiled in-memory delegate that
 * checks each loaded IRptSupplierPaymentHistory row. The delegate starts from an always-true
 * expression and ANDs one clause for each filter that is set, so a filter left null or empty adds
 * nothing, and a row must pass every clause that was added. Both members read the Properties given
 * to the constructor. When Properties is null they return null or an accept-all delegate.
 */
using System;
using System.Linq;
using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Linq;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Report.API.FilterProperties.Purchases;

namespace VALNEVIK.Huxley.Report.Services.FilterProperties
{
	
	public class RptSupplierPaymentHistoryFilterProperties :
		RptBaseFilterProperties<IRptSupplierPaymentHistory, RFSupplierPaymentHistoryFilterProperties>
	{
		public RptSupplierPaymentHistoryFilterProperties(RFSupplierPaymentHistoryFilterProperties properties) : base(properties)
		{
		}

		/// <summary>
		/// This is the database-side filter. Within this class only the supplier card ids reach the
		/// query, and every other setting is applied only by FilterExpression.
		/// </summary>
		public IPredicateExpression FilterPredicate
		{
			get
			{
				if (this.Properties == null)
					return null;

				return new PredicateExpression()
					.AddWithAnd(BusinessEventPredicates.GetCardIdPredicate(this.Properties.SupplierFilters));
			}
		}


	
		public override Func<IRptSupplierPaymentHistory, bool> FilterExpression
		{
			get
			{
				var ret = PredicateBuilder.True<IRptSupplierPaymentHistory>();

				if (this.Properties == null)
					return ret.Compile();

				// Each character of Identifier becomes its own clause. The supplier identifier
				// must contain all of them in any order rather than as one substring, so "AB"
				// matches "BXA". The check is case-sensitive, and a supplier with no identifier
				// fails.
				if (!string.IsNullOrEmpty(this.Properties.Identifier))
				{
					foreach (var myChar in this.Properties.Identifier.ToCharArray())
					{
						// Copying the character into a local string gives each clause its own
						// captured value.
						string myAlphabet = myChar.ToString();
						ret = ret.And(x => !string.IsNullOrEmpty(x.Supplier.Identifier) && x.Supplier.Identifier.Contains(myAlphabet));
					}
				}

				// A null or empty supplier list adds no clause, so every supplier passes.
				if (this.Properties.SupplierFilters != null && this.Properties.SupplierFilters.Any())
					ret = ret.And(t => this.Properties.SupplierFilters.Contains(t.Supplier.Id));

				// Without a filter group, only the identifier and supplier clauses apply.
				if (this.Properties.SupplierPaymentHistoryFilterGroup != null)
				{
					if (!string.IsNullOrEmpty(this.Properties.SupplierPaymentHistoryFilterGroup.IDFromFilter))
					{
						// The ordering of cheque numbers is whatever IDComparer defines. The from
						// bound keeps rows where CompareTo gives zero or more, and the to bound
						// keeps rows where it gives zero or less, so a result of zero passes both.
						IDComparer idComparerFrom = new IDComparer(this.Properties.SupplierPaymentHistoryFilterGroup.IDFromFilter);
						ret = ret.And(a => idComparerFrom.CompareTo(a.ChequeNo) >= 0);
					}

					if (!string.IsNullOrEmpty(this.Properties.SupplierPaymentHistoryFilterGroup.IDToFilter))
					{
						IDComparer idComparerTo = new IDComparer(this.Properties.SupplierPaymentHistoryFilterGroup.IDToFilter);
						ret = ret.And(a => idComparerTo.CompareTo(a.ChequeNo) <= 0);
					}

					if (this.Properties.SupplierPaymentHistoryFilterGroup.AmountFromFilter != null)
					{
						// AmountAppliedValue is lifted to decimal?, so a missing amount compares
						// as null, and a lifted comparison with null is false. Once either amount
						// bound is set, rows with no applied amount drop out.
						ret = ret.And(s =>
							((s.AmountAppliedValue == null) ? null : (Decimal?)s.AmountAppliedValue.Value) >= 
							this.Properties.SupplierPaymentHistoryFilterGroup.AmountFromFilter);
					}


					if (this.Properties.SupplierPaymentHistoryFilterGroup.AmountToFilter != null)
					{
						ret = ret.And(s =>
							((s.AmountAppliedValue == null) ? null : (Decimal?)s.AmountAppliedValue.Value) <=
							this.Properties.SupplierPaymentHistoryFilterGroup.AmountToFilter);
					}

					if (this.Properties.SupplierPaymentHistoryFilterGroup.SessionDateFromFilter != null)
					{
						// The lambdas read this.Properties when the delegate runs, not when it is
						// built, so the filter values used are those held at evaluation time.
						ret = ret.And(s =>
							s.SessionDate >=
							this.Properties.SupplierPaymentHistoryFilterGroup.SessionDateFromFilter);
					}

					if (this.Properties.SupplierPaymentHistoryFilterGroup.SessionDateToFilter != null)
					{
						ret = ret.And(s =>
							s.SessionDate <=
							this.Properties.SupplierPaymentHistoryFilterGroup.SessionDateToFilter);
					}
					
					// Purchase order and supplier invoice numbers use the same IDComparer scheme
					// as cheque numbers.
					if (!string.IsNullOrEmpty(this.Properties.SupplierPaymentHistoryFilterGroup.POFromFilter))
					{
						IDComparer poComparerFrom = new IDComparer(this.Properties.SupplierPaymentHistoryFilterGroup.POFromFilter);
						ret = ret.And(a => poComparerFrom.CompareTo(a.PONo) >= 0);
					}
					if (!string.IsNullOrEmpty(this.Properties.SupplierPaymentHistoryFilterGroup.POToFilter))
					{
						IDComparer poComparerTo = new IDComparer(this.Properties.SupplierPaymentHistoryFilterGroup.POToFilter);
						ret = ret.And(a => poComparerTo.CompareTo(a.PONo) <= 0);
					}
					if (!string.IsNullOrEmpty(this.Properties.SupplierPaymentHistoryFilterGroup.SupplierInvoiceNoFromFilter))
					{
						IDComparer invComparerFrom = new IDComparer(this.Properties.SupplierPaymentHistoryFilterGroup.SupplierInvoiceNoFromFilter);
						ret = ret.And(a => invComparerFrom.CompareTo(a.SupplierInvoiceNo) >= 0);
					}
					if (!string.IsNullOrEmpty(this.Properties.SupplierPaymentHistoryFilterGroup.SupplierInvoiceNoToFilter))
					{
						IDComparer invComparerTo = new IDComparer(this.Properties.SupplierPaymentHistoryFilterGroup.SupplierInvoiceNoToFilter);
						ret = ret.And(a => invComparerTo.CompareTo(a.SupplierInvoiceNo) <= 0);
					}

					// Memo Filter
					if (!string.IsNullOrEmpty(this.Properties.SupplierPaymentHistoryFilterGroup.Memo))
					{
						// Because && binds tighter than ||, a row passes when either Memo or Payee
						// contains the text. IndexOf(string) is case-sensitive and uses the
						// current culture.
						ret = ret.And(s =>
							!string.IsNullOrEmpty(s.Memo) && s.Memo.IndexOf(this.Properties.SupplierPaymentHistoryFilterGroup.Memo) > -1
								||
							!string.IsNullOrEmpty(s.Payee) && s.Payee.IndexOf(this.Properties.SupplierPaymentHistoryFilterGroup.Memo) > -1);
					}

					// User Filter
					if (this.Properties.SupplierPaymentHistoryFilterGroup.UserFilters != null && this.Properties.SupplierPaymentHistoryFilterGroup.UserFilters.Any())
					{
						ret = ret.And(a => Properties.SupplierPaymentHistoryFilterGroup.UserFilters.Contains(a.UserId));
					}

					// Currency Filter
					if (this.Properties.SupplierPaymentHistoryFilterGroup.CurrencyFilters != null && this.Properties.SupplierPaymentHistoryFilterGroup.CurrencyFilters.Any())
					{
						// Once any currency is selected, rows with no currency are excluded.
						ret = ret.And(t => t.Currency != null && this.Properties.SupplierPaymentHistoryFilterGroup.CurrencyFilters.Contains(t.Currency.Id));
					}

					// Category Filter
					if(this.Properties.SupplierPaymentHistoryFilterGroup.CategoryFilters != null && this.Properties.SupplierPaymentHistoryFilterGroup.CategoryFilters.Any())
					{
						ret = ret.And(a => Properties.SupplierPaymentHistoryFilterGroup.CategoryFilters.Contains(a.CategoryId));
					}



				}

				// Compiling turns the expression tree into a delegate that runs over rows already
				// in memory.
				return ret.Compile();
			}
		}
	}
}
