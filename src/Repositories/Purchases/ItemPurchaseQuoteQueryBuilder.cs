/*
 * Builds the purchase-quote variant of the item purchases report query by supplying the shared
 * base builder with purchase quote and quote line tables, relations and fields through overrides.
 * Unlike the order builder, it does not override the where predicate or the detail joins, groups
 * summaries by no extra fields and projects no location columns. Each detail row is marked New
 * with no received quantity, and the paid amount column is a null constant.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Purchases;
using VALNEVIK.Huxley.Utilities.Linq;
using SD.LLBLGen.Pro.ORMSupportClasses;
using SD.LLBLGen.Pro.QuerySpec;

namespace VALNEVIK.Huxley.Report.Services.Repositories.Purchases;

public class
    ItemPurchaseQuoteQueryBuilder : ItemPurchaseQueryBuilder {
    /// <summary>
    /// An empty list, so quote summaries get no voucher-type-specific grouping columns. This
    /// matches the summary projection below, which adds no assignments of its own.
    /// </summary>
    private readonly IEnumerable<EntityField2> _voucherTypeSpecificSummaryGroupingFields = [];

    protected override IEnumerable<EntityField2> VoucherTypeSpecificSummaryGroupingFields =>
        _voucherTypeSpecificSummaryGroupingFields;

    protected override IJoinOperand LineTable => QueryFactory.PurchaseQuoteLine;

    protected override IEntityRelation ItemEntityToLineRelation =>
        ItemEntity.Relations.PurchaseQuoteLineEntityUsingItemId;

    /// <summary>
    /// Returns null through the null-forgiving operator, so any caller that reads this property
    /// receives null at runtime. No location fields are projected for quotes.
    /// </summary>
    protected override IEntityRelation LocationEntityToLineRelation => null!;

    protected override IEntityRelation JobEntityToLineRelation =>
        JobEntity.Relations.PurchaseQuoteLineEntityUsingJobId;


    protected override IEntityRelation VoucherToLineRelation =>
        PurchaseQuoteEntity.Relations.PurchaseQuoteLineEntityUsingParentPurchaseQuoteId;

    protected override IEntityRelation CardToVoucherRelation =>
        CardEntity.Relations.PurchaseQuoteEntityUsingCardId;

    protected override IEntityRelation TaxTransactionToLineRelation =>
        TaxTransactionEntity.Relations.PurchaseQuoteLineEntityUsingTaxTransactionId;

    protected override IEntityRelation CategoryToVoucherRelation =>
        CategoryEntity.Relations.PurchaseQuoteEntityUsingCategoryId;

    protected override IEntityRelation ShippingMethodToVoucherRelation =>
        ShippingMethodEntity.Relations.PurchaseQuoteEntityUsingShippingMethodId;

    protected override IEntityRelation TermToVoucherRelation =>
        TermEntity.Relations.PurchaseQuoteEntityUsingTermsId;

    /// <summary>
    /// Uses the monoid's zero in place of a location initializer. The quote summary projection
    /// therefore contributes nothing of its own and stays consistent with the empty grouping list.
    /// </summary>
    protected override Expression<Func<RptItemPurchasesSummary>> VoucherTypeSpecificSummaryProjection =>
        ObjectInitializerMonoid.GetZero<RptItemPurchasesSummary>();

    /// <summary>
    /// Every quote detail row is stamped New. ReceivedQuantity is set to null explicitly, not 0 as
    /// for orders, since this builder joins no receipt lines. Location columns are left unassigned.
    /// </summary>
    protected override Expression<Func<RptItemPurchasesDetail>> VoucherTypeSpecificDetailProjection =>
        () => new RptItemPurchasesDetail {
            Status = PurchaseReportStatus.New,
            ReceivedQuantity = default(decimal?)
        };

    protected override EntityField2 VoucherRecordIdField => PurchaseQuoteFields.RecordId;
    protected override EntityField2 VoucherDateOccurredField => PurchaseQuoteFields.DateOccurred;
    protected override EntityField2 VoucherDescriptionField => PurchaseQuoteFields.Description;
    protected override EntityField2 VoucherPromisedDateField => PurchaseQuoteFields.PromisedDate;
    protected override EntityField2 VoucherReferenceForCardField => PurchaseQuoteFields.ReferenceForCard;
    protected override EntityField2 VoucherCategoryIdField => PurchaseQuoteFields.CategoryId;
    protected override EntityField2 VoucherShippingMethodIdField => PurchaseQuoteFields.ShippingMethodId;
    protected override EntityField2 VoucherCardIdField => PurchaseQuoteFields.CardId;
    protected override EntityField2 VoucherMemoField => PurchaseQuoteFields.Memo;
    protected override EntityField2 VoucherCommentField => PurchaseQuoteFields.Comment;
    protected override EntityField2 VoucherAddressField => PurchaseQuoteFields.Address;
    protected override EntityField2 VoucherCachedAmountField => PurchaseQuoteFields.CachedAmount;
    protected override EntityField2 VoucherCachedTaxAmountField => PurchaseQuoteFields.CachedTaxAmount;

    protected override EntityField2 LineRecordIdField => PurchaseQuoteLineFields.RecordId;
    protected override EntityField2 LineItemIdField => PurchaseQuoteLineFields.ItemId;
    protected override EntityField2 LineDescriptionField => PurchaseQuoteLineFields.Description;
    protected override EntityField2 LineAmountField => PurchaseQuoteLineFields.Amount;
    protected override EntityField2 LineUnitCountField => PurchaseQuoteLineFields.UnitCount;
    protected override EntityField2 LineUnitAmountField => PurchaseQuoteLineFields.UnitAmount;
    protected override EntityField2 LineUnitAmountInclusiveField => PurchaseQuoteLineFields.UnitAmountInclusive;
    protected override EntityField2 LinePercentDiscountField => PurchaseQuoteLineFields.PercentDiscount;
    protected override EntityField2 LineJobIdField => PurchaseQuoteLineFields.JobId;

    /// <summary>
    /// No quote field feeds the paid amount, so the column is a constant null. The (object?) cast
    /// gives the null literal a type for the Constant call.
    /// </summary>
    protected override IExpression CreatePaidAmountProjection() => Functions.Constant((object?)null);
}
