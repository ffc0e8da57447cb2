/*
 * Builds the purchase-order variant of the item purchases report query by handing the shared base
 * builder the purchase order and order line tables, relations and fields it asks for through
 * overrides. On top of those mappings it keeps only open orders, groups and projects summary rows
 * by line location, and marks detail rows as Ordered. Detail rows also carry a received quantity
 * read from ReceiveItems business event lines that are left-joined under the alias
 * "ReceiveItemsLines". The join and the projection both use that alias string, so it must stay
 * identical in both places.
 */
using System;
using System.Collections.Generic;
using LinqExpressions = System.Linq.Expressions;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Purchases;
using VALNEVIK.Huxley.Report.API.FilterProperties.Purchases;
using SD.LLBLGen.Pro.ORMSupportClasses;
using SD.LLBLGen.Pro.QuerySpec;

namespace VALNEVIK.Huxley.Report.Services.Repositories.Purchases;

public class
    ItemPurchaseOrderQueryBuilder : ItemPurchaseQueryBuilder {
    /// <summary>
    /// Summary rows are grouped by location as well, so the location id, identifier and name must
    /// all appear here to be selected without being aggregated.
    /// </summary>
    private readonly IEnumerable<EntityField2> _voucherTypeSpecificSummaryGroupingFields = [
        PurchaseOrderLineFields.LocationId,
        LocationFields.Identifier,
        LocationFields.Name];

    /// <summary>
    /// Returns the one list created with the instance. A column added to the summary projection
    /// below has to be added here too, and the reverse.
    /// </summary>
    protected override IEnumerable<EntityField2> VoucherTypeSpecificSummaryGroupingFields =>
        _voucherTypeSpecificSummaryGroupingFields;

    protected override IJoinOperand LineTable => QueryFactory.PurchaseOrderLine;

    protected override IEntityRelation ItemEntityToLineRelation =>
        ItemEntity.Relations.PurchaseOrderLineEntityUsingItemId;

    protected override IEntityRelation LocationEntityToLineRelation =>
        LocationEntity.Relations.PurchaseOrderLineEntityUsingLocationId;

    protected override IEntityRelation JobEntityToLineRelation =>
        JobEntity.Relations.PurchaseOrderLineEntityUsingJobId;


    protected override IEntityRelation VoucherToLineRelation =>
        PurchaseOrderEntity.Relations.PurchaseOrderLineEntityUsingParentPurchaseOrderId;

    protected override IEntityRelation CardToVoucherRelation =>
        CardEntity.Relations.PurchaseOrderEntityUsingCardId;

    protected override IEntityRelation TaxTransactionToLineRelation =>
        TaxTransactionEntity.Relations.PurchaseOrderLineEntityUsingTaxTransactionId;

    protected override IEntityRelation CategoryToVoucherRelation =>
        CategoryEntity.Relations.PurchaseOrderEntityUsingCategoryId;

    protected override IEntityRelation ShippingMethodToVoucherRelation =>
        ShippingMethodEntity.Relations.PurchaseOrderEntityUsingShippingMethodId;

    protected override IEntityRelation TermToVoucherRelation =>
        TermEntity.Relations.PurchaseOrderEntityUsingTermsId;


    /// <summary>
    /// Fills the location columns of a summary row from the order line and location tables.
    /// ToValue&lt;int?&gt; keeps LocationId nullable.
    /// </summary>
    protected override LinqExpressions.Expression<Func<RptItemPurchasesSummary>> VoucherTypeSpecificSummaryProjection =>
        () => new RptItemPurchasesSummary {
            LocationId = PurchaseOrderLineFields.LocationId.ToValue<int?>(),
            LocationIdentifier = LocationFields.Identifier.ToValue<string>(),
            LocationName = LocationFields.Name.ToValue<string>()
        };

    /// <summary>
    /// Besides the location columns, each detail row from this builder is stamped Ordered, and
    /// ReceivedQuantity reads the joined receipt lines. This projection therefore only works in a
    /// query that applied AdditionalDetailQueryJoins. For example, an order line with no receipt
    /// line gets 0 here rather than null.
    /// </summary>
    protected override LinqExpressions.Expression<Func<RptItemPurchasesDetail>> VoucherTypeSpecificDetailProjection =>
        () => new RptItemPurchasesDetail {
            LocationId = PurchaseOrderLineFields.LocationId.ToValue<int?>(),
            LocationIdentifier = LocationFields.Identifier.ToValue<string>(),
            LocationName = LocationFields.Name.ToValue<string>(),
            Status = PurchaseReportStatus.Ordered,
            ReceivedQuantity = CreateReceivedQuantityFromReceivedItemProjection().ToValue<decimal?>()
        };

    protected override EntityField2 VoucherRecordIdField => PurchaseOrderFields.RecordId;
    protected override EntityField2 VoucherDateOccurredField => PurchaseOrderFields.DateOccurred;
    protected override EntityField2 VoucherDescriptionField => PurchaseOrderFields.Description;
    protected override EntityField2 VoucherPromisedDateField => PurchaseOrderFields.PromisedDate;
    protected override EntityField2 VoucherReferenceForCardField => PurchaseOrderFields.ReferenceForCard;
    protected override EntityField2 VoucherCategoryIdField => PurchaseOrderFields.CategoryId;
    protected override EntityField2 VoucherShippingMethodIdField => PurchaseOrderFields.ShippingMethodId;
    protected override EntityField2 VoucherCardIdField => PurchaseOrderFields.CardId;
    protected override EntityField2 VoucherMemoField => PurchaseOrderFields.Memo;
    protected override EntityField2 VoucherCommentField => PurchaseOrderFields.Comment;
    protected override EntityField2 VoucherAddressField => PurchaseOrderFields.Address;
    protected override EntityField2 VoucherCachedAmountField => PurchaseOrderFields.CachedAmount;
    protected override EntityField2 VoucherCachedTaxAmountField => PurchaseOrderFields.CachedTaxAmount;

    protected override EntityField2 LineRecordIdField => PurchaseOrderLineFields.RecordId;
    protected override EntityField2 LineItemIdField => PurchaseOrderLineFields.ItemId;
    protected override EntityField2 LineDescriptionField => PurchaseOrderLineFields.Description;
    protected override EntityField2 LineAmountField => PurchaseOrderLineFields.Amount;
    protected override EntityField2 LineUnitCountField => PurchaseOrderLineFields.UnitCount;
    protected override EntityField2 LineUnitAmountField => PurchaseOrderLineFields.UnitAmount;
    protected override EntityField2 LineUnitAmountInclusiveField => PurchaseOrderLineFields.UnitAmountInclusive;
    protected override EntityField2 LinePercentDiscountField => PurchaseOrderLineFields.PercentDiscount;
    protected override EntityField2 LineJobIdField => PurchaseOrderLineFields.JobId;

    /// <summary>
    /// Starts from the base predicate built from the filter properties and ANDs in a status test.
    /// Whatever the filter selects, only purchase orders whose status is Open reach the report, so
    /// a closed order that otherwise matches is dropped.
    /// </summary>
    public override IPredicateExpression CreateWherePredicate(RfItemPurchasesFilterProperties properties) {
        var where = base.CreateWherePredicate(properties);

        where.AddWithAnd(PurchaseOrderFields.Status == PurchaseOrderStatus.Open);

        return where;
    }

    /// <summary>
    /// A left join keeps order lines that have no receipt yet. The ON clause matches lines whose
    /// PurchaseOrderItemLineId points at this order line and limits them to the ReceiveItems type,
    /// so business event lines of other types that reference the same order line are not joined.
    /// The alias is what the received-quantity projection uses to address this table.
    /// </summary>
    protected override IJoinOperand AdditionalDetailQueryJoins(IJoinOperand joinOperand) =>
        joinOperand
            .LeftJoin(QueryFactory.BusinessEventLine.As<BusinessEventLineEntity>("ReceiveItemsLines")).On(
                BusinessEventLineFields.PurchaseOrderItemLineId.Source("ReceiveItemsLines") ==
                PurchaseOrderLineFields.RecordId &
                BusinessEventLineFields.Type.Source("ReceiveItemsLines") ==
                BusinessEventLineTypes.ReceiveItems);

    /// <summary>
    /// Paid amount is the order header's AllocatedAmount, not a line value, so every line of the
    /// same order shows the same figure.
    /// </summary>
    protected override IExpression CreatePaidAmountProjection() => new Expression(PurchaseOrderFields.AllocatedAmount);

    /// <summary>
    /// Coalesce turns the null that the left join yields for unreceived lines into 0. The
    /// "ReceiveItemsLines" source only resolves when the join above is part of the query.
    /// </summary>
    private IEntityFieldCore CreateReceivedQuantityFromReceivedItemProjection() =>
        Functions.Coalesce(BusinessEventLineFields.UnitCount.Source("ReceiveItemsLines"), 0);
}
