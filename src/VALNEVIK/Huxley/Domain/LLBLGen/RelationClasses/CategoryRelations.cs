/*
 * Relations that join Category.RecordId to the CategoryId of business events, purchase orders and
 * purchase quotes. Each getter returns a new EntityRelation with the category's key as its first
 * field.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.RelationClasses
{
    public class CategoryRelations
    {
        public IEntityRelation BusinessEventEntityUsingCategoryId => new EntityRelation(CategoryFields.RecordId, BusinessEventFields.CategoryId);
        public IEntityRelation PurchaseOrderEntityUsingCategoryId => new EntityRelation(CategoryFields.RecordId, PurchaseOrderFields.CategoryId);
        public IEntityRelation PurchaseQuoteEntityUsingCategoryId => new EntityRelation(CategoryFields.RecordId, PurchaseQuoteFields.CategoryId);
    }
}
