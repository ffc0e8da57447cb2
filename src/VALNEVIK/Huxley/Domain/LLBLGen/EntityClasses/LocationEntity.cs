/*
 * Location entity with a record id, an identifier and a name, plus Relations, which builds a new
 * LocationRelations on each read.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.RelationClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses
{
    public class LocationEntity : EntityBase2
    {
        public static LocationRelations Relations => new LocationRelations();
        public int RecordId { get; set; }
        public string Identifier { get; set; }
        public string Name { get; set; }
    }
}
