/*
 * Field descriptors for CardAddress, each built anew on every read. CardId and Location are ints,
 * and every other field is a string, including the three phone numbers, the fax, the email and the
 * web address.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class CardAddressFields
    {
        public static EntityField2 CardId => new EntityField2("CardId", "CardAddress", typeof(int));
        /// <summary>
        /// Location is an int, not a string, so it is matched by number rather than by a name.
        /// </summary>
        public static EntityField2 Location => new EntityField2("Location", "CardAddress", typeof(int));
        public static EntityField2 Street => new EntityField2("Street", "CardAddress", typeof(string));
        public static EntityField2 City => new EntityField2("City", "CardAddress", typeof(string));
        public static EntityField2 State => new EntityField2("State", "CardAddress", typeof(string));
        public static EntityField2 PostalCode => new EntityField2("PostalCode", "CardAddress", typeof(string));
        public static EntityField2 Country => new EntityField2("Country", "CardAddress", typeof(string));
        /// <summary>
        /// Phone1, Phone2 and Phone3 are separate string fields, so a search across all phone
        /// numbers has to name each one.
        /// </summary>
        public static EntityField2 Phone1 => new EntityField2("Phone1", "CardAddress", typeof(string));
        public static EntityField2 Phone2 => new EntityField2("Phone2", "CardAddress", typeof(string));
        public static EntityField2 Phone3 => new EntityField2("Phone3", "CardAddress", typeof(string));
        public static EntityField2 Fax => new EntityField2("Fax", "CardAddress", typeof(string));
        public static EntityField2 Email => new EntityField2("Email", "CardAddress", typeof(string));
        public static EntityField2 WebAddress => new EntityField2("WebAddress", "CardAddress", typeof(string));
        public static EntityField2 ContactName => new EntityField2("ContactName", "CardAddress", typeof(string));
        public static EntityField2 Salutation => new EntityField2("Salutation", "CardAddress", typeof(string));
    }
}
