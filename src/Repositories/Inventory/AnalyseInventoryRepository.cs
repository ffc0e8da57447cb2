using System.Collections.Generic;
using System.Linq;
using BrightSword.SwissKnife;
using SD.LLBLGen.Pro.ORMSupportClasses;
using SD.LLBLGen.Pro.QuerySpec;
using SD.LLBLGen.Pro.QuerySpec.Adapter;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Inventory;
using VALNEVIK.Huxley.Report.API.FilterProperties.Inventory;
using VALNEVIK.Huxley.Report.Services.FilterProperties.Inventory;

namespace VALNEVIK.Huxley.Report.Services.Repositories.Inventory
{
	public abstract class AnalyseInventoryRepository
	{
		protected AnalyseInventoryRepository(){}
	}

	internal static class CombineExtensions
	{
		public static ulong CreateItemByLocationKey(int itemId, int locationId)
		{
			// The item id fills the high 32 bits and the location id the low 32 bits, so item 5 at
			// location 3 gives 5 * 2^32 + 3. A negative int sign-extends when cast to ulong, so
			// ids are expected to be non-negative.
			return ((ulong)itemId << 32) + (ulong)locationId;
		}

		public static ulong CreateItemByLineIdAndOrderType(int lineId, int itemId, int ordertype)
		{
			// The line id, shifted past the order type's two bits, and the order type share the low
			// half, so line 1 with type 2 and line 2 with type 1 give different keys for one item.
			return ((ulong)lineId << 2) + (((ulong)itemId << 32) + (ulong)ordertype);
		}

		#region Internal Methods

		internal static Entities.RptLocation ConstructLocation(int? id, string identifier, string name)
		{
			// A null id gives no location at all, not one with empty fields.
			return id == null ? null : new Entities.RptLocation { Id = id.Value, Identifier = identifier, Name = name };
		}

		/// <summary>
		/// The quantities of each item and location, a missing location taken as the primary one.
		/// </summary>
		internal static IDictionary<ulong, decimal> ReadQuantities(this HuxleyAdapter adapter, DynamicQuery<ItemQuantitySummary> query)
		{
			return adapter.FetchQuery(query)
				.GroupBy(q => CreateItemByLocationKey(q.ItemId, q.LocationId))
				.ToDictionary(g => g.Key, g => g.Sum(q => q.Quantity));
		}

		/// <summary>
		/// The order lines of open purchase orders.
		/// </summary>
		internal static IJoinOperand OpenPurchaseOrderLines(QueryFactory factory)
		{
			return factory.PurchaseOrderLine.InnerJoin(factory.PurchaseOrder).On(PurchaseOrderLineFields.PurchaseOrderId == PurchaseOrderFields.RecordId & PurchaseOrderFields.Status == PurchaseOrderStatus.Open);
		}

		/// <summary>
		/// An order line's units in items: times the item's items per unit, where none or less than
		/// one counts as one, as the detail converts them.
		/// </summary>
		internal static Expression InItems(EntityField2 units, EntityField2 itemsPerUnit)
		{
			return units * Functions.IIF(itemsPerUnit > 0, itemsPerUnit, 1);
		}

		internal static ItemQuantitySummary ToItemQuantity(ProjectionRow f)
		{
			return new ItemQuantitySummary { ItemId = f.Get<int>(0), LocationId = f.Get<int?>(1) ?? AnalyseInventorySummaryRepository.PrimarylocationId, Quantity = f.Get<decimal?>(2) ?? 0m };
		}

		internal static IDictionary<ulong, T> Map<T>(this IDictionary<ulong, T> _this, System.Func<ulong, T, T> itemMapper)
		{
			// Builds a new dictionary with the same keys. The mapper may change the value it is
			// passed and return it, which is what the update helpers do.
			return _this.Select(kvp => new KeyValuePair<ulong, T>(kvp.Key, itemMapper(kvp.Key, kvp.Value))).ToDictionary(a => a.Key, a => a.Value);
		}

		/// <summary>
		/// One row through a mapper, so that mappers chain.
		/// </summary>
		internal static T Map<T>(this T _this, System.Func<T, T> mapper)
		{
			return mapper(_this);
		}

		#endregion
	}

