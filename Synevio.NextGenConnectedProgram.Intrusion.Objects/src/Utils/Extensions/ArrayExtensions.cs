using System;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils.Extensions
{
    public static class ArrayExtensions
    {
        /// <summary>
        /// Copies length items starting at index; throws when the range passes the end.
        /// </summary>
        public static T[] SubArray<T>(this T[] data, int index, int length)
        {
            var result = new T[length];
            Array.Copy(data, index, result, 0, length);
            return result;
        }
    }
}
