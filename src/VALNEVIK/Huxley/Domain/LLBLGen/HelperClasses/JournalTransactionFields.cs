/*
 * Supplies LLBLGen field descriptors for the JournalTransaction entity. The System import serves
 * the two DateTime fields, and the enums import serves the SourceJournalTypes-typed JournalType.
 */
using System;
using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Huxley.API.Enums;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class JournalTransactionFields
    {
        public static EntityField2 RecordId => new EntityField2("RecordId", "JournalTransaction", typeof(int));
        public static EntityField2 BusinessEventId => new EntityField2("BusinessEventId", "JournalTransaction", typeof(int));
        /// <summary>
        /// DateOccurred and DatePosted are distinct DateTime columns, so a date-range filter must
        /// choose which one it applies to.
        /// </summary>
        public static EntityField2 DateOccurred => new EntityField2("DateOccurred", "JournalTransaction", typeof(DateTime));
        public static EntityField2 DatePosted => new EntityField2("DatePosted", "JournalTransaction", typeof(DateTime));
        /// <summary>
        /// This field is typed as the SourceJournalTypes enum, so filters should pass members of
        /// that enum.
        /// </summary>
        public static EntityField2 JournalType => new EntityField2("JournalType", "JournalTransaction", typeof(SourceJournalTypes));
        public static EntityField2 UserId => new EntityField2("UserId", "JournalTransaction", typeof(int));
        public static EntityField2 Is13Period => new EntityField2("Is13Period", "JournalTransaction", typeof(bool));
        public static EntityField2 Memo => new EntityField2("Memo", "JournalTransaction", typeof(string));
    }
}
