/*
 * Supplies LLBLGen field descriptors for the Location entity, for use in query predicates and
 * sorts.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class LocationFields
    {
        public static EntityField2 RecordId => new EntityField2("RecordId", "Location", typeof(int));
        public static EntityField2 Identifier => new EntityField2("Identifier", "Location", typeof(string));
        public static EntityField2 Name => new EntityField2("Name", "Location", typeof(string));
        /// <summary>
        /// IsVisible is a bool field that lets a query restrict results to visible locations.
        /// </summary>
        public static EntityField2 IsVisible => new EntityField2("IsVisible", "Location", typeof(bool));
    }
}