	/// <summary>
	/// Functions for applying on-hand values to a dictionary of <see cref="RptAnalyseInventorySummary"/> items.
	/// </summary>
	internal static class OnHandExtensions
	{
		#region Public Methods

		/// <summary>
		/// Each item's quantity at each location it is kept at, or the item's whole quantity at
		/// the primary location when it is kept at none.
		/// </summary>
		public static IDictionary<ulong, RptAnalyseInventorySummary> WithOnHandQuantity(this IDictionary<ulong, RptAnalyseInventorySummary> _this, HuxleyAdapter adapter)
		{
			var factory = new QueryFactory();
			var onHand = adapter.ReadQuantities(factory.Create()
				.From(factory.Item.LeftJoin(factory.ItemLocation).On(ItemLocationFields.ItemId == ItemFields.RecordId))
				.Select(ItemFields.RecordId, ItemLocationFields.LocationId, Functions.Coalesce(ItemLocationFields.QuantityOnHand, ItemFields.QuantityOnHand))
				.WithProjector(CombineExtensions.ToItemQuantity));
			return _this.Map((_key, _item) => UpdateOnHandQuantity(_item, onHand.GetValueElseDefault(_key)));
		}

		#endregion

		#region Private Methods
		static RptAnalyseInventorySummary UpdateOnHandQuantity(RptAnalyseInventorySummary itemResult, decimal quantity)
		{
			itemResult.OnHand = quantity;
			return itemResult;
		}
		#endregion
	}

	/// <summary>
	/// Functions for applying on-order values to a dictionary of <see cref="RptAnalyseInventorySummary"/> items.
	/// </summary>
	internal static class OnOrderExtensions
	{
		#region Public Methods

		/// <summary>
		/// The quantities ordered on open purchase orders, in items.
		/// </summary>
		public static IDictionary<ulong, RptAnalyseInventorySummary> WithOnOrderQuantity(this IDictionary<ulong, RptAnalyseInventorySummary> _this, HuxleyAdapter adapter)
		{
			var factory = new QueryFactory();
			var onOrder = adapter.ReadQuantities(factory.Create()
				.From(CombineExtensions.OpenPurchaseOrderLines(factory)
					.LeftJoin(factory.PurchasedItem).On(PurchasedItemFields.RecordId == PurchaseOrderLineFields.ItemId))
				.Where(PurchaseOrderLineFields.ItemId != null)
				.Select(PurchaseOrderLineFields.ItemId, PurchaseOrderLineFields.LocationId,
					CombineExtensions.InItems(PurchaseOrderLineFields.UnitCount, PurchasedItemFields.NumberItemsPerBuyingUnit))
				.WithProjector(CombineExtensions.ToItemQuantity));
			return _this.Map((_key, _item) => UpdateOnOrderQuantity(_item, onOrder.GetValueElseDefault(_key)));
		}

		/// <summary>
		/// Each purchase order line's quantity still to be received, in the item's buying units.
		/// </summary>
		public static IDictionary<ulong, RptAnalyseInventoryDetail> WithOnOrderQuantityForPurchaseOrder(this IDictionary<ulong, RptAnalyseInventoryDetail> _this, HuxleyAdapter adapter)
		{
			var factory = new QueryFactory();
			var received = adapter.FetchQuery(factory.Create()
					.Where(BusinessEventLineFields.PurchaseOrderItemLineId != null)
					.Select(BusinessEventLineFields.PurchaseOrderItemLineId, BusinessEventLineFields.UnitCount)
					.WithProjector(f => new { LineId = f.Get<int>(0), Quantity = f.Get<decimal?>(1) ?? 0m }))
				.GroupBy(r => r.LineId).ToDictionary(g => g.Key, g => g.Sum(r => r.Quantity));
			var onOrder = adapter.FetchQuery(factory.Create()
					.From(CombineExtensions.OpenPurchaseOrderLines(factory))
					.Where(PurchaseOrderLineFields.ItemId != null)
					.Select(PurchaseOrderLineFields.RecordId, PurchaseOrderLineFields.ItemId, PurchaseOrderLineFields.UnitCount)
					.WithProjector(f => new ItemQuantityDetail { LineId = f.Get<int>(0), ItemId = f.Get<int>(1), ItemOrderTypeId = (int)AnalyseInventoryOrderType.PurchaseOrder, Quantity = f.Get<decimal?>(2) ?? 0m }))
				.ToDictionary(q => CombineExtensions.CreateItemByLineIdAndOrderType(q.LineId, q.ItemId, q.ItemOrderTypeId), q => q.Quantity - received.GetValueElseDefault(q.LineId));
			return _this.Map((_key, _item) => UpdateOnOrderQuantityByBuyingUnits(_item, onOrder.GetValueElseDefault(_key)));
		}

