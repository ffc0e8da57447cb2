/*
 * Supplies LLBLGen field descriptors for the CustomField entity. Each access creates a new
 * instance, so a caller can alias or change one without affecting later uses.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class CustomFieldFields
    {
        /// <summary>
        /// This field is declared with the CustomFieldType enum, so filter values should be members
        /// of that enum.
        /// </summary>
        public static EntityField2 FieldType => new EntityField2("FieldType", "CustomField", typeof(CustomFieldType));
        public static EntityField2 FieldIndex => new EntityField2("FieldIndex", "CustomField", typeof(int));
        public static EntityField2 Label => new EntityField2("Label", "CustomField", typeof(string));
    }
}
