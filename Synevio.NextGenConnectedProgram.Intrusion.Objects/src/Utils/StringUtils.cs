using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils.Extensions;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils
{
    public static class StringUtils
    {
        /// <summary>
        /// Copies length bytes of data starting at index.
        /// </summary>
        public static byte[] SubArray(byte[] data, int index, int length)
        {
            return data.SubArray(index, length);
        }
    }
}
