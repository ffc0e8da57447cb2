/*
 * Supplies LLBLGen field descriptors for the JournalLine entity. Each line links to a transaction
 * and an account by int ids and carries a decimal Amount.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class JournalLineFields
    {
        public static EntityField2 RecordId => new EntityField2("RecordId", "JournalLine", typeof(int));
        public static EntityField2 JournalTransactionId => new EntityField2("JournalTransactionId", "JournalLine", typeof(int));
        public static EntityField2 AccountRecordId => new EntityField2("AccountRecordId", "JournalLine", typeof(int));
        public static EntityField2 JobId => new EntityField2("JobId", "JournalLine", typeof(int));
        /// <summary>
        /// The direction of a line is held in the separate IsCredit flag. A total that depends on
        /// direction must also filter or group on this field.
        /// </summary>
        public static EntityField2 IsCredit => new EntityField2("IsCredit", "JournalLine", typeof(bool));
        public static EntityField2 Amount => new EntityField2("Amount", "JournalLine", typeof(decimal));
        public static EntityField2 Memo => new EntityField2("Memo", "JournalLine", typeof(string));
    }
}
