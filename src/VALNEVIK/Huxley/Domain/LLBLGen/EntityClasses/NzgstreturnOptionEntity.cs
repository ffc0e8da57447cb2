/*
 * Entity with one int setting, ReportingFrequency, on top of EntityBase2.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses
{
    public class NzgstreturnOptionEntity : EntityBase2
    {
        public int ReportingFrequency { get; set; }
    }
}
