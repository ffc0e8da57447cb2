/*
 * Relation from BusinessEvent.RecordId to BusinessEventLine.BusinessEventId, built anew from the
 * field descriptors on every read.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.RelationClasses
{
    public class BusinessEventRelations
    {
        public IEntityRelation BusinessEventLineEntityUsingParentBusinessEventId => new EntityRelation(BusinessEventFields.RecordId, BusinessEventLineFields.BusinessEventId);
    }
}