		/// <summary>
		/// Returns a dictionary of items with their on order quantities set to zero
		/// </summary>
		/// <param name="_this">An enumeration of items</param>
		/// <param name="adapter">Adapter for the data source</param>
		public static IDictionary<ulong, RptAnalyseInventoryDetail> WithOnOrderQuantityForSalesOrder(this IDictionary<ulong, RptAnalyseInventoryDetail> _this, HuxleyAdapter adapter)
		{
			// Detail lines always get zero on order; the adapter is not used.
			return _this.Map((_key, _item) => UpdateOnOrderQuantityToZero(_item));
		}
		#endregion

		#region Private Methods

		static RptAnalyseInventoryDetail UpdateOnOrderQuantityByBuyingUnits(RptAnalyseInventoryDetail itemResult, decimal quantity)
		{
			// A zero or negative BuyingUnits is treated as one unit, so the quantity is used
			// unchanged instead of being multiplied down to zero or below.
			if (itemResult.BuyingUnits <= 0)
			{
				itemResult.OnOrder = (double)quantity;
			}
			else
			{
				itemResult.OnOrder = (double)(quantity * itemResult.BuyingUnits);
			}
			return itemResult;
		}

		static RptAnalyseInventorySummary UpdateOnOrderQuantity(RptAnalyseInventorySummary itemResult, decimal quantity)
		{
			itemResult.OnOrder = quantity;
			return itemResult;
		}

		static RptAnalyseInventoryDetail UpdateOnOrderQuantityToZero(RptAnalyseInventoryDetail itemResult)
		{
			itemResult.OnOrder = 0;
			return itemResult;
		}

		#endregion
	}

	/// <summary>
	/// Functions for applying committed quantity values to a dictionary of <see cref="RptAnalyseInventorySummary"/> items.
	/// </summary>
	internal static class CommittedExtensions
	{
		#region Public Methods
		/// <summary>
		/// The quantities ordered by customers on sale orders, in items.
		/// </summary>
		public static IDictionary<ulong, RptAnalyseInventorySummary> WithCommittedQuantity(this IDictionary<ulong, RptAnalyseInventorySummary> _this, HuxleyAdapter adapter)
		{
			var factory = new QueryFactory();
			var committed = adapter.ReadQuantities(factory.Create()
				.From(factory.SaleOrderLine.LeftJoin(factory.SoldItem).On(SoldItemFields.RecordId == SaleOrderLineFields.ItemId))
				.Where(SaleOrderLineFields.ItemId != null)
				.Select(SaleOrderLineFields.ItemId, SaleOrderLineFields.LocationId,
					CombineExtensions.InItems(SaleOrderLineFields.UnitCount, SoldItemFields.NumberItemsPerSellingUnit))
				.WithProjector(CombineExtensions.ToItemQuantity));
			return _this.Map((_key, _item) => UpdateCommittedQuantity(_item, committed.GetValueElseDefault(_key)));
		}

		/// <summary>
		/// Each sale order line's quantity, in the item's selling units.
		/// </summary>
		public static IDictionary<ulong, RptAnalyseInventoryDetail> WithCommittedQuantityForSalesOrders(this IDictionary<ulong, RptAnalyseInventoryDetail> _this, HuxleyAdapter adapter)
		{
			var committed = adapter.FetchQuery(new QueryFactory().Create()
					.Where(SaleOrderLineFields.ItemId != null)
					.Select(SaleOrderLineFields.RecordId, SaleOrderLineFields.ItemId, SaleOrderLineFields.UnitCount)
					.WithProjector(f => new ItemQuantityDetail { LineId = f.Get<int>(0), ItemId = f.Get<int>(1), ItemOrderTypeId = (int)AnalyseInventoryOrderType.SaleOrder, Quantity = f.Get<decimal?>(2) ?? 0m }))
				.ToDictionary(q => CombineExtensions.CreateItemByLineIdAndOrderType(q.LineId, q.ItemId, q.ItemOrderTypeId), q => q.Quantity);
			return _this.Map((_key, _item) => UpdateCommittedQuantityBySellingUnits(_item, committed.GetValueElseDefault(_key)));
		}

