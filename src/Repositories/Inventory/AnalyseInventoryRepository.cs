using System.Collections.Generic;
using System.Linq;
using BrightSword.SwissKnife;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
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
			return (ulong)((ulong)itemId << 32) + (ulong)locationId;
		}

		public static ulong CreateItemByLineIdAndOrderType(int lineId, int itemId, int ordertype)
		{
			// Here the line id and order type are both added into the low half, so two different
			// pairs with the same sum, such as line 1 with type 2 and line 2 with type 1, give the
			// same key for one item.
			return (ulong)lineId + (((ulong)itemId << 32) + (ulong)ordertype);
		}

		#region Internal Methods

		internal static Entities.RptLocation ConstructLocation(int? id, string identifier, string name)
		{
			// A null id gives no location at all, not one with empty fields.
			return id == null ? null : new Entities.RptLocation { Id = id.Value, Identifier = identifier, Name = name };
		}

		internal static IDictionary<ulong, T> Map<T>(this IDictionary<ulong, T> _this, System.Func<ulong, T, T> itemMapper)
		{
			// Builds a new dictionary with the same keys. The mapper may change the value it is
			// passed and return it, which is what the update helpers do.
			return _this.Select(kvp => new KeyValuePair<ulong, T>(kvp.Key, itemMapper(kvp.Key, kvp.Value))).ToDictionary(a => a.Key, a => a.Value);
		}

		#endregion
	}

	/// <summary>
	/// Functions for applying on-hand values to a dictionary of <see cref="RptAnalyseInventorySummary"/> items.
	/// </summary>
	internal static class OnHandExtensions
	{
		#region Public Methods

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

	public partial class AnalyseInventorySummaryRepository

	{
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
