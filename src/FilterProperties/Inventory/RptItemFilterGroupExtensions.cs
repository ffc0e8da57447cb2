/*
 * Narrows an item query to items whose inventory custom lists hold given descriptions, for up to
 * three lists. JoinFilter adds, for each non-empty description, inner joins from the item ID
 * through InventoryCustomListValue and CustomListValue to a CustomList of inventory type at that
 * list index. GetQueryPredicate then compares the aliased CustomListValue.Value with the
 * description. Both take their table aliases from the same index-based functions, so the
 * predicate's fields only resolve in a query whose joins came from JoinFilter with the same filter
 * group.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Report.API.FilterProperties;
using SD.LLBLGen.Pro.ORMSupportClasses;
using SD.LLBLGen.Pro.QuerySpec;
using System;

namespace VALNEVIK.Huxley.Report.Services.FilterProperties.Inventory
{
    public static class RptItemFilterGroupExtensions
    {
        /// <summary>
        /// itemIdField is the item key matched against InventoryCustomListValue.ItemId; the
        /// returned operand is currentJoin extended with the list joins.
        /// </summary>
        public static IJoinOperand JoinFilter(this IJoinOperand currentJoin,
            RfItemFilterGroup itemFilterGroup, QueryFactory qf, EntityField2 itemIdField)
        {
            // Function to create Custom List value filter join
            Func<IJoinOperand, int, IJoinOperand> joinFilter = (IJoinOperand join, int listIndex) =>
            {
                // Each list index gets its own set of aliases, so the same three tables can be
                // joined up to three times without name clashes; index 2 gives
                // "InventoryCustomListValue2", "CustomListValue2" and "CustomList2".
                var inventoryListValueAlias = InventoryCustomListAlias(listIndex);
                var listValueAlias = CustomListValueAlias(listIndex);
                var listAlias = CustomListAlias(listIndex);

                // The CustomList join requires the key match, the inventory list type and this
                // list index, so the values under alias n come only from list n.
                var predicate = new PredicateExpression(CustomListValueFields.CustomListRecordId.SetObjectAlias(listValueAlias)
                    == CustomListFields.RecordId.SetObjectAlias(listAlias));
                predicate.AddWithAnd(CustomListFields.ListType.SetObjectAlias(listAlias) == CustomListType.Inventory);
                predicate.AddWithAnd(CustomListFields.ListIndex.SetObjectAlias(listAlias) == listIndex);

                // These are inner joins, so an item with no value in a filtered list drops out of
                // the results, whatever the predicate says.
                return join
                       .InnerJoin(qf.InventoryCustomListValue.As(inventoryListValueAlias))
                       .On(itemIdField == InventoryCustomListValueFields.ItemId.SetObjectAlias(inventoryListValueAlias))
                       .InnerJoin(qf.CustomListValue.As(listValueAlias))
                       .On(InventoryCustomListValueFields.CustomListValueId.SetObjectAlias(inventoryListValueAlias)
                           == CustomListValueFields.RecordId.SetObjectAlias(listValueAlias))
                       .InnerJoin(qf.CustomList.As(listAlias))
                       .On(predicate);
            };

            // return the IJoinOperand with filters; no group joins nothing, as it filters nothing
            if (itemFilterGroup == null) return currentJoin;

            // Each description has a fixed index: Desc1 is 0, Desc2 is 1 and Desc3 is 2. If only
            // Desc2 is set, only index 1 is joined.
            if (!string.IsNullOrEmpty(itemFilterGroup.CustomListDesc1))
                currentJoin = joinFilter(currentJoin, 0);

            if (!string.IsNullOrEmpty(itemFilterGroup.CustomListDesc2))
                currentJoin = joinFilter(currentJoin, 1);

            if (!string.IsNullOrEmpty(itemFilterGroup.CustomListDesc3))
                currentJoin = joinFilter(currentJoin, 2);

            return currentJoin;
        }

        /// <summary>
        /// Each non-empty description adds one equality, and they are ANDed. A null group, or one
        /// where every description is empty, gives an empty predicate.
        /// </summary>
        public static IPredicateExpression GetQueryPredicate(this RfItemFilterGroup itemFilterGroup)
        {
            if (itemFilterGroup == null) return new PredicateExpression();

            var predicate = new PredicateExpression();
            if (string.IsNullOrEmpty(itemFilterGroup.CustomListDesc1) == false)
            {
                // This index must match the one JoinFilter uses for the same description, or the
                // alias names a table that is not joined.
                predicate.AddWithAnd(CustomListValueFields.Value.SetObjectAlias(CustomListValueAlias(0)) == itemFilterGroup.CustomListDesc1);
            }
            if (string.IsNullOrEmpty(itemFilterGroup.CustomListDesc2) == false)
            {
                predicate.AddWithAnd(CustomListValueFields.Value.SetObjectAlias(CustomListValueAlias(1)) == itemFilterGroup.CustomListDesc2);
            }
            if (string.IsNullOrEmpty(itemFilterGroup.CustomListDesc3) == false)
            {
                predicate.AddWithAnd(CustomListValueFields.Value.SetObjectAlias(CustomListValueAlias(2)) == itemFilterGroup.CustomListDesc3);
            }

            return predicate;
        }

        /// <summary>
        /// Alias names are built from the list index, for example index 1 gives "InventoryCustomListValue1".
        /// </summary>
        private static readonly Func<int, string> InventoryCustomListAlias = (listIndex) => string.Format("InventoryCustomListValue{0}", listIndex);

        private static readonly Func<int, string> CustomListValueAlias = (listIndex) => string.Format("CustomListValue{0}", listIndex);

        private static readonly Func<int, string> CustomListAlias = (listIndex) => string.Format("CustomList{0}", listIndex);
    }
}
