/*
 * Builds the rows of the Analyse Inventory Detail report. Sales and purchase order lines are
 * loaded into dictionaries keyed by a value combined from line id, item id and order type. Each
 * dictionary then goes through a chain of With steps; each step loads its own lookup data through
 * the one adapter and fills fields on every row through Map. The enriched rows from both chains
 * are concatenated and merged by GroupOrdersByJobId, which sums Committed and OnOrder over rows
 * whose descriptive fields match. All loading uses the adapter opened in
 * GetAnalyseInventoryDetail, so every step must run before that adapter is disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Domain.LLBLGen;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Inventory;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Locations;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Jobs;
using VALNEVIK.Huxley.Report.Services.Repositories.Common;
using VALNEVIK.Huxley.Report.Services.Repositories.Helpers;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;

namespace VALNEVIK.Huxley.Report.Services.Repositories.Inventory
{
    public static partial class AnalyseInventoryDetailRepository
    {
        /// <summary>
        /// Entry point for the report. GroupOrdersByJobId is called with groupByJob left at false,
        /// so rows that differ only in their job are merged, and each merged row takes Job and
        /// JobId from its first row.
        /// </summary>
        public static IEnumerable<IRptAnalyseInventoryDetail> GetAnalyseInventoryDetail(IAdapterContext context)
        {
            // The adapter is disposed when the using block ends. All queries, and the ToList at
            // the end, run inside the block, so no enumeration reaches the adapter after disposal.
            using (var adapter = new VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories.HuxleyAdapter(context.DbConnection))
            {

                // Expand Sale orders dictionary for each order
                var salesOrders = GetSaleOrders(adapter).ToDictionary(k => VALNEVIK.Huxley.Report.Services.Repositories.Inventory.CombineExtensions.CreateItemByLineIdAndOrderType(k.Id, k.ItemId, (int)k.OrderType), v => v);

                // ToDictionary throws ArgumentException on a duplicate key, so the combined line,
                // item and order-type key must be unique within each order set.
                var purchaseOrders = GetPurchaseOrders(adapter).ToDictionary(k => VALNEVIK.Huxley.Report.Services.Repositories.Inventory.CombineExtensions.CreateItemByLineIdAndOrderType(k.Id, k.ItemId, (int)k.OrderType), v => v);

                // The sales chain differs from the purchase chain only in its first two steps,
                // which supply Committed and OnOrder. Each step loads its lookup data itself, so
                // the shared steps query the database once for each chain.
                var dataForSales = salesOrders.WithCommittedQuantityForSalesOrders(adapter)
                    .WithOnOrderQuantityForSalesOrder(adapter)
                    .WithOnHandQuantity(adapter)
                    .WithContacts(adapter)
                    .WithJob(adapter)
                    .WithAutoBuild(adapter)
                    .WithLocation(adapter)
                    .WithCustomField(adapter)
                    .WithCustomList(adapter);

                // The purchase chain uses the purchase-specific committed and on-order steps, then
                // the same enrichment steps as the sales chain, in the same order.
                var dataForPurchase = purchaseOrders.WithCommittedQuantityForPurchaseOrders(adapter)
                    .WithOnOrderQuantityForPurchaseOrder(adapter)
                    .WithOnHandQuantity(adapter)
                    .WithContacts(adapter)
                    .WithJob(adapter)
                    .WithAutoBuild(adapter)
                    .WithLocation(adapter)
                    .WithCustomField(adapter)
                    .WithCustomList(adapter);

                // Only the row objects are kept; the dictionary keys are used solely to build the
                // two sets and to drive Map in each step.
                return GroupOrdersByJobId(dataForSales.Concat(dataForPurchase).Select(a => a.Value).ToList());
            }
        }
        /// <summary>
        /// Populates the custom field values corresponding to an item id in the collection with the data from the database adapter
        /// </summary>
        /// <param name="_this">The collection of purchase or sales orders</param>
        /// <param name="adapter">The database adapter</param>
        /// <returns>Returns the collection of purchase or sales orders with the custom fields value populated</returns>
        private static IDictionary<ulong, RptAnalyseInventoryDetail> WithCustomField(this IDictionary<ulong, RptAnalyseInventoryDetail> _this, HuxleyAdapter adapter)
        {
            // The lookup is loaded once per call and indexed by item id. Items with no entry are
            // handled by the KeyNotFoundException catch below.
            var customFields = VALNEVIK.Huxley.Report.Services.Repositories.Common.CustomFieldValueLookupHelper.LoadForItems(adapter);

            // The dictionary key is ignored; the row is changed in place and the same object is
            // returned.
            Func<ulong, RptAnalyseInventoryDetail, RptAnalyseInventoryDetail> populate = (_key, _value) =>
            {
                try
                {
                    var itemId = _value.ItemId;
                    var custom = customFields[itemId];
                    _value.CustomField1 = custom.CustomFieldValue1;
                    _value.CustomField2 = custom.CustomFieldValue2;
                    _value.CustomField3 = custom.CustomFieldValue3;
                }
                catch (KeyNotFoundException)
                {
                    // The lookup at the indexer throws before any field is assigned. As a result,
                    // an item with no custom field entry always ends up with all three fields
                    // null, and any earlier values are cleared.
                    _value.CustomField1 = null;
                    _value.CustomField2 = null;
                    _value.CustomField3 = null;
                }
                return _value;
            };

            return _this.Map(populate);
        }

        /// <summary>
        /// Populates the custom list values corresponding to an item id in the collection with the data from the database adapter
        /// </summary>
        /// <param name="_this">The collection of purchase or sales orders</param>
        /// <param name="adapter">The database adapter</param>
        /// <returns>Returns the collection of purchase or sales orders with the custom list  values populated</returns>
        private static IDictionary<ulong, RptAnalyseInventoryDetail> WithCustomList(this IDictionary<ulong, RptAnalyseInventoryDetail> _this, HuxleyAdapter adapter)
        {
            // Works like WithCustomField, but reads the custom list lookup, which is also indexed
            // by item id.
            var customLists = VALNEVIK.Huxley.Report.Services.Repositories.Common.CustomListValueLookupHelper.LoadForItems(adapter);

            Func<ulong, RptAnalyseInventoryDetail, RptAnalyseInventoryDetail> populate = (_key, _value) =>
            {
                try
                {
                    var itemId = _value.ItemId;
                    var customList = customLists[itemId];
                    _value.CustomList1 = customList.CustomListValue1;
                    _value.CustomList2 = customList.CustomListValue2;
                    _value.CustomList3 = customList.CustomListValue3;
                }
                catch (KeyNotFoundException)
                {
                    // An item with no custom list entry gets null in all three list fields,
                    // matching how missing custom fields are handled.
                    _value.CustomList1 = null;
                    _value.CustomList2 = null;
                    _value.CustomList3 = null;
                }
                return _value;
            };

            return _this.Map(populate);
        }

        /// <summary>
        /// Merges rows whose descriptive fields are all equal into one row, with Committed and
        /// OnOrder summed across the group. The key is an anonymous type, so two rows fall into the
        /// same group only when every listed property is equal. When groupByJob is true, JobId and
        /// Job are part of the key, so rows for different jobs stay separate. Item and Location are
        /// rebuilt from the key values instead of being copied from a source row.
        /// </summary>
        private static List<VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Inventory.RptAnalyseInventoryDetail> GroupOrdersByJobId(
            List<VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Inventory.RptAnalyseInventoryDetail> combinedOrdersWithoutJobId, bool groupByJob = false)
        {
            // This branch runs only when a caller passes true; the report entry point uses the
            // default false and goes to the branch below.
            if (groupByJob)
            {
                var combinedOrders =
                    combinedOrdersWithoutJobId.GroupBy(
                        analyseInventoryDetail =>
                            new
                            {
                                analyseInventoryDetail.ItemId,
                                analyseInventoryDetail.ItemName,
                                analyseInventoryDetail.ItemNumber,
                                analyseInventoryDetail.ItemOrderType,
                                analyseInventoryDetail.IDNumber,
                                analyseInventoryDetail.Name,
                                analyseInventoryDetail.DateOrdered,
                                analyseInventoryDetail.DatePromised,
                                analyseInventoryDetail.OrderId,
                                analyseInventoryDetail.JobId,
                                analyseInventoryDetail.CardId,
                                analyseInventoryDetail.Note,
                                analyseInventoryDetail.Terms,
                                analyseInventoryDetail.ItemDescription,
                                analyseInventoryDetail.OnHand,
                                analyseInventoryDetail.Contact,
                                analyseInventoryDetail.Phone,
                                analyseInventoryDetail.Fax,
                                analyseInventoryDetail.Job,
                                analyseInventoryDetail.Autobuild,
                                analyseInventoryDetail.LocationId,
                                analyseInventoryDetail.LocationName,
                                analyseInventoryDetail.LocationIdentifier,
                                analyseInventoryDetail.CustomField1,
                                analyseInventoryDetail.CustomField2,
                                analyseInventoryDetail.CustomField3,
                                analyseInventoryDetail.CustomList1,
                                analyseInventoryDetail.CustomList2,
                                analyseInventoryDetail.CustomList3
                            })
                        .Select(
                            groupedAnalyseInventoryDetail =>
                                new VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Inventory.
                                    RptAnalyseInventoryDetail
                                {
                                    ItemId = groupedAnalyseInventoryDetail.Key.ItemId,
                                    ItemName = groupedAnalyseInventoryDetail.Key.ItemName,
                                    ItemNumber = groupedAnalyseInventoryDetail.Key.ItemNumber,
                                    IDNumber = groupedAnalyseInventoryDetail.Key.IDNumber,
                                    Name = groupedAnalyseInventoryDetail.Key.Name,
                                    DateOrdered = groupedAnalyseInventoryDetail.Key.DateOrdered,
                                    DatePromised = groupedAnalyseInventoryDetail.Key.DatePromised,
                                    Item = new VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Inventory.RptItemSummary(groupedAnalyseInventoryDetail.Key.ItemId, groupedAnalyseInventoryDetail.Key.ItemNumber, groupedAnalyseInventoryDetail.Key.ItemName, true),
                                    Committed = groupedAnalyseInventoryDetail.Sum(i => i.Committed),
                                    OnOrder = groupedAnalyseInventoryDetail.Sum(i => i.OnOrder),
                                    OrderId = groupedAnalyseInventoryDetail.Key.OrderId,
                                    CardId = groupedAnalyseInventoryDetail.Key.CardId,
                                    Note = groupedAnalyseInventoryDetail.Key.Note,
                                    Terms = groupedAnalyseInventoryDetail.Key.Terms,
                                    ItemDescription = groupedAnalyseInventoryDetail.Key.ItemDescription,
                                    OnHand = groupedAnalyseInventoryDetail.Key.OnHand,
                                    Contact = groupedAnalyseInventoryDetail.Key.Contact,
                                    Phone = groupedAnalyseInventoryDetail.Key.Phone,
                                    Fax = groupedAnalyseInventoryDetail.Key.Fax,
                                    Job = groupedAnalyseInventoryDetail.Key.Job,
                                    Autobuild = groupedAnalyseInventoryDetail.Key.Autobuild,
                                    LocationId = groupedAnalyseInventoryDetail.Key.LocationId,
                                    LocationName = groupedAnalyseInventoryDetail.Key.LocationName,
                                    LocationIdentifier = groupedAnalyseInventoryDetail.Key.LocationIdentifier,
                                    Location = new VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Locations.RptLocation(groupedAnalyseInventoryDetail.Key.LocationId,groupedAnalyseInventoryDetail.Key.LocationIdentifier, groupedAnalyseInventoryDetail.Key.LocationName),
                                    CustomField1 = groupedAnalyseInventoryDetail.Key.CustomField1,
                                    CustomField2 = groupedAnalyseInventoryDetail.Key.CustomField2,
                                    CustomField3 = groupedAnalyseInventoryDetail.Key.CustomField3,
                                    CustomList1 = groupedAnalyseInventoryDetail.Key.CustomList1,
                                    CustomList2 = groupedAnalyseInventoryDetail.Key.CustomList2,
                                    CustomList3 = groupedAnalyseInventoryDetail.Key.CustomList3
                                });

                // ToList materialises the groups, so the caller gets a fixed list and the grouping
                // is not run again on each enumeration.
                return combinedOrders.ToList();
            }

            // The default branch leaves Job and JobId out of the key. Rows that differ only in
            // their job are merged, and the merged row takes Job and JobId from the first row of
            // its group. GroupBy never produces an empty group, so index 0 always exists. Example:
            // two rows that match in every key field, with Committed 2 and 3 and JobId 5 then 7,
            // become one row with Committed 5 and JobId 5.
            var groupedOrders =
                combinedOrdersWithoutJobId.GroupBy(
                    analyseInventoryDetail =>
                        new
                        {
                            analyseInventoryDetail.ItemId,
                            analyseInventoryDetail.ItemName,
                            analyseInventoryDetail.ItemOrderType,
                            analyseInventoryDetail.ItemNumber,
                            analyseInventoryDetail.IDNumber,
                            analyseInventoryDetail.Name,
                            analyseInventoryDetail.DateOrdered,
                            analyseInventoryDetail.DatePromised,
                            analyseInventoryDetail.OrderId,
                            analyseInventoryDetail.CardId,
                            analyseInventoryDetail.Note,
                            analyseInventoryDetail.Terms,
                            analyseInventoryDetail.ItemDescription,
                            analyseInventoryDetail.OnHand,
                            analyseInventoryDetail.Contact,
                            analyseInventoryDetail.Phone,
                            analyseInventoryDetail.Fax,
                            analyseInventoryDetail.Autobuild,
                            analyseInventoryDetail.LocationId,
                            analyseInventoryDetail.LocationName,
                            analyseInventoryDetail.LocationIdentifier,
                            analyseInventoryDetail.CustomField1,
                            analyseInventoryDetail.CustomField2,
                            analyseInventoryDetail.CustomField3,
                            analyseInventoryDetail.CustomList1,
                            analyseInventoryDetail.CustomList2,
                            analyseInventoryDetail.CustomList3
                        })
                    .Select(
                        groupedAnalyseInventoryDetail =>
                            new VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Inventory.
                                RptAnalyseInventoryDetail
                            {
                                ItemId = groupedAnalyseInventoryDetail.Key.ItemId,
                                ItemName = groupedAnalyseInventoryDetail.Key.ItemName,
                                ItemNumber = groupedAnalyseInventoryDetail.Key.ItemNumber,
                                ItemOrderType = groupedAnalyseInventoryDetail.Key.ItemOrderType,
                                IDNumber = groupedAnalyseInventoryDetail.Key.IDNumber,
                                Name = groupedAnalyseInventoryDetail.Key.Name,
                                DateOrdered = groupedAnalyseInventoryDetail.Key.DateOrdered,
                                DatePromised = groupedAnalyseInventoryDetail.Key.DatePromised,
                                Item = new VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Inventory.RptItemSummary(groupedAnalyseInventoryDetail.Key.ItemId, groupedAnalyseInventoryDetail.Key.ItemNumber, groupedAnalyseInventoryDetail.Key.ItemName, true),
                                Committed = groupedAnalyseInventoryDetail.Sum(i => i.Committed),
                                OnOrder = groupedAnalyseInventoryDetail.Sum(i => i.OnOrder),
                                OrderId = groupedAnalyseInventoryDetail.Key.OrderId,
                                CardId = groupedAnalyseInventoryDetail.Key.CardId,
                                Note = groupedAnalyseInventoryDetail.Key.Note,
                                Terms = groupedAnalyseInventoryDetail.Key.Terms,
                                ItemDescription = groupedAnalyseInventoryDetail.Key.ItemDescription,
                                OnHand = groupedAnalyseInventoryDetail.Key.OnHand,
                                Contact = groupedAnalyseInventoryDetail.Key.Contact,
                                Phone = groupedAnalyseInventoryDetail.Key.Phone,
                                Fax = groupedAnalyseInventoryDetail.Key.Fax,
                                Job = groupedAnalyseInventoryDetail.Take(1).ToList()[0].Job,
                                JobId = groupedAnalyseInventoryDetail.Take(1).ToList()[0].JobId,
                                Autobuild = groupedAnalyseInventoryDetail.Key.Autobuild,
                                LocationId = groupedAnalyseInventoryDetail.Key.LocationId,
                                LocationName = groupedAnalyseInventoryDetail.Key.LocationName,
                                LocationIdentifier = groupedAnalyseInventoryDetail.Key.LocationIdentifier,
                                Location = new VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Locations.RptLocation(groupedAnalyseInventoryDetail.Key.LocationId, groupedAnalyseInventoryDetail.Key.LocationIdentifier, groupedAnalyseInventoryDetail.Key.LocationName),
                                CustomField1 = groupedAnalyseInventoryDetail.Key.CustomField1,
                                CustomField2 = groupedAnalyseInventoryDetail.Key.CustomField2,
                                CustomField3 = groupedAnalyseInventoryDetail.Key.CustomField3,
                                CustomList1 = groupedAnalyseInventoryDetail.Key.CustomList1,
                                CustomList2 = groupedAnalyseInventoryDetail.Key.CustomList2,
                                CustomList3 = groupedAnalyseInventoryDetail.Key.CustomList3,
                            });

            // The list holds one row per distinct key, in the order in which each key first
            // appears in the input.
            return groupedOrders.ToList();
        }

        /// <summary>
        /// Maps a payment terms code from 0 to 5 to its display text. For example, termId 3 gives
        /// "On a Day of the Month".
        /// </summary>
        private static string GetTermsText(int termId)
        {
            // Each valid case assigns its own text, so this initial value is never returned.
            var term = "";
            switch (termId)
            {
                case 0:
                    term = "C.O.D.";
                    break;
                case 1:
                    term = "Prepaid";
                    break;
                case 2:
                    term = "In a Given # of Days";
                    break;
                case 3:
                    term = "On a Day of the Month";
                    break;
                case 4:
                    term = "# of Days after EOM";
                    break;
                case 5:
                    term = "Day of Month after EOM";
                    break;
                // Any code outside 0 to 5, such as -1 or 6, throws a HuxleyDataException instead
                // of returning text.
                default:
                    throw new HuxleyDataException(ExceptionCodes.CORDOVA_ERR_SYNC_CONFLICT_ENCOUNTERED, "Analyse Inventory Detail, the payment type of an order should be 0-5");
            }
            return term;
        }

        /// <summary>
        /// Sets OnHand from the per-item on-hand quantities. The lookup is keyed by ItemId, so
        /// ToDictionary throws ArgumentException if the query returns two entries for the same
        /// item.
        /// </summary>
        private static IDictionary<ulong, RptAnalyseInventoryDetail> WithOnHandQuantity(this IDictionary<ulong, RptAnalyseInventoryDetail> _this, HuxleyAdapter adapter)
        {
            var onHands = adapter.GetItemOnHandQuantities().ToDictionary(k => k.ItemId, v => v);

            Func<ulong, RptAnalyseInventoryDetail, RptAnalyseInventoryDetail> populate = (_key, _value) =>
            {
                try
                {
                    var itemOnhand = onHands[_value.ItemId];
                    _value.OnHand = Convert.ToDouble(itemOnhand.Quantity);
                }
                catch (KeyNotFoundException)
                {
                    // An item with no on-hand record reports zero, not null, so merged rows still
                    // compare on a number.
                    _value.OnHand = 0;
                }
                return _value;
            };

            return _this.Map(populate);
        }

        /// <summary>
        /// Fills contact name, phone and fax from the contact lookup, which is keyed by the row's
        /// CardId. Duplicate card ids in the query result make ToDictionary throw.
        /// </summary>
        private static IDictionary<ulong, RptAnalyseInventoryDetail> WithContacts(this IDictionary<ulong, RptAnalyseInventoryDetail> _this, HuxleyAdapter adapter)
        {
            var contacts = adapter.GetItemCardContactByCardId().ToDictionary(k => k.CardId, v => v);

            Func<ulong, RptAnalyseInventoryDetail, RptAnalyseInventoryDetail> populate = (_key, _value) =>
            {
                try
                {
                    var contact = contacts[_value.CardId];
                    _value.Contact = contact.Name;
                    _value.Phone = contact.Phone;
                    _value.Fax = contact.Fax;
                }
                catch (KeyNotFoundException)
                {
                    // A card with no contact gets empty strings, not nulls, unlike the custom
                    // field and list steps.
                    _value.Contact = string.Empty;
                    _value.Phone = string.Empty;
                    _value.Fax = string.Empty;
                }
                return _value;
            };

            return _this.Map(populate);
        }

        /// <summary>
        /// Autobuild is true when any auto-build entry has the row's ItemId. Each row scans the
        /// whole loaded result, so the cost grows with rows times auto-build entries.
        /// </summary>
        private static IDictionary<ulong, RptAnalyseInventoryDetail> WithAutoBuild(this IDictionary<ulong, RptAnalyseInventoryDetail> _this, HuxleyAdapter adapter)
        {
            var withAutoBuild = adapter.GetItemAutoBuilds();

            Func<ulong, RptAnalyseInventoryDetail, RptAnalyseInventoryDetail> populate = (_key, _value) =>
            {
                try
                {
                    _value.Autobuild = withAutoBuild.Any(i => i.ItemId == _value.ItemId);

                }
                catch (Exception)
                {
                    // Any exception raised while checking a row leaves Autobuild false for that
                    // row, and the remaining rows are still processed.
                    _value.Autobuild = false;
                }
                return _value;
            };

            return _this.Map(populate);
        }
        /// <summary>
        /// Copies location details from the lookup, which is keyed by the row's LocationId. A match
        /// sets LocationName and LocationIdentifier and builds the Location object through
        /// CombineExtensions.ConstructLocation.
        /// </summary>
        private static IDictionary<ulong, RptAnalyseInventoryDetail> WithLocation(this IDictionary<ulong, RptAnalyseInventoryDetail> _this, HuxleyAdapter adapter)
        {
            var locations = adapter.GetItemLocation().ToDictionary(k => k.LocationId, v => v);

            Func<ulong, RptAnalyseInventoryDetail, RptAnalyseInventoryDetail> populate = (_key, _value) =>
            {

                try
                {
                    var location = locations[_value.LocationId];
                    _value.LocationName = location.Name;
                    // This writes back the same id that was used for the lookup, so the key and
                    // the row stay equal.
                    _value.LocationId = location.LocationId;
                    _value.LocationIdentifier = location.Identifier;

                    _value.Location = CombineExtensions.ConstructLocation(location.LocationId, location.Identifier, location.Name);
                }
                catch (KeyNotFoundException)
                {
                    // On a missing location only the name is cleared; LocationIdentifier and
                    // Location keep whatever values the row already had.
                    _value.LocationName = string.Empty;
                };
                return _value;
            };

            return _this.Map(populate);
        }
        /// <summary>
        /// Attaches a new RptJob, copied field by field from the job lookup, to each row that has a
        /// JobId.
        /// </summary>
        private static IDictionary<ulong, RptAnalyseInventoryDetail> WithJob(this IDictionary<ulong, RptAnalyseInventoryDetail> _this, HuxleyAdapter adapter)
        {
            var jobs = JobHelper.GetJobs(adapter);

            Func<ulong, RptAnalyseInventoryDetail, RptAnalyseInventoryDetail> populate = (_key, _value) =>
            {

                try
                {
                    // A row without a JobId is returned unchanged, so its Job keeps its prior
                    // value instead of being set to null.
                    if (_value.JobId == null)
                        return _value;
                    // The lookup is indexed by int, so the nullable JobId is cast before indexing.
                    // A JobId with no matching job ends in the catch below.
                    var job = jobs[(int)(_value.JobId)];
                    // Each row gets its own RptJob instance, even when several rows refer to the
                    // same job.
                    _value.Job = new RptJob()
                    {
                        Id = job.Id,
                        Name = job.Name,
                        Identifier = job.Identifier,
                        Description = job.Description,
                        Contact = job.Contact,
                        Manager = job.Manager,
                        IsTrackingReimbursements = job.IsTrackingReimbursements,
                        IsHeader = job.IsHeader,
                        IsVisible = job.IsVisible,
                        StartDate = job.StartDate,
                        EndDate = job.EndDate,
                        PercentCompleted = job.PercentCompleted,
                        SubJobOf = job.SubJobOf,
                        LinkedCustomerCardId = job.LinkedCustomerCardId,
                        LinkedCustomerName = job.LinkedCustomerName
                    };
                }
                catch (KeyNotFoundException)
                {
                    // A JobId that does not match any loaded job leaves the row with a null Job
                    // while its JobId is kept.
                    _value.Job = null;
                };
                return _value;
            };

            return _this.Map(populate);
        }
    }
}
