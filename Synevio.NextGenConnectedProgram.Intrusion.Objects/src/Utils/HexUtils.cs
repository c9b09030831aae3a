using System;
using System.Text;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils
{
    public static class HexUtils
    {
        /// <summary>
        /// Turns hex text ("0A1b", two digits a byte) into bytes; null or empty gives an empty
        /// array. Throws FormatException for an odd length or a character that is not hex.
        /// </summary>
        public static byte[] StringToByteArray(string hex)
        {
            if (string.IsNullOrEmpty(hex))
            {
                return new byte[0];
            }

            if (hex.Length % 2 != 0 || !AllHexInString(hex))
            {
                throw new FormatException(string.Format("'{0}' is not an even count of hex digits", hex));
            }

            var bytes = new byte[hex.Length / 2];
            for (var i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }

            return bytes;
        }

        /// <summary>
        /// Bytes as upper-case hex text without separators, the inverse of StringToByteArray.
        /// </summary>
        public static string ByteArrayToString(byte[] bytes)
        {
            var sb = new StringBuilder(bytes.Length * 2);
            foreach (var b in bytes)
            {
                sb.Append(b.ToString("X2"));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Each byte as eight binary digits, most significant bit first: { 0x0A, 0x80 } gives
        /// "0000101010000000".
        /// </summary>
        public static string BytesToBinaryString(byte[] bytes)
        {
            var sb = new StringBuilder(bytes.Length * 8);
            foreach (var b in bytes)
            {
                sb.Append(Convert.ToString(b, 2).PadLeft(8, '0'));
            }

            return sb.ToString();
        }

        /// <summary>
        /// True when every character is a hex digit (either case).
        /// </summary>
        public static bool AllHexInString(string text)
        {
            if (text == null)
            {
                return false;
            }

            foreach (var c in text)
            {
                if (!Uri.IsHexDigit(c))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
