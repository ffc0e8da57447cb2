// Replacement of the BrightSword.SwissKnife utility library, written for this project from its calls (see README).
using System;

namespace BrightSword.SwissKnife
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// The function of the object, or the default value when the object is null.
        /// </summary>
        public static TResult Maybe<T, TResult>(this T value, Func<T, TResult> function, TResult defaultValue) where T : class
        {
            return value == null ? defaultValue : function(value);
        }
    }
}
