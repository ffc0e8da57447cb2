// Replacement of the ORM runtime, written for this project from its calls (see README): the choices
// of a prefetch path.
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace SD.LLBLGen.Pro.QuerySpec
{
    public static class PrefetchPathExtensionMethods
    {
        /// <summary>
        /// The fields to fill; every column is read here, so the path is returned as it is.
        /// </summary>
        public static IPrefetchPathElement2 WithInclusions(this IPrefetchPathElement2 path, params IEntityFieldCore[] fields)
        {
            return path;
        }

        public static IPrefetchPathElement2 WithFilter(this IPrefetchPathElement2 path, IPredicate filter)
        {
            return ((PrefetchPathElement2)path).WithFilter(filter);
        }
    }
}
