/*
 * Internal extensions that build query conditions for an item register details report.
 * GetQueryPredicate limits business events to a date window, then ANDs in the item id condition
 * and the item filter group condition. JoinFilter applies that filter group to a join on the item
 * record id. The parameterless id overload picks ItemFields.RecordId, so ids are matched against
 * item records.
 */
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Domain.LLBLGen;
using VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.RelationClasses;
using VALNEVIK.Huxley.Report.API.FilterProperties.Inventory;
using SD.LLBLGen.Pro.ORMSupportClasses;
using SD.LLBLGen.Pro.QuerySpec;

namespace VALNEVIK.Huxley.Report.Services.FilterProperties.Inventory
{
    internal static class RptItemRegisterDetailsFilterPropertiesExtensions
    {
        public static IPredicateExpression GetItemIdsQueryPredicate(this RfItemRegisterDetailsFilterProperties filter,
            EntityField2 itemIdField)
        {
            // A null or empty ItemFilters list yields an empty expression, so every item passes
            // the id condition.
            if (filter.ItemFilters == null || !filter.ItemFilters.Any())
            {
                return new PredicateExpression();
            }
            return new PredicateExpression(LLBLGenPredicateBuilder.BuildInPredicate(itemIdField, filter.ItemFilters));
        }

        public static IPredicateExpression GetItemIdsQueryPredicate(this RfItemRegisterDetailsFilterProperties filter)
        {
            return filter.GetItemIdsQueryPredicate(ItemFields.RecordId);
        }

        public static IJoinOperand JoinFilter(this IJoinOperand currentJoin, RfItemRegisterDetailsFilterProperties filter, QueryFactory qf)
        {
            return currentJoin.JoinFilter(filter.ItemFilterGroup, qf, ItemFields.RecordId);
        }

        public static IPredicateExpression GetQueryPredicate(this RfItemRegisterDetailsFilterProperties filter)
        {
            // A null filter gives an empty expression, so no date or item limits apply.
            if (filter == null)
            {
                return new PredicateExpression();
            }
            var predicate = new PredicateExpression();
            // Both bounds are inclusive, so an event dated exactly DateFrom or exactly DateTo is
            // kept.
            predicate.AddWithAnd(BusinessEventFields.DateOccurred >= filter.DateFrom);
            predicate.AddWithAnd(BusinessEventFields.DateOccurred <= filter.DateTo);
            predicate.AddWithAnd(filter.GetItemIdsQueryPredicate());
            // A null ItemFilterGroup adds no condition.
            predicate.AddWithAnd(filter.ItemFilterGroup.GetQueryPredicate());
            return predicate;
        }
    }
}
