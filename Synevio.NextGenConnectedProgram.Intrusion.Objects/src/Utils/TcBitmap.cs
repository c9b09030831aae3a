/*
 * Bit and word conversions of the panel protocol. Words travel low byte first, as the panel's
 * area delays do (read with BitConverter.ToInt16). Area maps are bitmaps of AreaByteSize bytes
 * for the panel type, area 1 in bit 0 of the first byte, area 9 in bit 0 of the second.
 */
using System;
using System.Collections.Generic;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils
{
    public static class TcBitmap
    {
        /// <summary>
        /// A 16-bit word, low byte first: 0x1234 gives { 0x34, 0x12 }. Throws OverflowException
        /// outside 0 to 65535.
        /// </summary>
        public static byte[] GetWordFromInt(int value)
        {
            var word = Convert.ToUInt16(value);
            return new[] { (byte)(word & 0xFF), (byte)(word >> 8) };
        }

        /// <summary>
        /// The zone number as the panel takes it in commands: one byte up to 255, a word
        /// (low byte first) above, so a 640-zone panel still gets its high zones.
        /// </summary>
        public static byte[] GetZoneNumberFromInt(int zoneNumber)
        {
            return zoneNumber <= byte.MaxValue ? new[] { Convert.ToByte(zoneNumber) } : GetWordFromInt(zoneNumber);
        }

        /// <summary>
        /// Reads a little-endian number back from up to four bytes: { 0x34, 0x12 } gives 0x1234.
        /// </summary>
        public static int GetIntFromByteArray(byte[] bytes)
        {
            if (bytes.Length > 4)
            {
                throw new ArgumentException("At most four bytes fit an int", "bytes");
            }

            var value = 0;
            for (var i = bytes.Length - 1; i >= 0; i--)
            {
                value = (value << 8) | bytes[i];
            }

            return value;
        }

        /// <summary>
        /// A new array with every bit flipped.
        /// </summary>
        public static byte[] InvertBytes(byte[] bytes)
        {
            var inverted = new byte[bytes.Length];
            for (var i = 0; i < bytes.Length; i++)
            {
                inverted[i] = (byte)~bytes[i];
            }

            return inverted;
        }

        /// <summary>
        /// True when bit number bit (0 = least significant) of value is set.
        /// </summary>
        public static bool IsBitSet(byte value, int bit)
        {
            return (value & (1 << bit)) != 0;
        }

        /// <summary>
        /// The area map of the panel type with only the given area (1-based) set. Throws
        /// ArgumentOutOfRangeException for an area the panel type does not have.
        /// </summary>
        public static byte[] GetAreaMapFromInt(int areaNumber, PanelType panelType)
        {
            if (areaNumber < 1 || areaNumber > SynevioDictionaries.AreaCountCapacity[panelType])
            {
                throw new ArgumentOutOfRangeException("areaNumber", areaNumber, string.Format("{0} has no such area", panelType));
            }

            var map = new byte[SynevioDictionaries.AreaByteSize[panelType]];
            map[(areaNumber - 1) / 8] |= (byte)(1 << ((areaNumber - 1) % 8));
            return map;
        }

        /// <summary>
        /// The areas set in an area map as a list of numbers: { 0x05, 0x01 } gives "1,3,9", an
        /// empty map gives "-".
        /// </summary>
        public static string GetAreaMapReadable(byte[] areaMap)
        {
            var areas = new List<string>();
            if (areaMap != null)
            {
                for (var i = 0; i < areaMap.Length * 8; i++)
                {
                    if (IsBitSet(areaMap[i / 8], i % 8))
                    {
                        areas.Add((i + 1).ToString());
                    }
                }
            }

            return areas.Count == 0 ? "-" : string.Join(",", areas);
        }
    }
}
