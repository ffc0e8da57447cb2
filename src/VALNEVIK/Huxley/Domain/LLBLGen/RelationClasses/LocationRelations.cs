/*
 * Relations that join Location.RecordId to the LocationId on business event lines and purchase
 * order lines. This class defines none for purchase quote lines.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.RelationClasses
{
    public class LocationRelations
    {
        public IEntityRelation BusinessEventLineEntityUsingLocationId => new EntityRelation(LocationFields.RecordId, BusinessEventLineFields.LocationId);
        public IEntityRelation PurchaseOrderLineEntityUsingLocationId => new EntityRelation(LocationFields.RecordId, PurchaseOrderLineFields.LocationId);
    }
}
