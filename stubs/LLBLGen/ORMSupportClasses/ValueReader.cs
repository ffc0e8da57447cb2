// Replacement of the ORM runtime, written for this project from its calls (see README): turns a value
// read from SQLite into the type that the project asks for.
using System;
using System.Globalization;

namespace SD.LLBLGen.Pro.ORMSupportClasses
{
    internal static class ValueReader
    {
        public static object Read(object value, Type type)
        {
            var target = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null || value is DBNull)
            {
                return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
            }
            if (target.IsInstanceOfType(value))
            {
                return value;
            }
            if (target.IsEnum)
            {
                return Enum.ToObject(target, Convert.ToInt64(value, CultureInfo.InvariantCulture));
            }
            if (target == typeof(bool))
            {
                return Convert.ToInt64(value, CultureInfo.InvariantCulture) != 0;
            }
            if (target == typeof(decimal))
            {
                // Through the double, so that 0.1 + 0.2 reads 0.3.
                return Convert.ToDecimal(Convert.ToDouble(value, CultureInfo.InvariantCulture));
            }
            if (target == typeof(Guid))
            {
                return Guid.Parse(Convert.ToString(value, CultureInfo.InvariantCulture));
            }
            if (target == typeof(DateTime))
            {
                return DateTime.Parse(Convert.ToString(value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            }
            return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
        }
    }
}
