/*
 * Narrows the generic item purchase query builder to purchase bills held as business events and
 * their lines. It answers every abstract table, relation and field with its BusinessEvent or
 * BusinessEventLine counterpart. The base filter gains a bill type test and an optional
 * paid-status test, which the database works out from the event's totals. Summary rows are also
 * split by line location, and both row kinds gain location columns. Detail rows gain a computed
 * status and the received units, and the paid amount behind status and balance is the applied
 * amount less the allocated amount.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Purchases;
using SD.LLBLGen.Pro.ORMSupportClasses;
using SD.LLBLGen.Pro.QuerySpec;

namespace VALNEVIK.Huxley.Report.Services.Repositories.Purchases
{
  public class ItemPurchaseEventQueryBuilder : ItemPurchaseQueryBuilder
  {
    /// <summary>
    /// Appended to the base summary grouping after item and supplier. These three fields match the
    /// columns selected by the summary projection below. A change to one must be made to the other,
    /// or the grouped query would select a column it does not group by.
    /// </summary>
    private readonly IEnumerable<EntityField2> _voucherTypeSpecificSummaryGroupingFields = new[]
                                                                     {
                                                                       BusinessEventLineFields.LocationId,
                                                                       LocationFields.Identifier,
                                                                       LocationFields.Name
                                                                     };

    public override IPredicateExpression CreateWherePredicate( Report.API.FilterProperties.Purchases.RfItemPurchasesFilterProperties properties )
    {
      IPredicateExpression wherePredicate = base.CreateWherePredicate( properties );

      // Keeps only events of the purchase bill type; events of any other type that pass the base
      // filters are left out.
      wherePredicate.AddWithAnd( BusinessEventFields.Type == BusinessEventOfType.PurchaseBill );

      // Only these three statuses add a test; any other value of Status keeps bills in every
      // payment state.
      if ( properties.Status == PurchaseReportStatus.Unpaid || properties.Status == PurchaseReportStatus.Paid || properties.Status == PurchaseReportStatus.Partial )
      {
        // The status is computed per row in SQL and compared to the requested enum value, so the
        // filter agrees with the Status column that detail rows show.
        wherePredicate.AddWithAnd( CreateBillStatusProjection().Equal( properties.Status ) );
      }

      return wherePredicate;
    }

    /// <summary>
    /// Computes the status in SQL from the total and the paid amount. Nothing paid on a total
    /// greater than zero gives Unpaid, total equal to paid gives Paid, and anything else gives
    /// Partial. For example, total 100 and paid 100 gives Paid, while total 100 and paid 50 or 120
    /// gives Partial. A null paid amount makes both comparisons unknown, so the result falls to
    /// Partial.
    /// </summary>
    protected IExpression CreateBillStatusProjection()
    {
      // The totals are rebuilt by separate calls, so the SQL repeats each expression rather than
      // sharing it. A total of 0 with 0 paid fails the first test, since 0 is not greater than 0,
      // and lands on Paid.
      return Functions.IIF( CreateTotalAmountProjection().GreaterThan( CreatePaidAmountProjection() ) & CreatePaidAmountProjection().Equal( 0 ),
                            PurchaseReportStatus.Unpaid,
                            Functions.IIF( CreateTotalAmountProjection().Equal( CreatePaidAmountProjection() ),
                                           PurchaseReportStatus.Paid, PurchaseReportStatus.Partial ) );
    }

    protected override Expression<Func<RptItemPurchasesSummary>> VoucherTypeSpecificSummaryProjection
    {
      get
      {
        // Merged into the base summary initializer. The location values are nullable because the
        // base left joins the location, so a line without a location still gives a row with these
        // columns null.
        return () => new RptItemPurchasesSummary
                     {
                       LocationId = BusinessEventLineFields.LocationId.ToValue<int?>(),
                       LocationIdentifier = LocationFields.Identifier.ToValue<string>(),
                       LocationName = LocationFields.Name.ToValue<string>()
                     };
      }
    }

    /// <summary>
    /// A bill's state from what is paid on it, and its lines' units as received.
    /// </summary>
    protected override Expression<Func<RptItemPurchasesDetail>> VoucherTypeSpecificDetailProjection
    {
      get
      {
        // ReceivedQuantity reads the same unit count that the base maps to Quantity; Status
        // repeats the expression used by the status filter.
        return () => new RptItemPurchasesDetail
                     {
                       LocationId = BusinessEventLineFields.LocationId.ToValue<int?>(),
                       LocationIdentifier = LocationFields.Identifier.ToValue<string>(),
                       LocationName = LocationFields.Name.ToValue<string>(),
                       Status = CreateBillStatusProjection().ToValue<PurchaseReportStatus>(),
                       ReceivedQuantity = BusinessEventLineFields.UnitCount.ToValue<decimal?>()
                     };
      }
    }

    protected override IExpression CreatePaidAmountProjection()
    {
      // Applied minus allocated, e.g. 80 applied and 30 allocated gives 50 paid. A null in either
      // field yields null; the base balance treats that as 0, while the status expression does
      // not.
      return BusinessEventFields.AppliedAmount - BusinessEventFields.AllocatedAmount;
    }

    protected override IEnumerable<EntityField2> VoucherTypeSpecificSummaryGroupingFields
    {
      get { return _voucherTypeSpecificSummaryGroupingFields; }
    }

    protected override IJoinOperand LineTable
    {
      // Every query the base builds starts from this table, so each detail row stands for one
      // event line.
      get { return QueryFactory.BusinessEventLine; }
    }

    protected override IEntityRelation ItemEntityToLineRelation
    {
      get { return ItemEntity.Relations.BusinessEventLineEntityUsingItemId; }
    }

    protected override IEntityRelation LocationEntityToLineRelation
    {
      // Being non-null, this makes the base left join the location into both queries.
      get { return LocationEntity.Relations.BusinessEventLineEntityUsingLocationId; }
    }

    protected override IEntityRelation JobEntityToLineRelation
    {
      get { return JobEntity.Relations.BusinessEventLineEntityUsingJobId; }
    }

    protected override IEntityRelation VoucherToLineRelation
    {
      // Ties each line to its bill through the line's parent event id; the base inner joins it, so
      // a line with no matching event is dropped.
      get { return BusinessEventEntity.Relations.BusinessEventLineEntityUsingParentBusinessEventId; }
    }

    protected override IEntityRelation CardToVoucherRelation
    {
      // Inner joined by the base, so a bill whose card id matches no card drops all its lines from
      // both reports.
      get { return CardEntity.Relations.BusinessEventEntityUsingCardId; }
    }

    protected override IEntityRelation TaxTransactionToLineRelation
    {
      get { return TaxTransactionEntity.Relations.BusinessEventLineEntityUsingTaxTransactionId; }
    }

    protected override IEntityRelation CategoryToVoucherRelation
    {
      get { return CategoryEntity.Relations.BusinessEventEntityUsingCategoryId; }
    }

    protected override IEntityRelation ShippingMethodToVoucherRelation
    {
      get { return ShippingMethodEntity.Relations.BusinessEventEntityUsingShippingMethodId; }
    }

    protected override IEntityRelation TermToVoucherRelation
    {
      get { return TermEntity.Relations.BusinessEventEntityUsingTermsId; }
    }

    protected override EntityField2 VoucherRecordIdField
    {
      get { return BusinessEventFields.RecordId; }
    }

    protected override EntityField2 VoucherDateOccurredField
    {
      get { return BusinessEventFields.DateOccurred; }
    }

    protected override EntityField2 VoucherDescriptionField
    {
      // The event description serves as the bill number, shown as Number and compared with
      // formatted ids by the event id range filter.
      get { return BusinessEventFields.Description; }
    }

    protected override EntityField2 VoucherPromisedDateField
    {
      get { return BusinessEventFields.PromisedDate; }
    }

    protected override EntityField2 VoucherReferenceForCardField
    {
      // The reference is the supplier invoice number, zero-padded in SQL before the range filter
      // compares it.
      get { return BusinessEventFields.ReferenceForCard; }
    }

    protected override EntityField2 VoucherCategoryIdField
    {
      get { return BusinessEventFields.CategoryId; }
    }

    protected override EntityField2 VoucherShippingMethodIdField
    {
      get { return BusinessEventFields.ShippingMethodId; }
    }

    protected override EntityField2 VoucherCardIdField
    {
      get { return BusinessEventFields.CardId; }
    }

    protected override EntityField2 VoucherMemoField
    {
      get { return BusinessEventFields.Memo; }
    }

    protected override EntityField2 VoucherCommentField
    {
      get { return BusinessEventFields.Comment; }
    }

    protected override EntityField2 VoucherAddressField
    {
      get { return BusinessEventFields.Address; }
    }

    protected override EntityField2 VoucherCachedAmountField
    {
      // Added to the cached amount to form the bill total used for status, total and balance.
      get { return BusinessEventFields.CachedAmount; }
    }

    protected override EntityField2 VoucherCachedTaxAmountField
    {
      get { return BusinessEventFields.CachedTaxAmount; }
    }

    protected override EntityField2 LineRecordIdField
    {
      get { return BusinessEventLineFields.RecordId; }
    }

    protected override EntityField2 LineItemIdField
    {
      get { return BusinessEventLineFields.ItemId; }
    }

    protected override EntityField2 LineDescriptionField
    {
      get { return BusinessEventLineFields.Description; }
    }

    protected override EntityField2 LineAmountField
    {
      // Line amounts are both what the purchase amount range filter tests and what summary rows
      // sum.
      get { return BusinessEventLineFields.Amount; }
    }

    protected override EntityField2 LineUnitCountField
    {
      get { return BusinessEventLineFields.UnitCount; }
    }

    protected override EntityField2 LineUnitAmountField
    {
      get { return BusinessEventLineFields.UnitAmount; }
    }

    protected override EntityField2 LineUnitAmountInclusiveField
    {
      // Paired with the unit amount to work out tax per unit for the import duty column.
      get { return BusinessEventLineFields.UnitAmountInclusive; }
    }

    protected override EntityField2 LinePercentDiscountField
    {
      get { return BusinessEventLineFields.PercentDiscount; }
    }

    protected override EntityField2 LineJobIdField
    {
      get { return BusinessEventLineFields.JobId; }
    }
  }
}