		/// <summary>
		/// Return a dictionary of items with their committed quantities set to zero
		/// </summary>
		/// <param name="_this">An enumeration of items</param>
		/// <param name="adapter">Adapter for the data source</param>
		public static IDictionary<ulong, RptAnalyseInventoryDetail> WithCommittedQuantityForPurchaseOrders(this IDictionary<ulong, RptAnalyseInventoryDetail> _this, HuxleyAdapter adapter)
		{
			// Detail lines always get zero committed; the adapter is not used.
			return _this.Map((_key, _item) => UpdateCommittedQuantityToZero(_item));
		}

		#endregion

		#region Private Methods

		static RptAnalyseInventoryDetail UpdateCommittedQuantityBySellingUnits(RptAnalyseInventoryDetail itemResult, decimal quantity)
		{
			// A zero or negative SellingUnits is treated as one unit, so the quantity is used
			// unchanged.
			if (itemResult.SellingUnits <= 0)
			{
				itemResult.Committed = (double)quantity;
			}
			else
			{
				itemResult.Committed = (double)(quantity * itemResult.SellingUnits);
			}
			return itemResult;
		}

		static RptAnalyseInventorySummary UpdateCommittedQuantity(RptAnalyseInventorySummary itemResult, decimal quantity)
		{
			itemResult.Committed = quantity;
			return itemResult;
		}

		static RptAnalyseInventoryDetail UpdateCommittedQuantityToZero(RptAnalyseInventoryDetail itemResult)
		{
			itemResult.Committed = 0;
			return itemResult;
		}

		#endregion
	}

	internal static class ReceivedItemsExtensions
	{
		#region Public Methods

		/// <summary>
		/// The quantities already received on the lines of open purchase orders, in items.
		/// </summary>
		public static IDictionary<ulong, RptAnalyseInventorySummary> WithReceivedItemsQuantity(this IDictionary<ulong, RptAnalyseInventorySummary> _this, HuxleyAdapter adapter)
		{
			var factory = new QueryFactory();
			var received = adapter.ReadQuantities(factory.Create()
				.From(CombineExtensions.OpenPurchaseOrderLines(factory)
					.InnerJoin(factory.BusinessEventLine).On(BusinessEventLineFields.PurchaseOrderItemLineId == PurchaseOrderLineFields.RecordId)
					.LeftJoin(factory.PurchasedItem).On(PurchasedItemFields.RecordId == PurchaseOrderLineFields.ItemId))
				.Where(PurchaseOrderLineFields.ItemId != null)
				.Select(PurchaseOrderLineFields.ItemId, PurchaseOrderLineFields.LocationId,
					CombineExtensions.InItems(BusinessEventLineFields.UnitCount, PurchasedItemFields.NumberItemsPerBuyingUnit))
				.WithProjector(CombineExtensions.ToItemQuantity));
			return _this.Map((_key, _item) => UpdateReceivedItemsQuantity(_item, received.GetValueElseDefault(_key)));
		}

		#endregion

		#region Private Methods
		static RptAnalyseInventorySummary UpdateReceivedItemsQuantity(RptAnalyseInventorySummary itemResult, decimal quantity)
		{
			// Received quantity is subtracted from OnOrder rather than stored separately, so this
			// only gives a correct result after the on-order value has been set.
			itemResult.OnOrder = itemResult.OnOrder - quantity;
			return itemResult;
		}

		#endregion
	}

	internal static class DetailsExtensions
	{
		/// <summary>
		/// Each row's location; a row at a location the file does not hold has none.
		/// </summary>
		public static IDictionary<ulong, RptAnalyseInventorySummary> WithLocationDetails(this IDictionary<ulong, RptAnalyseInventorySummary> _this, HuxleyAdapter adapter)
		{
			var factory = new QueryFactory();
			var locations = adapter.FetchQuery(factory.Create()
					.Select(LocationFields.RecordId, LocationFields.Identifier, LocationFields.Name)
					.WithProjector(f => CombineExtensions.ConstructLocation(f.Get<int>(0), f.Get<string>(1), f.Get<string>(2))))
				.ToDictionary(l => l.Id);
			return _this.Map((_key, _item) =>
			{
				_item.Location = locations.GetValueElseDefault(_item.LocationId);
				return _item;
			});
		}

