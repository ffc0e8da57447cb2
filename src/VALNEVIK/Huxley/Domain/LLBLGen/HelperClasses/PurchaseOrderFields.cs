using System;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class PurchaseOrderFields
    {
        public static EntityField2 RecordId => new EntityField2("RecordId", "PurchaseOrder", typeof(int));
        public static EntityField2 CardId => new EntityField2("CardId", "PurchaseOrder", typeof(int));
        public static EntityField2 DateOccurred => new EntityField2("DateOccurred", "PurchaseOrder", typeof(DateTime));
        public static EntityField2 Description => new EntityField2("Description", "PurchaseOrder", typeof(string));
        public static EntityField2 ReferenceForCard => new EntityField2("ReferenceForCard", "PurchaseOrder", typeof(string));
        public static EntityField2 CategoryId => new EntityField2("CategoryId", "PurchaseOrder", typeof(int));
        public static EntityField2 CachedAmount => new EntityField2("CachedAmount", "PurchaseOrder", typeof(decimal));
        public static EntityField2 CachedTaxAmount => new EntityField2("CachedTaxAmount", "PurchaseOrder", typeof(decimal));
        public static EntityField2 AppliedAmount => new EntityField2("AppliedAmount", "PurchaseOrder", typeof(decimal));
        public static EntityField2 Status => new EntityField2("Status", "PurchaseOrder", typeof(int));
    }
}
