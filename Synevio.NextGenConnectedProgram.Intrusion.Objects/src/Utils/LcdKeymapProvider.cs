/*
 * Turns the bytes of the panel's LCD character set into text. The printable ASCII range maps to
 * itself and 0xA0 to 0xFF to Latin-1; a 0x00 ends the text (fields are zero-padded), and every
 * other control or unprintable byte shows as a space. The result is trimmed, so space-padded
 * fields come back bare.
 */
using System;
using System.Text;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils
{
    public static class LcdKeymapProvider
    {
        private const char Terminator = '\0';
        private static readonly char[] Keymap = BuildKeymap();

        /// <summary>
        /// The text in data from start for up to length bytes; a field cut short by the end of
        /// data is read as far as it goes, and a start past the end gives "".
        /// </summary>
        public static string GetLcdText(byte[] data, int start, int length)
        {
            if (data == null || start < 0 || length <= 0 || start >= data.Length)
            {
                return string.Empty;
            }

            var end = Math.Min(data.Length, start + length);
            var sb = new StringBuilder(end - start);
            for (var i = start; i < end; i++)
            {
                var c = Keymap[data[i]];
                if (c == Terminator)
                {
                    break;
                }

                sb.Append(c);
            }

            return sb.ToString().Trim();
        }

        private static char[] BuildKeymap()
        {
            var map = new char[256];
            for (var i = 0; i < map.Length; i++)
            {
                if (i == 0)
                {
                    map[i] = Terminator;
                }
                else if ((i >= 0x20 && i < 0x7F) || i >= 0xA0)
                {
                    map[i] = (char)i;
                }
                else
                {
                    map[i] = ' ';
                }
            }

            return map;
        }
    }
}
