/*
 * Reads inventory transaction lines for the report. Jobs, cards and the unit import duties of the
 * filtered events are loaded into memory first. The main query then joins each event line to its
 * event, journal transaction, inventoried item, item, location and the item's asset account. The
 * projector builds each row from the columns, these in-memory lookups and null objects for a
 * missing location, account or job.
 */
namespace VALNEVIK.Huxley.Report.Services.Repositories.Inventory
{
    using System.Collections.Generic;
    using System.Linq;
    using VALNEVIK.Huxley.Report.API.FilterProperties.Inventory;
    using VALNEVIK.Huxley.Report.Services.FilterProperties;
    using DataAccessLayer.LLBLGen.Repositories;
    using PresentationDomain.Reporting.Entities.Inventory;
    using Domain.LLBLGen.HelperClasses;
    using Domain.LLBLGen.FactoryClasses;
    using SD.LLBLGen.Pro.ORMSupportClasses;
    using SD.LLBLGen.Pro.QuerySpec;
    using SD.LLBLGen.Pro.QuerySpec.Adapter;

    public partial class InventoryItemTransactionRepository
    {
        /// <summary>
        /// The lines of inventoried items of the events journalled in the date range under the
        /// period-13 choice, by item number, date and line: each with its location, the item's stock
        /// account, its job and its import duty as expensable tax.
        /// </summary>
        private static IEnumerable<RptInventoryItemTransactions> RetrieveData(HuxleyAdapter adapter, RfInventoryItemTransactionsFilterProperties filterProperties)
        {
            var qf = new QueryFactory();
            // All jobs are loaded because the projector looks up each row's job here, and
            // MapDatabaseResultToRptJob receives the full list as well.
            var jobs = adapter.FetchQuery(qf.Create()
                .Select(JobFields.RecordId, JobFields.Identifier, JobFields.Name, JobFields.Description, JobFields.Contact, JobFields.Manager, JobFields.PercentCompleted,
                    JobFields.StartDate, JobFields.FinishDate, JobFields.IsTrackingReimbursements, JobFields.IsVisible, JobFields.ParentJobId, JobFields.LinkedCustomerId)
                .WithProjector(f => new JobProjection
                {
                    Id = f.Get<int>(0), Identifier = f.Get<string>(1), Name = f.Get<string>(2), Description = f.Get<string>(3), Contact = f.Get<string>(4),
                    Manager = f.Get<string>(5), PrecentageComplete = f.Get<double>(6), StartDate = f.Get<System.DateTime?>(7), FinishDate = f.Get<System.DateTime?>(8),
                    Reimbursable = f.Get<bool>(9), JobStatus = f.Get<bool>(10), ParentPtr = f.Get<int?>(11), LinkedCustomerId = f.Get<int?>(12)
                })).ToList();
            // Every card is loaded and handed to MapDatabaseResultToRptJob.
            var customers = adapter.FetchQuery(qf.Create()
                .Select(CardFields.RecordId, CardFields.Name, CardFields.Name2, CardFields.CompanyName, CardFields.IsIndividual)
                .WithProjector(f => new CardProjection { Id = f.Get<int>(0), Name = f.Get<string>(1), Name2 = f.Get<string>(2), CompanyName = f.Get<string>(3), IsIndividual = f.Get<bool>(4) }))
                .ToList();
            // One journal filter limits both the duty lookup and the main query, so both cover the
            // same events.
            var journalFilter = GetBetweenDateTime(filterProperties.DateFrom, filterProperties.DateTo).AddWithAnd(GetPeriod13Filter(filterProperties.Period13Option));
            // The subquery admits only events that have a journal transaction matching the filter.
            // The resulting map is keyed by event id and item id, as the lookup below expects.
            var unitDuties = ItemsRegisterDetailRepository.GetUnitImportDuties(adapter,
                BusinessEventFields.RecordId.In(qf.Create().Where(journalFilter).Select(JournalTransactionFields.BusinessEventId)), filterProperties.ItemIds);

            // The inventoried item join drops lines for items that are not inventoried. Location
            // and account are left joins, so lines with no location, or for an item with no asset
            // account, still appear. Rows come ordered by item number, then journal date, then
            // line id.
            var query = qf.Create()
                .From(qf.BusinessEventLine
                    .InnerJoin(qf.BusinessEvent).On(BusinessEventLineFields.BusinessEventId == BusinessEventFields.RecordId)
                    .InnerJoin(qf.JournalTransaction).On(JournalTransactionFields.BusinessEventId == BusinessEventFields.RecordId)
                    .InnerJoin(qf.InventoriedItem).On(InventoriedItemFields.ItemId == BusinessEventLineFields.ItemId)
                    .InnerJoin(qf.Item).On(ItemFields.RecordId == BusinessEventLineFields.ItemId)
                    .LeftJoin(qf.Location).On(LocationFields.RecordId == BusinessEventLineFields.LocationId)
                    .LeftJoin(qf.Account).On(AccountFields.RecordId == ItemFields.AssetAccountId))
                .Where(new PredicateExpression(journalFilter).AddWithAnd(BusinessEventLineFields.ItemId.BuildInPredicate(filterProperties.ItemIds)))
                .OrderBy(ItemFields.ItemNumber.Ascending(), JournalTransactionFields.DateOccurred.Ascending(), BusinessEventLineFields.RecordId.Ascending())
                .Select(BusinessEventLineFields.ItemId, ItemFields.ItemNumber, ItemFields.ItemName, JournalTransactionFields.DateOccurred, JournalTransactionFields.JournalType,
                    BusinessEventFields.RecordId, BusinessEventFields.Description, BusinessEventFields.Memo, BusinessEventLineFields.UnitCount, BusinessEventLineFields.Amount,
                    LocationFields.RecordId, LocationFields.Identifier, LocationFields.Name, AccountFields.RecordId, AccountFields.AcctType, AccountFields.AccountName,
                    AccountFields.AccountIdentifier, BusinessEventLineFields.JobId)
                .WithProjector(f =>
                {
                    // A row with no location id uses NullLocation instead of reading its null
                    // location columns.
                    var location = f.Get<int?>(10) == null
                        ? LocationProjection.NullLocation()
                        : new LocationProjection { Id = f.Get<int?>(10), Identifier = f.Get<string>(11), Name = f.Get<string>(12) };
                    // The account works the same way: a missing asset account gives NullAccount,
                    // and AsFormattedAccountNumber is then called on that object.
                    var account = f.Get<int?>(13) == null
                        ? AccountProjection.NullAccount()
                        : new AccountProjection { Id = f.Get<int?>(13), Type = f.Get<int?>(14), Name = f.Get<string>(15), Identifier = f.Get<string>(16) };
                    // The job list is searched linearly for each row, and a null job id matches no
                    // job and yields NullJob.
                    var job = jobs.FirstOrDefault(j => j.Id == f.Get<int?>(17)) ?? JobProjection.NullJob();
                    // The key pairs the event id with the item id, the same shape as the map's
                    // keys.
                    var dutyKey = System.Tuple.Create(f.Get<int>(5), f.Get<int>(0));
                    // Duty per unit times the line's unit count: a unit duty of 2.50 on a line of
                    // 4 units gives 10.00. A line whose event and item have no duty entry gets
                    // zero.
                    var expensableTax = unitDuties.ContainsKey(dutyKey)
                        ? new ExpensableTaxProjection { ExpensableTaxAmount = unitDuties[dutyKey] * f.Get<decimal>(8) }
                        : ExpensableTaxProjection.ZeroAmount();
                    return new RptInventoryItemTransactions
                    {
                        ItemId = f.Get<int>(0),
                        ItemNumber = f.Get<string>(1),
                        ItemName = f.Get<string>(2),
                        Date = f.Get<System.DateTime>(3),
                        JournalType = f.Get<int>(4),
                        BusinessEventId = f.Get<int>(5),
                        IdNumber = f.Get<string>(6),
                        Memo = f.Get<string>(7),
                        Quantity = f.Get<decimal>(8),
                        Amount = f.Get<decimal>(9),
                        ExpensableTaxAmount = expensableTax.ExpensableTaxAmount,
                        LocationId = location.Id,
                        LocationIdentifier = location.Identifier,
                        LocationName = location.Name,
                        AccountId = account.Id,
                        AccountType = account.Type,
                        AccountNumber = account.AsFormattedAccountNumber(),
                        AccountName = account.Name,
                        Job = MapDatabaseResultToRptJob(job, jobs, customers)
                    };
                });
            // The projector runs for each fetched row, using the jobs, cards and duties loaded
            // above.
            return adapter.FetchQuery(query);
        }
    }
}
