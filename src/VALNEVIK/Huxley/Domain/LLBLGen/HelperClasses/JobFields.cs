/*
 * Supplies LLBLGen field descriptors for the Job entity. The System import is there for the
 * DateTime-typed date fields. Each property constructs a new EntityField2 per access.
 */
using System;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class JobFields
    {
        public static EntityField2 RecordId => new EntityField2("RecordId", "Job", typeof(int));
        public static EntityField2 Identifier => new EntityField2("Identifier", "Job", typeof(string));
        public static EntityField2 Name => new EntityField2("Name", "Job", typeof(string));
        public static EntityField2 Description => new EntityField2("Description", "Job", typeof(string));
        public static EntityField2 Contact => new EntityField2("Contact", "Job", typeof(string));
        public static EntityField2 Manager => new EntityField2("Manager", "Job", typeof(string));
        /// <summary>
        /// This field is typed as double rather than decimal, unlike the money fields elsewhere, so
        /// comparison values should be doubles.
        /// </summary>
        public static EntityField2 PercentCompleted => new EntityField2("PercentCompleted", "Job", typeof(double));
        public static EntityField2 StartDate => new EntityField2("StartDate", "Job", typeof(DateTime));
        public static EntityField2 FinishDate => new EntityField2("FinishDate", "Job", typeof(DateTime));
        public static EntityField2 IsTrackingReimbursements => new EntityField2("IsTrackingReimbursements", "Job", typeof(bool));
        /// <summary>
        /// These are bool flags, so predicates compare them with true or false.
        /// </summary>
        public static EntityField2 IsHeader => new EntityField2("IsHeader", "Job", typeof(bool));
        public static EntityField2 IsVisible => new EntityField2("IsVisible", "Job", typeof(bool));
        /// <summary>
        /// ParentJobId is an int field. Relating it to JobFields.RecordId in a relation lets a
        /// query join Job to itself.
        /// </summary>
        public static EntityField2 ParentJobId => new EntityField2("ParentJobId", "Job", typeof(int));
        public static EntityField2 LinkedCustomerId => new EntityField2("LinkedCustomerId", "Job", typeof(int));
    }
}
