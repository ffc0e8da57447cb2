/*
 * Licence entity carrying a single int setting, ComplianceRegion, over EntityBase2.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses
{
    public class LicenceEntity : EntityBase2
    {
        public int ComplianceRegion { get; set; }
    }
}
