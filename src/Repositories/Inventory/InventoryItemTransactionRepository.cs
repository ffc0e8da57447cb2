/*
 * Reads inventory item transactions for a report and turns them into report rows. The public entry
 * opens a HuxleyAdapter on the context's connection, runs PerformQuery, materialises the rows and
 * numbers them. PerformQuery loads custom list values, builds row predicates from the filter
 * group, and passes the rows from RetrieveData through the custom list values keyed by item id,
 * keeping only rows that pass every predicate. Private projection classes hold query columns, and
 * their factory methods give empty placeholders. The remaining helpers map a job projection to an
 * RptJob and build LLBLGen predicates for period 13 and date ranges.
 */
namespace VALNEVIK.Huxley.Report.Services.Repositories.Inventory
{
	#region Using

	using System;
	using System.Collections.Generic;
	using System.Linq;
	using VALNEVIK.Huxley.API.Core;
	using VALNEVIK.Huxley.API.Enums;
	using VALNEVIK.Huxley.Report.API.FilterProperties.Inventory;
	using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;
	using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Jobs;
	using DataAccessLayer.LLBLGen.Repositories;
	using PresentationDomain.Reporting.Entities.Inventory;
	using PresentationDomain.Reporting.Entities.Jobs;
	using PresentationDomain.Reporting;
	using BusinessLayer.Utilities;
	using Common;
	using Utilities;
	using Domain.LLBLGen.EntityClasses;
	using Domain.LLBLGen.HelperClasses;
	using Domain.LLBLGen.FactoryClasses;
	using SD.LLBLGen.Pro.ORMSupportClasses;
	using SD.LLBLGen.Pro.QuerySpec;
    #endregion

    /// <summary>
    /// The Inventory Item Transaction repository
    /// </summary>
    public partial class InventoryItemTransactionRepository
	{
        /// <summary>
        /// Gets the inventory item transactions within the specified date range
        /// </summary>
        public IEnumerable<IRptItemTransactions> GetInventoryItemTransactions(IAdapterContext context, RfInventoryItemTransactionsFilterProperties filterProperties)
		{
			using (var adapter = new HuxleyAdapter(context.DbConnection))
			{
				// ToList forces the whole deferred pipeline to run inside the using block, so
				// every read happens before the adapter is disposed.
				var report = PerformQuery(adapter, filterProperties).ToList();
                // Autonumber overwrites Id with the sequence index i, so Id on the returned rows
                // is a row position, not a database key.
                report.Autonumber((item, i) => item.Id = i);
				return report;
			}
		}

        #region Query
        private class LocationProjection
        {
            public static LocationProjection NullLocation()
            {
                // Placeholder with every field null, for a transaction that has no location.
                return new LocationProjection { Id = null, Identifier = null, Name = null };
            }

            public int? Id { get; set; }
            public string Identifier { get; set; }
            public string Name { get; set; }
        }

        private class AccountProjection
        {
            public static AccountProjection NullAccount()
            {
                // Identifier is left unset and so is null, which makes AsFormattedAccountNumber
                // return an empty string for this placeholder.
                return new AccountProjection { Type = null, Name = null, Id = null };
            }
            
            /// <summary>
            /// Returns Identifier unchanged, or an empty string when it is null, so callers never
            /// receive null.
            /// </summary>
            public string AsFormattedAccountNumber()
            {
                if (Identifier == null)
                {
                    return string.Empty;
                }

                return Identifier;
            }
            
            public int? Type { get; set; }
            public string Name { get; set; }
            public int? Id { get; set; }
            public string Identifier { get; set; }
        }

        private class JobProjection
        {
            public static JobProjection NullJob()
            {
                // Only Id is set; the other strings stay null, the bools false, PrecentageComplete
                // 0 and the dates null.
                return new JobProjection { Id = null };
            }

            public int? Id { get; set; }
            public string Identifier { get; set; }
            public string Name { get; set; }
            public string Description { get; set; }
            public string Contact { get; set; }
            public string Manager { get; set; }
            public double PrecentageComplete { get; set; }
            public DateTime? StartDate { get; set; }
            public DateTime? FinishDate { get; set; }
            public bool Reimbursable { get; set; }
            public bool JobStatus { get; set; }
            public int? ParentPtr { get; set; }
            public int? LinkedCustomerId { get; set; }
            public JobProjection ParentPtrJob { get; set; }
        }

        private class ExpensableTaxProjection
        {
            public static ExpensableTaxProjection ZeroAmount()
            {
                // Placeholder giving a zero tax amount where a transaction has no expensable tax
                // row.
                return new ExpensableTaxProjection { ExpensableTaxAmount = 0.0M };
            }
            public decimal ExpensableTaxAmount { get; set; }
        }

