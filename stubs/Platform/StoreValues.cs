// Part of the platform stand-in: value conversion, comparison and where-clause matching used by
// the in-memory store in ClientServerConnection. Not the real thing.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using SoftwareHouse.CrossFire.Common.DataServiceLayer;

namespace SoftwareHouse.CrossFire.Common.ClientInterfaceLayer
{
    internal static class StoreValues
    {
        private static readonly ConcurrentDictionary<Type, Dictionary<string, KeyValuePair<Type, PersistentPropertyAttribute>>> Properties =
            new ConcurrentDictionary<Type, Dictionary<string, KeyValuePair<Type, PersistentPropertyAttribute>>>();

        private static readonly Regex And = new Regex(@"\s+and\s+", RegexOptions.IgnoreCase);

        private static readonly Regex Term = new Regex(@"^\s*(?:\w+\.)?(\w+)\s*=\s*\?\s*$");

        /// <summary>The stored properties of a class: name → (property type, attribute).</summary>
        internal static Dictionary<string, KeyValuePair<Type, PersistentPropertyAttribute>> PersistentProperties(Type type)
        {
            return Properties.GetOrAdd(type, t =>
            {
                var result = new Dictionary<string, KeyValuePair<Type, PersistentPropertyAttribute>>(StringComparer.OrdinalIgnoreCase);
                foreach (var property in t.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    var attribute = property.GetCustomAttribute<PersistentPropertyAttribute>();
                    if (attribute != null)
                    {
                        result[attribute.Name] = new KeyValuePair<Type, PersistentPropertyAttribute>(property.PropertyType, attribute);
                    }
                }

                return result;
            });
        }

        /// <summary>Converts a value to the type of the named stored property (an int to an enum, 0 to false …).</summary>
        internal static object ToPropertyType(Type classType, string name, object value)
        {
            KeyValuePair<Type, PersistentPropertyAttribute> property;
            if (value == null || !PersistentProperties(classType).TryGetValue(name, out property))
            {
                return value;
            }

            var target = property.Key;
            if (target.IsInstanceOfType(value))
            {
                return value;
            }

            if (target.IsEnum)
            {
                return value is string
                    ? Enum.Parse(target, (string)value, true)
                    : Enum.ToObject(target, Convert.ChangeType(value, Enum.GetUnderlyingType(target), CultureInfo.InvariantCulture));
            }

            if (target == typeof(Guid) && value is string)
            {
                return new Guid((string)value);
            }

            return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Compares two stored values as a database would: numbers, enums and bools by number,
        /// strings in any case (when ignoreCase), arrays by content.
        /// </summary>
        internal static bool SameValue(object a, object b, bool ignoreCase)
        {
            if (a == null || b == null)
            {
                return a == null && b == null;
            }

            if (IsNumber(a) && IsNumber(b))
            {
                return Convert.ToDecimal(a, CultureInfo.InvariantCulture) == Convert.ToDecimal(b, CultureInfo.InvariantCulture);
            }

            if (a is string || b is string)
            {
                return string.Equals(
                    Convert.ToString(a, CultureInfo.InvariantCulture),
                    Convert.ToString(b, CultureInfo.InvariantCulture),
                    ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
            }

            if (a is Array || b is Array)
            {
                return StructuralComparisons.StructuralEqualityComparer.Equals(a, b);
            }

            return a.Equals(b);
        }

        /// <summary>
        /// Builds the test for a where clause: "Prop = ?" terms joined by "and" (any case, an
        /// optional "Class." prefix), one argument per "?"; null or empty matches everything.
        /// </summary>
        internal static Func<DataServiceObject, bool> Where(string whereClause, object[] args)
        {
            args = args ?? new object[0];
            if (string.IsNullOrWhiteSpace(whereClause))
            {
                return o => true;
            }

            var names = And.Split(whereClause.Trim()).Select(term =>
            {
                var match = Term.Match(term);
                if (!match.Success)
                {
                    throw new DataServiceException("Where clause not understood: " + whereClause);
                }

                return match.Groups[1].Value;
            }).ToArray();

            if (names.Length != args.Length)
            {
                throw new ArgumentException(string.Format("Where clause '{0}' takes {1} arguments, {2} given", whereClause, names.Length, args.Length));
            }

            return o => names.Select((name, i) => SameValue(o[name], args[i], true)).All(same => same);
        }

        private static bool IsNumber(object value)
        {
            return value is Enum || value is bool || value is byte || value is sbyte || value is short || value is ushort
                || value is int || value is uint || value is long || value is ulong || value is float || value is double || value is decimal;
        }
    }
}