		/// <summary>
		/// Each row's item number, name, description and state, and the quantity available: on
		/// hand and on order less committed.
		/// </summary>
		public static IDictionary<ulong, RptAnalyseInventorySummary> WithItemDetails(this IDictionary<ulong, RptAnalyseInventorySummary> _this, HuxleyAdapter adapter)
		{
			var factory = new QueryFactory();
			var items = adapter.FetchQuery(factory.Create()
					.Select(ItemFields.RecordId, ItemFields.ItemNumber, ItemFields.ItemName, ItemFields.ItemDescription, ItemFields.IsActive)
					.WithProjector(f => new RptAnalyseInventorySummary { ItemId = f.Get<int>(0), ItemNumber = f.Get<string>(1), ItemName = f.Get<string>(2), ItemDescription = f.Get<string>(3), ItemIsActive = f.Get<bool>(4) }))
				.ToDictionary(i => i.ItemId);
			return _this.Map((_key, _item) =>
			{
				var item = items[_item.ItemId];
				_item.ItemNumber = item.ItemNumber;
				_item.ItemName = item.ItemName;
				_item.ItemDescription = item.ItemDescription;
				_item.ItemIsActive = item.ItemIsActive;
				_item.Available = _item.OnHand + _item.OnOrder - _item.Committed;
				return _item;
			});
		}
	}

	public partial class AnalyseInventorySummaryRepository

	{
		/// <summary>
		/// Each inventoried item that the filter keeps, once per location it is kept at, or once at
		/// the primary location when it is kept at none.
		/// </summary>
		private static IEnumerable<RptAnalyseInventorySummary> GetFilteredItemsByLocation(HuxleyAdapter adapter, RfAnalyseInventorySummaryFilterProperties filterProperties)
		{
			var factory = new QueryFactory();
			var query = factory.Create()
				.From(factory.Item
					.InnerJoin(factory.InventoriedItem).On(InventoriedItemFields.RecordId == ItemFields.RecordId)
					.LeftJoin(factory.ItemLocation).On(ItemLocationFields.ItemId == ItemFields.RecordId)
					.JoinFilter(filterProperties.Maybe(a => a.ItemFilterGroup, null), factory, ItemFields.RecordId))
				.Where(filterProperties.GetItemIdsQueryPredicate(null))
				.Select(ItemFields.RecordId, ItemLocationFields.LocationId)
				.WithProjector(f => new RptAnalyseInventorySummary { ItemId = f.Get<int>(0), LocationId = f.Get<int?>(1) ?? PrimarylocationId });
			return adapter.FetchQuery(query).GroupBy(a => CombineExtensions.CreateItemByLocationKey(a.ItemId, a.LocationId)).Select(g => g.First()).ToList();
		}

		internal const int PrimarylocationId = 1;
		#region Public Methods
		public static IEnumerable<VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory.IRptAnalyseInventorySummary> GetAnalyseInventorySummary(IAdapterContext context, RfAnalyseInventorySummaryFilterProperties filterProperties)
		{
			using (var adapter = new HuxleyAdapter(context.DbConnection))
			{
				// The with-steps run in this order because received items reduce the on-order
				// figure, so on-order must be applied before received items. Filtering runs last,
				// after location and item details are attached, because the filter expression may
				// depend on them.
				return GetFilteredItemsByLocation(adapter, filterProperties)
							.ToDictionary(a => CombineExtensions.CreateItemByLocationKey(a.ItemId, a.LocationId), a => a)
							.WithOnHandQuantity(adapter)
							.WithOnOrderQuantity(adapter)
							.WithCommittedQuantity(adapter)
							.WithReceivedItemsQuantity(adapter)
							.WithLocationDetails(adapter)
							.WithItemDetails(adapter)
							.Select(a => a.Value)
							.Where(filterProperties.Maybe(a => a.FilterExpression(), _ => true))
							.ToList();
			}
		}
		#endregion
	}
}