        private class CardProjection
        {
            public int? Id { get; set; }
            public string Name { get; set; }
            public string Name2 { get; set; }
            public string CompanyName { get; set; }
            public bool IsIndividual { get; set; }
        }


        /// <summary>
        /// Actually performs the underlying query, and then splits them out into App-friendly types...
        /// </summary>
        /// <param name="adapter">The adapter.</param>
        /// <param name="filterProperties">The filter properties.</param>
        private static IEnumerable<RptInventoryItemTransactions> PerformQuery(HuxleyAdapter adapter, RfInventoryItemTransactionsFilterProperties filterProperties)
        {
            var customListValues = CustomListValueLookupHelper.LoadForItems(adapter);
            var customListFilterPredicates = CustomListValueLookupHelper.CreateFilterPredicates<RptInventoryItemTransactions>(filterProperties.FilterGroup);

            // All over an empty predicate list is true, so with no filter group every row is kept;
            // nothing runs until the caller enumerates.
            return RetrieveData(adapter, filterProperties).ApplyCustomListValues(r => r.ItemId, customListValues).Where(r => customListFilterPredicates.All(p => p(r)));
        }
        #endregion
		
		#region Mapping Database Result To App-Repository Type
		/// <summary>
		/// A null job Id maps to 0. The parent job and linked customer are resolved from the
		/// preloaded jobsResult and customerResult lists rather than by new queries.
		/// </summary>
		private static IRptJob MapDatabaseResultToRptJob(JobProjection job, List<JobProjection> jobsResult, List<CardProjection> customerResult)
        {
            var rptJob = new RptJob
            {
                Id = job.Id.GetValueOrDefault(),
                Identifier = job.Identifier,
                Name = job.Name,
                Description = job.Description,
                Contact = job.Contact,
                PercentCompleted = job.PrecentageComplete,
                StartDate = job.StartDate,
                EndDate = job.FinishDate,
                Manager = job.Manager,
                IsTrackingReimbursements = job.Reimbursable,
                IsVisible = job.JobStatus,
            };

            if (job.ParentPtr.HasValue)
            {
                // Linear search per job. If the parent is not in jobsResult, SubJobOf is left
                // unset rather than failing.
                var parentPtrJob = jobsResult.FirstOrDefault(o => o.Id == job.ParentPtr);
                if (parentPtrJob != null)
                {
                    rptJob.SubJobOf = parentPtrJob.Identifier;
                }
            }

            if (job.LinkedCustomerId.HasValue)
            {
                // A customer id that is not found in customerResult leaves LinkedCustomerName
                // unset.
                var customerForJob = customerResult.FirstOrDefault(projection => projection.Id == job.LinkedCustomerId);
                if (customerForJob != null)
                {
                    rptJob.LinkedCustomerName = GetCardNameLastCommaFirst(customerForJob.IsIndividual, customerForJob.CompanyName, customerForJob.Name, customerForJob.Name2);
                }
            }

            return rptJob;
        }

        /// <summary>
        /// For an individual with name "Smith" and name2 "Jo" this gives "Smith, Jo", and with
        /// name2 empty just "Smith". For a non-individual it gives companyName, whatever the other
        /// names hold.
        /// </summary>
        private static string GetCardNameLastCommaFirst(bool isIndividual, string companyName, string name, string name2)
        {
            string cardName = companyName;

            if (isIndividual)
            {
                if (!string.IsNullOrEmpty(name2))
                {
                    cardName = string.Format("{0}, {1}", name, name2);
                }
                else
                {
                    cardName = name;
                }
            }

            return cardName;
        }
        #endregion
        /// <summary>
        /// Period13Options.All, and any value without a case, give an empty predicate that adds no
        /// condition to the query.
        /// </summary>
        private static PredicateExpression GetPeriod13Filter(Period13Options period13Option)
        {
            switch (period13Option)
            {
                case Period13Options.All:
                    return new PredicateExpression();
                case Period13Options.Excluded:
                    return new PredicateExpression(JournalTransactionFields.Is13Period == false);
                case Period13Options.Only:
                    return new PredicateExpression(JournalTransactionFields.Is13Period == true);
            }

            return new PredicateExpression();
        }

        private static IPredicateExpression GetBetweenDateTime(DateTime fromDate, DateTime toDate)
        {
            // Both bounds are inclusive and & joins them with AND. A toDate at midnight matches
            // only that exact instant on its day.
            return new PredicateExpression(JournalTransactionFields.DateOccurred >= fromDate & JournalTransactionFields.DateOccurred <= toDate);
        }
    }
}
