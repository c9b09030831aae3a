// Stand-in for the platform's object key and core values: plain replacement, not the real thing.
using System;
using System.Data.SqlTypes;
using System.Linq;

namespace SoftwareHouse.CrossFire.Common.Core
{
    public interface IObject
    {
    }

    public static class PlatformValues
    {
        /// <summary>The earliest date a stored date column holds.</summary>
        public static readonly DateTime MinDate = SqlDateTime.MinValue.Value;
    }

    /// <summary>Identifies a stored object by its class and key values (Values[0] is the ObjectID).</summary>
    [Serializable]
    public sealed class ObjectKey
    {
        public ObjectKey(Type classType, params object[] values)
        {
            ClassType = classType;
            Values = values;
        }

        public Type ClassType { get; }

        public object[] Values { get; }

        public override bool Equals(object obj)
        {
            var other = obj as ObjectKey;
            return other != null && other.ClassType == ClassType
                && (Values ?? new object[0]).SequenceEqual(other.Values ?? new object[0]);
        }

        public override int GetHashCode()
        {
            var hash = ClassType == null ? 0 : ClassType.GetHashCode();
            foreach (var value in Values ?? new object[0])
            {
                hash = hash * 31 + (value == null ? 0 : value.GetHashCode());
            }

            return hash;
        }

        public override string ToString()
        {
            return string.Format("{0}:{1}", ClassType == null ? "" : ClassType.Name, string.Join(",", Values ?? new object[0]));
        }
    }
}
