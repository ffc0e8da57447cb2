/*
 * Builds LLBLGen QuerySpec queries for item purchase reports, leaving each voucher kind to supply
 * its line table, relations and fields through the abstract members. A caller first turns filter
 * properties into a predicate with CreateWherePredicate. It then passes that predicate to
 * CreateSummaryEventQuery for per-item, per-supplier totals, or to CreateDetailEventQuery for one
 * row per line. Both queries share one join chain and the same SQL expressions for supplier name,
 * item last cost and amounts. Subclasses extend them through grouping fields, projection
 * fragments, extra detail joins and the paid amount.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories.Utilities;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Purchases;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Linq;
using SD.LLBLGen.Pro.ORMSupportClasses;
using SD.LLBLGen.Pro.QuerySpec;
using FilterProperties = VALNEVIK.Huxley.Report.API.FilterProperties.Purchases.RfItemPurchasesFilterProperties;
using SD.LLBLGen.Pro.QuerySpec.Adapter;

namespace VALNEVIK.Huxley.Report.Services.Repositories.Purchases
{
  public abstract class ItemPurchaseQueryBuilder
  {
    /// <summary>
    /// Both sides of the supplier invoice range test are left-padded with zeros to this width, so a
    /// text comparison orders digit strings by value. For example, "9" becomes 49 zeros then 9,
    /// which sorts below 48 zeros then 10. Values already this long or longer are compared
    /// unpadded.
    /// </summary>
    private const int SupplierInvoiceNumberPaddingWidth = 50;

    private readonly QueryFactory _queryFactory = new QueryFactory();

    protected QueryFactory QueryFactory { get { return _queryFactory; } }

    /// <summary>
    /// Each filter property adds an AND term only when it is set; null values, empty lists and
    /// blank strings add nothing, so with nothing set the predicate is empty. Every From and To
    /// bound is inclusive.
    /// </summary>
    public virtual IPredicateExpression CreateWherePredicate( Report.API.FilterProperties.Purchases.RfItemPurchasesFilterProperties properties )
    {
      var wherePredicate = new PredicateExpression();

      if ( properties.DateOccurredFrom.HasValue )
        wherePredicate.AddWithAnd( VoucherDateOccurredField >= properties.DateOccurredFrom );

      if ( properties.DateOccurredTo.HasValue )
        wherePredicate.AddWithAnd( VoucherDateOccurredField <= properties.DateOccurredTo );

      // An empty list is treated like null and does not filter, rather than matching no item.
      if ( properties.ItemIds != null && properties.ItemIds.Any() )
        wherePredicate.AddWithAnd( LineItemIdField.In( properties.ItemIds ) );

      // The bound and the description are compared as text, after FormatEventId pads an all-digit
      // bound to eight digits.
      if( !string.IsNullOrWhiteSpace( properties.EventIdFrom ) )
        wherePredicate.AddWithAnd( VoucherDescriptionField >= FormatEventId( properties.EventIdFrom ) );

      if( !string.IsNullOrWhiteSpace( properties.EventIdTo ) )
        wherePredicate.AddWithAnd( VoucherDescriptionField <= FormatEventId( properties.EventIdTo ) );

      // Bounds apply to each line's amount, not to the voucher total.
      if ( properties.PurchaseAmountFrom.HasValue )
        wherePredicate.AddWithAnd( LineAmountField >= properties.PurchaseAmountFrom );

      if ( properties.PurchaseAmountTo.HasValue )
        wherePredicate.AddWithAnd( LineAmountField <= properties.PurchaseAmountTo );

      if ( properties.PromisedDateFrom.HasValue )
        wherePredicate.AddWithAnd( VoucherPromisedDateField >= properties.PromisedDateFrom );

      if ( properties.PromisedDateTo.HasValue )
        wherePredicate.AddWithAnd( VoucherPromisedDateField <= properties.PromisedDateTo );

      // With a lower bound, a null reference passes through the padding unchanged and fails the
      // comparison, and an empty one sorts below any padded bound, so both are excluded. Example:
      // bound "123" against reference "99" compares 47 zeros then 123 with 48 zeros then 99, and
      // the line is left out.
      if( !string.IsNullOrWhiteSpace( properties.ItemSupplierInvoiceNumberFrom ) )
        wherePredicate.AddWithAnd( CreatePaddingProjection( VoucherReferenceForCardField, "0", SupplierInvoiceNumberPaddingWidth ).GreaterEqual( properties.ItemSupplierInvoiceNumberFrom.PadLeft( SupplierInvoiceNumberPaddingWidth, '0' ) ) );

      if ( !string.IsNullOrWhiteSpace( properties.ItemSupplierInvoiceNumberTo ) )
      {
        IPredicate supplierInvoiceNumberToPredicate =
          CreatePaddingProjection( VoucherReferenceForCardField, "0", SupplierInvoiceNumberPaddingWidth ).LesserEqual( properties.ItemSupplierInvoiceNumberTo.PadLeft( SupplierInvoiceNumberPaddingWidth, '0' ) );

        // When no lower bound is given, vouchers with a null or empty reference are also
        // accepted by the upper-bound test.
        if( string.IsNullOrWhiteSpace( properties.ItemSupplierInvoiceNumberFrom ) )
          supplierInvoiceNumberToPredicate = supplierInvoiceNumberToPredicate.Or( VoucherReferenceForCardField.IsNullOrEmpty() );

        wherePredicate.AddWithAnd( supplierInvoiceNumberToPredicate );
      }

      // Category and shipping method filters test the voucher's own id fields, so every line of a
      // matching voucher passes.
      if( properties.CategoryIds != null && properties.CategoryIds.Any() )
        wherePredicate.AddWithAnd( VoucherCategoryIdField.In( properties.CategoryIds ) );

      if( properties.ShippingMethodIds != null && properties.ShippingMethodIds.Any() )
        wherePredicate.AddWithAnd( VoucherShippingMethodIdField.In( properties.ShippingMethodIds ) );

      return wherePredicate;
    }

    /// <summary>
    /// The purchase lines that the predicate keeps, totalled per item, supplier and the voucher
    /// kind's grouping fields.
    /// </summary>
    public DynamicQuery<RptItemPurchasesSummary> CreateSummaryEventQuery( IPredicate predicate )
    {
      // Groups by item id, supplier card id and the subclass's fields, and sums units and amounts.
      // Example: two lines for the same item, supplier and grouping values, with 2 and 3 units
      // costing 10 and 15, give one row with Quantity 5 and PurchaseAmount 25. The subclass
      // projection is merged into this initializer, so its columns must appear among its grouping
      // fields.
      return QueryFactory.Create()
                         .From( CreateJoins() )
                         .Where( predicate )
                         .GroupBy( new object[] { ItemFields.RecordId, VoucherCardIdField }.Concat( VoucherTypeSpecificSummaryGroupingFields ).ToArray() )
                         .Select( ObjectInitializerMonoid.Combine( () => new RptItemPurchasesSummary
                                                                   {
                                                                     ItemId = ItemFields.RecordId.ToValue<int>(),
                                                                     ItemNumber = ItemFields.ItemNumber.ToValue<string>(),
                                                                     ItemName = ItemFields.ItemName.ToValue<string>(),
                                                                     ItemLastCost = CreateItemLastCostProjection().ToValue<decimal>(),
                                                                     SupplierId = VoucherCardIdField.ToValue<int>(),
                                                                     SupplierName = CreateCardNameProjection( CardSource ).ToValue<string>(),
                                                                     Quantity = LineUnitCountField.Sum().ToValue<decimal>(),
                                                                     PurchaseAmount = LineAmountField.Sum().ToValue<decimal>()
                                                                   }, VoucherTypeSpecificSummaryProjection ) );
    }

    /// <summary>
    /// One row per purchase line that the predicate keeps, with its voucher, amounts, tax, import
    /// duty and balance.
    /// </summary>
    public DynamicQuery<RptItemPurchasesDetail> CreateDetailEventQuery( IPredicate predicate )
    {
      // Nothing is grouped, so each joined line gives one row. TotalAmount and BalanceDue are
      // voucher figures and repeat on every line of the same voucher. Joins added by
      // AdditionalDetailQueryJoins apply to this query only.
      return QueryFactory.Create()
                         .From( AdditionalDetailQueryJoins( CreateJoins() ) )
                         .Where( predicate )
                         .Select( ObjectInitializerMonoid.Combine( () => new RptItemPurchasesDetail
                                                                   {
                                                                     ItemId = ItemFields.RecordId.ToValue<int>(),
                                                                     ItemNumber = ItemFields.ItemNumber.ToValue<string>(),
                                                                     ItemName = ItemFields.ItemName.ToValue<string>(),
                                                                     ItemLastCost = CreateItemLastCostProjection().ToValue<decimal>(),
                                                                     SupplierId = VoucherCardIdField.ToValue<int>(),
                                                                     SupplierName = CreateCardNameProjection( CardSource ).ToValue<string>(),
                                                                     VoucherId = VoucherRecordIdField.ToValue<int>(),
                                                                     DateOccurred = VoucherDateOccurredField.ToValue<DateTime>(),
                                                                     Number = VoucherDescriptionField.ToValue<string>(),
                                                                     SupplierInvoiceNumber = VoucherReferenceForCardField.ToValue<string>(),
                                                                     PromisedDate = VoucherPromisedDateField.ToValue<DateTime?>(),
                                                                     Memo = VoucherMemoField.ToValue<string>(),
                                                                     LineId = LineRecordIdField.ToValue<int>(),
                                                                     Description = LineDescriptionField.ToValue<string>(),
                                                                     Quantity = LineUnitCountField.ToValue<decimal>(),
                                                                     UnitAmount = LineUnitAmountField.ToValue<decimal?>(),
                                                                     PercentDiscount = LinePercentDiscountField.ToValue<decimal?>(),
                                                                     PurchaseAmount = LineAmountField.ToValue<decimal>(),
                                                                     ImportDutyAmount = CreateImportDutyAmountProjection().ToValue<decimal>(),
                                                                     TotalAmount = CreateTotalAmountProjection().ToValue<decimal>(),
                                                                     BalanceDue = CreateBalanceDueProjection().ToValue<decimal>()
                                                                   }, VoucherTypeSpecificDetailProjection ) );
    }

    /// <summary>
    /// The card stands in the queries under its own name.
    /// </summary>
    private const string CardSource = "Card";

    /// <summary>
    /// The lines with their voucher, item, location (where the voucher kind has one), supplier, tax
    /// code and the item's purchase, inventory and sale details.
    /// </summary>
    private IJoinOperand CreateJoins()
    {
      // Lines with no matching voucher or item are dropped by the inner joins. A subclass that
      // returns null for the location relation skips that join entirely.
      var join = LineTable.InnerJoin( VoucherToLineRelation ).InnerJoin( ItemEntityToLineRelation );
      if ( LocationEntityToLineRelation != null )
        join = join.LeftJoin( LocationEntityToLineRelation );

      // The card join is inner, so the supplier must exist; the other joins are left joins that
      // keep the line and give nulls. The tax code join must follow the tax transaction join, and
      // the three item detail joins must follow the item join, because their On conditions name
      // fields of those earlier tables.
      return join.InnerJoin( CardToVoucherRelation )
                 .LeftJoin( TaxTransactionToLineRelation )
                 .LeftJoin( QueryFactory.TaxCode ).On( TaxTransactionFields.TaxCodeId == TaxCodeFields.RecordId )
                 .LeftJoin( QueryFactory.PurchasedItem ).On( PurchasedItemFields.RecordId == ItemFields.RecordId )
                 .LeftJoin( QueryFactory.InventoriedItem ).On( InventoriedItemFields.RecordId == ItemFields.RecordId )
                 .LeftJoin( QueryFactory.SoldItem ).On( SoldItemFields.RecordId == ItemFields.RecordId );
    }

    /// <summary>
    /// Adds nothing by default; a subclass overrides it to join more tables into the detail query.
    /// </summary>
    protected virtual IJoinOperand AdditionalDetailQueryJoins( IJoinOperand joinOperand )
    {
      return joinOperand;
    }

    /// <summary>
    /// Prepends the padding text (target − length) times when the value is non-null, non-empty and
    /// shorter than the target; otherwise returns the value as is. With "0" and 50, "123" becomes
    /// 47 zeros followed by 123, while null stays null and "" stays "".
    /// </summary>
    protected IExpression CreatePaddingProjection( IEntityFieldCore entityFieldToPad, string paddingChars, int lengthToPadUpTo )
    {
      return Functions.IIF( entityFieldToPad.IsNotNull()
                                            .And( entityFieldToPad.Length().GreaterThan( 0 ) )
                                            .And( entityFieldToPad.Length().LesserThan( lengthToPadUpTo ) ),
                            Functions.Constant( paddingChars ).Replicate( Functions.Constant( lengthToPadUpTo ).Sub( entityFieldToPad.Length() ) ).Add( entityFieldToPad ),
                            entityFieldToPad );
    }

    protected IExpression CreateTotalAmountProjection()
    {
      // Plain SQL addition, so a null in either cached field makes the total null.
      return VoucherCachedAmountField + VoucherCachedTaxAmountField;
    }

    private IExpression CreateBalanceDueProjection()
    {
      // A missing paid amount counts as zero: a total of 110 with paid null gives 110, and with
      // paid 60 gives 50.
      return CreateTotalAmountProjection().Sub( Functions.Coalesce( CreatePaidAmountProjection(), 0 ) );
    }

    /// <summary>
    /// Appended to the item and card grouping keys of the summary query.
    /// </summary>
    protected abstract IEnumerable<EntityField2> VoucherTypeSpecificSummaryGroupingFields { get; }

    protected abstract IJoinOperand LineTable { get; }

    protected abstract IEntityRelation ItemEntityToLineRelation { get; }

    /// <summary>
    /// May be null, in which case CreateJoins adds no location join.
    /// </summary>
    protected abstract IEntityRelation LocationEntityToLineRelation { get; }

    protected abstract IEntityRelation JobEntityToLineRelation { get; }

    protected abstract IEntityRelation VoucherToLineRelation { get; }

    protected abstract IEntityRelation CardToVoucherRelation { get; }

    protected abstract IEntityRelation TaxTransactionToLineRelation { get; }

    protected abstract IEntityRelation CategoryToVoucherRelation { get; }

    protected abstract IEntityRelation ShippingMethodToVoucherRelation { get; }

    protected abstract IEntityRelation TermToVoucherRelation { get; }

    /// <summary>
    /// Merged with the base object initializer of the summary select; the detail one below is
    /// merged into the detail select the same way.
    /// </summary>
    protected abstract Expression<Func<RptItemPurchasesSummary>> VoucherTypeSpecificSummaryProjection { get; }

    protected abstract Expression<Func<RptItemPurchasesDetail>> VoucherTypeSpecificDetailProjection { get; }

    protected abstract EntityField2 VoucherRecordIdField { get; }

    protected abstract EntityField2 VoucherDateOccurredField { get; }

    protected abstract EntityField2 VoucherDescriptionField { get; }

    protected abstract EntityField2 VoucherPromisedDateField { get; }

    protected abstract EntityField2 VoucherReferenceForCardField { get; }

    protected abstract EntityField2 VoucherCategoryIdField { get; }

    protected abstract EntityField2 VoucherShippingMethodIdField { get; }

    protected abstract EntityField2 VoucherCardIdField { get; }

    protected abstract EntityField2 VoucherMemoField { get; }

    protected abstract EntityField2 VoucherCommentField { get; }

    protected abstract EntityField2 VoucherAddressField { get; }

    protected abstract EntityField2 VoucherCachedAmountField { get; }

    protected abstract EntityField2 VoucherCachedTaxAmountField { get; }

    protected abstract EntityField2 LineRecordIdField { get; }

    protected abstract EntityField2 LineItemIdField { get; }

    protected abstract EntityField2 LineDescriptionField { get; }

    protected abstract EntityField2 LineAmountField { get; }

    protected abstract EntityField2 LineUnitCountField { get; }

    protected abstract EntityField2 LineUnitAmountField { get; }

    protected abstract EntityField2 LineUnitAmountInclusiveField { get; }

    private  IExpression CreateReverseEngineerTaxAmountCalculationProjection()
    {
       // Tax per unit times units: inclusive 11 and exclusive 10 over 3 units gives 3.
       return ( LineUnitAmountInclusiveField - LineUnitAmountField )*LineUnitCountField;
    }

    protected abstract EntityField2 LinePercentDiscountField { get; }

    private  ExpressionDefinition CreateImportDutyAmountProjection()
    {
      // Only lines whose tax code is ManualTaxPreImport get the worked-out tax as import duty;
      // others get 0. Lines with no tax code also get 0, since comparing a null type is not true.
      return Functions.IIF( TaxCodeFields.TaxCodeType == TaxCodeType.ManualTaxPreImport, CreateReverseEngineerTaxAmountCalculationProjection(), 0 ).As( "ImportDutyAmount" );
    }

    private  IExpression CreateCardNameProjection( string source )
    {
      // Individuals are named "Name, Name2", or just Name when Name2 is null or empty; other cards
      // show their company name. Each field is qualified with CardSource, so Name "A" and Name2
      // "B" give "A, B".
      return Functions.IIF( CardFields.IsIndividual.Source( source ),
                            Functions.IIF( CardFields.Name2.Source( source ).IsNullOrEmpty(),
                                           CardFields.Name.Source( source ),
                                           CardFields.Name.Source( source ) + ", " + CardFields.Name2.Source( source ) ),
                            CardFields.CompanyName.Source( source ) );
    }

    protected abstract EntityField2 LineJobIdField { get; }

    internal static IEntityFieldCore CreateItemLastCostProjection()
    {
      // Without a PurchasedItem row, the cost is the inventoried last price times the selling unit
      // size. With one, it is the last purchased price per single item times that size. Missing
      // unit sizes count as 1 and a null result becomes 0. Example: price 24 per buying unit of
      // 12, with a selling unit of 2, gives 24 / 12 * 2 = 4.
      return Functions.Coalesce( Functions.IIF( PurchasedItemFields.RecordId.IsNull(),            
                                                InventoriedItemFields.LastPrice*Functions.Coalesce( SoldItemFields.NumberItemsPerSellingUnit, 1 ),
                                                ( PurchasedItemFields.LastPurchasedPrice/Functions.Coalesce( PurchasedItemFields.NumberItemsPerBuyingUnit, 1 ))*Functions.Coalesce( SoldItemFields.NumberItemsPerSellingUnit, 1 ) ), 0 );
    }

    /// <summary>
    /// All-digit ids are zero-padded to at least eight digits, so "42" becomes "00000042"; a
    /// longer number keeps all its digits. Ids with any non-digit are passed through unchanged.
    /// </summary>
    private string FormatEventId( string eventId )
    {
      // BigInteger parses digit strings of any length without overflow, and leading zeros in the
      // input are dropped before padding, so "00042" also becomes "00000042".
      return StringUtility.IsDigit(eventId)
               ? System.Numerics.BigInteger.Parse(eventId).ToString( "0000000#" )
                 : eventId;
    }

    /// <summary>
    /// The balance expression coalesces a null result to 0, so subclasses need not guard against
    /// null fields here.
    /// </summary>
    protected abstract IExpression CreatePaidAmountProjection();

  }
}
