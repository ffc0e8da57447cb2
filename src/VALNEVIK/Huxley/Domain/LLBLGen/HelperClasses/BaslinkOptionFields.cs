/*
 * Single field descriptor, GstreportingFreq typed short, matching the short property on
 * BaslinkOptionEntity.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class BaslinkOptionFields
    {
        public static EntityField2 GstreportingFreq => new EntityField2("GstreportingFreq", "BaslinkOption", typeof(short));
    }
}
