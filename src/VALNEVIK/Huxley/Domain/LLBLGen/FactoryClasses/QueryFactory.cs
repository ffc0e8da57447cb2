/*
 * Hands out query objects for the entity classes: Create starts an untyped DynamicQuery, and each
 * property starts an EntityQuery typed to one entity class. The factory holds no state, so one
 * instance can be reused or a new one made for each query. Every call and every property read
 * builds a new object, so nothing set on one query is seen by another.
 */
using SD.LLBLGen.Pro.QuerySpec;
using VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses
{
    public class QueryFactory
    {
        /// <summary>
        /// Returns a new DynamicQuery with nothing applied by this method; any shape the query
        /// takes comes from what the caller adds.
        /// </summary>
        public DynamicQuery Create()
        {
            return new DynamicQuery();
        }

        /// <summary>
        /// Each property below is expression-bodied, so reading Account twice gives two separate
        /// EntityQuery objects; keep the one you build on in a local variable rather than reading
        /// the property again.
        /// </summary>
        public EntityQuery<AccountEntity> Account => new EntityQuery<AccountEntity>();
        public EntityQuery<AccountingPropertyEntity> AccountingProperty => new EntityQuery<AccountingPropertyEntity>();
        public EntityQuery<BaslinkOptionEntity> BaslinkOption => new EntityQuery<BaslinkOptionEntity>();
        public EntityQuery<BusinessEventEntity> BusinessEvent => new EntityQuery<BusinessEventEntity>();
        public EntityQuery<BusinessEventLineEntity> BusinessEventLine => new EntityQuery<BusinessEventLineEntity>();
        public EntityQuery<CardEntity> Card => new EntityQuery<CardEntity>();
        public EntityQuery<CardCustomListValueEntity> CardCustomListValue => new EntityQuery<CardCustomListValueEntity>();
        public EntityQuery<CurrencyEntity> Currency => new EntityQuery<CurrencyEntity>();
        public EntityQuery<CustomListEntity> CustomList => new EntityQuery<CustomListEntity>();
        public EntityQuery<CustomListValueEntity> CustomListValue => new EntityQuery<CustomListValueEntity>();
        public EntityQuery<EmployeePayrollRegisterEntity> EmployeePayrollRegister => new EntityQuery<EmployeePayrollRegisterEntity>();
        public EntityQuery<InventoriedItemEntity> InventoriedItem => new EntityQuery<InventoriedItemEntity>();
        public EntityQuery<InventoryCustomListValueEntity> InventoryCustomListValue => new EntityQuery<InventoryCustomListValueEntity>();
        public EntityQuery<InventoryPoolEntity> InventoryPool => new EntityQuery<InventoryPoolEntity>();
        public EntityQuery<ItemEntity> Item => new EntityQuery<ItemEntity>();
        /// <summary>
        /// ItemRegister rows carry Year and Month as separate ints, so a filter for one month has
        /// to compare both values.
        /// </summary>
        public EntityQuery<ItemRegisterEntity> ItemRegister => new EntityQuery<ItemRegisterEntity>();
        public EntityQuery<JobEntity> Job => new EntityQuery<JobEntity>();
        public EntityQuery<JobAccountHistoryEntity> JobAccountHistory => new EntityQuery<JobAccountHistoryEntity>();
        public EntityQuery<JournalLineEntity> JournalLine => new EntityQuery<JournalLineEntity>();
        /// <summary>
        /// The generic argument alone picks the entity, and the property name is only a label, so a
        /// new entry needs its entity class as the type argument, as
        /// EntityQuery&lt;LocationEntity&gt; does for Location.
        /// </summary>
        public EntityQuery<AccountRegisterEntity> AccountRegister => new EntityQuery<AccountRegisterEntity>();
        public EntityQuery<CompanyDefaultAccountEntity> CompanyDefaultAccount => new EntityQuery<CompanyDefaultAccountEntity>();
        public EntityQuery<JournalTransactionEntity> JournalTransaction => new EntityQuery<JournalTransactionEntity>();
        public EntityQuery<LicenceEntity> Licence => new EntityQuery<LicenceEntity>();
        public EntityQuery<LocationEntity> Location => new EntityQuery<LocationEntity>();
        public EntityQuery<AutoBuildComponentEntity> AutoBuildComponent => new EntityQuery<AutoBuildComponentEntity>();
        public EntityQuery<ItemLocationEntity> ItemLocation => new EntityQuery<ItemLocationEntity>();
        public EntityQuery<NzgstreturnOptionEntity> NzgstreturnOption => new EntityQuery<NzgstreturnOptionEntity>();
        public EntityQuery<CategoryEntity> Category => new EntityQuery<CategoryEntity>();
        public EntityQuery<PayrollCategoryEntity> PayrollCategory => new EntityQuery<PayrollCategoryEntity>();
        public EntityQuery<PurchaseOrderEntity> PurchaseOrder => new EntityQuery<PurchaseOrderEntity>();
        public EntityQuery<PurchaseOrderLineEntity> PurchaseOrderLine => new EntityQuery<PurchaseOrderLineEntity>();
        public EntityQuery<PurchaseQuoteEntity> PurchaseQuote => new EntityQuery<PurchaseQuoteEntity>();
        public EntityQuery<PurchaseQuoteLineEntity> PurchaseQuoteLine => new EntityQuery<PurchaseQuoteLineEntity>();
        public EntityQuery<PurchasedItemEntity> PurchasedItem => new EntityQuery<PurchasedItemEntity>();
        public EntityQuery<SaleOrderEntity> SaleOrder => new EntityQuery<SaleOrderEntity>();
        public EntityQuery<SaleOrderLineEntity> SaleOrderLine => new EntityQuery<SaleOrderLineEntity>();
        public EntityQuery<SaleQuoteEntity> SaleQuote => new EntityQuery<SaleQuoteEntity>();
        public EntityQuery<SaleQuoteLineEntity> SaleQuoteLine => new EntityQuery<SaleQuoteLineEntity>();
        public EntityQuery<SoldItemEntity> SoldItem => new EntityQuery<SoldItemEntity>();
        /// <summary>
        /// Gives an EntityQuery over TaxCodeEntity, whose related paid, collected and consolidated
        /// rows can be loaded with the static prefetch elements on that class.
        /// </summary>
        public EntityQuery<TaxCodeEntity> TaxCode => new EntityQuery<TaxCodeEntity>();
        public EntityQuery<TaxTransactionEntity> TaxTransaction => new EntityQuery<TaxTransactionEntity>();
        public EntityQuery<TaxTransactionComponentEntity> TaxTransactionComponent => new EntityQuery<TaxTransactionComponentEntity>();
    }
}
