/*
 * Entity holding one short-typed setting, GstreportingFreq, on top of EntityBase2.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses
{
    public class BaslinkOptionEntity : EntityBase2
    {
        public short GstreportingFreq { get; set; }
    }
}
