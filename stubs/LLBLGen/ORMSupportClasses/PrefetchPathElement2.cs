// Replacement of the ORM runtime, written for this project from its calls (see README): the related
// entities that a fetch of an entity also reads, and the property of the entity that holds them.
using System;

namespace SD.LLBLGen.Pro.ORMSupportClasses
{
    public interface IPrefetchPathElement2
    {
    }

    public sealed class PrefetchPathElement2 : IPrefetchPathElement2
    {
        /// <summary>
        /// The entities of the related type whose related field equals the fetched entity's own
        /// field; a collection property takes them all, another property the first.
        /// </summary>
        public PrefetchPathElement2(string propertyName, Type relatedEntityType, EntityField2 ownField, EntityField2 relatedField)
        {
            PropertyName = propertyName;
            RelatedEntityType = relatedEntityType;
            OwnField = ownField;
            RelatedField = relatedField;
        }

        internal string PropertyName { get; }
        internal Type RelatedEntityType { get; }
        internal EntityField2 OwnField { get; }
        internal EntityField2 RelatedField { get; }

        /// <summary>
        /// The related rows that the filter keeps; null keeps all.
        /// </summary>
        internal IPredicate Filter { get; private set; }

        internal PrefetchPathElement2 WithFilter(IPredicate filter)
        {
            var copy = (PrefetchPathElement2)MemberwiseClone();
            copy.Filter = filter;
            return copy;
        }
    }
}
