/*
 * Supplies LLBLGen field descriptors for JobAccountHistory. Rows are identified by JobId,
 * AccountId, Year and Month and hold decimal balances.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class JobAccountHistoryFields
    {
        public static EntityField2 JobId => new EntityField2("JobId", "JobAccountHistory", typeof(int));
        public static EntityField2 AccountId => new EntityField2("AccountId", "JobAccountHistory", typeof(int));
        public static EntityField2 Year => new EntityField2("Year", "JobAccountHistory", typeof(int));
        public static EntityField2 Month => new EntityField2("Month", "JobAccountHistory", typeof(int));
        public static EntityField2 Balance => new EntityField2("Balance", "JobAccountHistory", typeof(decimal));
        /// <summary>
        /// Balance13Period is a separate decimal column from Balance. A query must select it
        /// explicitly, because nothing here derives one from the other.
        /// </summary>
        public static EntityField2 Balance13Period => new EntityField2("Balance13Period", "JobAccountHistory", typeof(decimal));
    }
}
