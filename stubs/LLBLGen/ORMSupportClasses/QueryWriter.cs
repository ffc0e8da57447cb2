// Replacement of the ORM runtime, written for this project from its calls (see README): collects the
// values of one statement as parameters while its parts write their SQL.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace SD.LLBLGen.Pro.ORMSupportClasses
{
    internal sealed class QueryWriter
    {
        public List<object> Parameters { get; } = new List<object>();

        /// <summary>
        /// A query part writes its own SQL; any other value becomes a parameter.
        /// </summary>
        public string Write(object part)
        {
            return part is ISqlFragment fragment ? fragment.ToSql(this) : AddParameter(part);
        }

        public string AddParameter(object value)
        {
            Parameters.Add(ToDbValue(value));
            return "@p" + (Parameters.Count - 1);
        }

        /// <summary>
        /// Enums and flags are stored as integers, dates as text, money as a number.
        /// </summary>
        private static object ToDbValue(object value)
        {
            switch (value)
            {
                case null:
                    return DBNull.Value;
                case Enum e:
                    return Convert.ToInt64(e, CultureInfo.InvariantCulture);
                case bool b:
                    return b ? 1L : 0L;
                case DateTime d:
                    return d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                case decimal m:
                    return (double)m;
                default:
                    return value;
            }
        }

        public static string Quote(string name)
        {
            return "\"" + name + "\"";
        }
    }
}
