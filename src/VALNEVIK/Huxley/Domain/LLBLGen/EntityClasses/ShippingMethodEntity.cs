/*
 * ShippingMethod entity whose Relations property creates a fresh ShippingMethodRelations object
 * every time it is read.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.RelationClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses
{
    public class ShippingMethodEntity : EntityBase2
    {
        public static ShippingMethodRelations Relations => new ShippingMethodRelations();
    }
}
