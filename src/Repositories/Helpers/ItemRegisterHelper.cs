/*
 * Fetches the item register rows for the given items within a date range once, then returns a
 * function that builds twelve monthly values for one item. The months start at the fiscal start
 * date of fromDate's fiscal year, and the caller's selector picks which register value to use. The
 * fetched dictionary and the fiscal start date are captured, so the function can be called
 * repeatedly without further queries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories.Utilities;
using VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Report.Services.FilterProperties;
using SD.LLBLGen.Pro.ORMSupportClasses;
using SD.LLBLGen.Pro.QuerySpec;

namespace VALNEVIK.Huxley.Report.Services.Repositories.Helpers
{
	internal class ItemRegisterHelper
	{
		public static Func<int, Func<ItemRegisterEntity, decimal?>, decimal[]> GetItemRegisterPeriodValues(HuxleyAdapter adapter, DateTime fromDate, DateTime endDate, IEnumerable<int> itemIds)
		{
			// This is null when no fiscal start can be found for fromDate, and the returned
			// function then yields empty arrays.
			var fiscalStartDate = FiscalPeriodHelper.GetFiscalStartDate(adapter, fromDate);

			var predicate = new PredicateExpression();
			// If both dates fall in the same calendar year, a single month range is used.
			// Otherwise the filter matches months from fromDate onward in its year, the years
			// between, or months up to endDate in its year.
			if (endDate.Year == fromDate.Year)
			{
				predicate.Add(ItemRegisterFields.Year == endDate.Year);
				// Between includes both ends, so March to May matches months 3, 4 and 5.
				predicate.AddWithAnd(ItemRegisterFields.Month.Between(fromDate.Month, endDate.Month));
			}
			else
			{
				var endDatePredicate = new PredicateExpression(ItemRegisterFields.Year == endDate.Year);
				endDatePredicate.AddWithAnd(ItemRegisterFields.Month <= endDate.Month);

				var startDatePredicate = new PredicateExpression(ItemRegisterFields.Year == fromDate.Year);
				startDatePredicate.AddWithAnd(ItemRegisterFields.Month >= fromDate.Month);

				predicate.Add(startDatePredicate);
				// For July 2020 to February 2022, this matches months 7–12 of 2020, every month of
				// 2021 and months 1–2 of 2022.
				predicate.AddWithOr(ItemRegisterFields.Year > fromDate.Year & ItemRegisterFields.Year < endDate.Year);
				predicate.AddWithOr(endDatePredicate);
			}

			var query = new QueryFactory().ItemRegister
				.Where(LLBLGenPredicateBuilder.BuildInPredicate(ItemRegisterFields.ItemId, itemIds))
				.AndWhere(predicate);

			// ToDictionary throws if two rows share the same item, year and month.
			var itemRegisters = adapter.FetchQueryEntity(query).ToDictionary(r => new Tuple<int, int, int>(r.ItemId, r.Year, r.Month));

			return (itemId, getRegisterValue) =>
			{
				if (fiscalStartDate == null) { return new decimal[0]; }

				var monthValues = new decimal[12];

				var currentFiscalDate = fiscalStartDate.Value;
				// The twelve months follow the fiscal year rather than the filter range, so any
				// month outside the range has no row and stays 0.
				for (var i = 0; i < 12; i++)
				{
					var registerKey = new Tuple<int, int, int>(itemId, currentFiscalDate.Year, currentFiscalDate.Month);
					// The date is advanced before the lookup, so a month with no row still moves
					// the loop on to the next month.
					currentFiscalDate = currentFiscalDate.AddMonths(1);

					if (!itemRegisters.ContainsKey(registerKey)) { continue; }
					var itemRegister = itemRegisters[registerKey];

					// A null selector result counts as 0.
					monthValues[i] = getRegisterValue(itemRegister) ?? 0;
				}

				return monthValues;
			};
		}
	}
}
