using System;
using System.Collections.Generic;
using System.Reflection;

namespace VALNEVIK.ARLive.Dynamic
{
    public static class CopyExtensions
    {
        /// <summary>
        /// A new TTarget with the values of the source's properties that TInterface names; an
        /// interface target is an object made at run time that keeps its properties' values.
        /// </summary>
        public static TTarget Copy<TSource, TTarget, TInterface>(this TSource source) where TTarget : TInterface
        {
            var target = typeof(TTarget).IsInterface ? DispatchProxy.Create<TTarget, PropertyValues>() : Activator.CreateInstance<TTarget>();
            foreach (var property in typeof(TInterface).GetProperties())
            {
                var sourceProperty = typeof(TSource).GetProperty(property.Name);
                if (sourceProperty != null && property.CanWrite)
                {
                    property.SetValue(target, sourceProperty.GetValue(source));
                }
            }
            return target;
        }

        /// <summary>
        /// An interface's properties kept by name; one never set reads as its type's default.
        /// </summary>
        public class PropertyValues : DispatchProxy
        {
            private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                var name = targetMethod.Name.Substring(4);
                if (targetMethod.Name.StartsWith("set_"))
                {
                    _values[name] = args[0];
                    return null;
                }
                return _values.TryGetValue(name, out var value) || !targetMethod.ReturnType.IsValueType
                    ? value
                    : Activator.CreateInstance(targetMethod.ReturnType);
            }
        }
    }
}
