/*
 * Capacities and code names per panel type. A panel named "Elite N" has N zones; its areas fit
 * the area bitmaps it sends (AreaByteSize bytes, eight areas a byte), and its log events carry
 * such a bitmap too, which sets LogEventByteSize: type, group, parameter, areas, four time bytes.
 * The code dictionaries cover every byte value, so a code without a name reads "... 0xNN"
 * instead of failing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.Logging;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils
{
    /// <summary>
    /// All tables are filled once, on first use of the class; the code tables hold a name for each
    /// key from 0 to 255, so a lookup of a byte code never fails.
    /// </summary>
    public static class SynevioDictionaries
    {
        /// <summary>
        /// The capacity tables list the same six panel types; any other PanelType value makes their
        /// indexer throw KeyNotFoundException.
        /// </summary>
        public static readonly IReadOnlyDictionary<PanelType, int> ZoneCountCapacity = new Dictionary<PanelType, int>
        {
            { PanelType.Pe12, 12 },
            { PanelType.Pe24, 24 },
            { PanelType.Pe48, 48 },
            { PanelType.Pe88, 88 },
            { PanelType.Pe168, 168 },
            { PanelType.Pe640, 640 }
        };

        /// <summary>
        /// TcBitmap.GetAreaMapFromInt rejects an area above this count; Pe12 and Pe24 use only 2
        /// and 4 of their eight map bits.
        /// </summary>
        public static readonly IReadOnlyDictionary<PanelType, int> AreaCountCapacity = new Dictionary<PanelType, int>
        {
            { PanelType.Pe12, 2 },
            { PanelType.Pe24, 4 },
            { PanelType.Pe48, 8 },
            { PanelType.Pe88, 8 },
            { PanelType.Pe168, 16 },
            { PanelType.Pe640, 64 }
        };

        /// <summary>
        /// Areas divided by eight, rounded up: 16 areas need 2 bytes and 64 need 8, the counts
        /// LogParserNine and LogParserSixteen read.
        /// </summary>
        public static readonly IReadOnlyDictionary<PanelType, int> AreaByteSize = new Dictionary<PanelType, int>
        {
            { PanelType.Pe12, 1 },
            { PanelType.Pe24, 1 },
            { PanelType.Pe48, 1 },
            { PanelType.Pe88, 1 },
            { PanelType.Pe168, 2 },
            { PanelType.Pe640, 8 }
        };

        /// <summary>
        /// Number of events the panel's log holds before it wraps to index 0.
        /// </summary>
        public static readonly IReadOnlyDictionary<PanelType, int> LogMemorySize = new Dictionary<PanelType, int>
        {
            { PanelType.Pe12, 500 },
            { PanelType.Pe24, 500 },
            { PanelType.Pe48, 1000 },
            { PanelType.Pe88, 1000 },
            { PanelType.Pe168, 1000 },
            { PanelType.Pe640, 2000 }
        };

        /// <summary>
        /// Three code bytes, then the area bytes, then four time bytes: Pe168 gives 3 + 2 + 4 = 9;
        /// Pe640 has a two-byte parameter, so 4 + 8 + 4 = 16.
        /// </summary>
        public static readonly IReadOnlyDictionary<PanelType, int> LogEventByteSize = new Dictionary<PanelType, int>
        {
            { PanelType.Pe12, 8 },
            { PanelType.Pe24, 8 },
            { PanelType.Pe48, 8 },
            { PanelType.Pe88, 8 },
            { PanelType.Pe168, 9 },
            { PanelType.Pe640, 16 }
        };

        /// <summary>
        /// Event 0x0B reads "Area Armed", and 0x00, which has no member, reads "Event 0x00".
        /// </summary>
        public static readonly IReadOnlyDictionary<byte, string> LogEventTypeDictionary = BuildLogEventTypes();

        /// <summary>
        /// What the parameter of a log event refers to.
        /// </summary>
        public static readonly IReadOnlyDictionary<byte, string> LogGroupTypeDictionary = Complete(new Dictionary<byte, string>
        {
            { 0x00, "None" },
            { 0x01, "Zone" },
            { 0x02, "User" },
            { 0x03, "Keypad" },
            { 0x04, "Expander" },
            { 0x05, "Output" },
            { 0x06, "Area" },
            { 0x07, "Panel" },
            { 0x08, "Communicator" },
            { 0x09, "Remote" }
        }, "Group");

        /// <summary>
        /// Keyed by int, yet completed only from 0 to 255, so a zone type outside that range has no
        /// entry.
        /// </summary>
        public static readonly IReadOnlyDictionary<int, string> ZoneTypeDictionary = CompleteZoneTypes(new Dictionary<int, string>
        {
            { 0, "Not Used" },
            { 1, "Entry/Exit 1" },
            { 2, "Entry/Exit 2" },
            { 3, "Guard" },
            { 4, "Guard Access" },
            { 5, "24Hr Audible" },
            { 6, "24Hr Silent" },
            { 7, "PA Audible" },
            { 8, "PA Silent" },
            { 9, "Fire" },
            { 10, "Medical" },
            { 11, "24Hr Gas" },
            { 12, "Auxiliary" },
            { 13, "Tamper" },
            { 14, "Exit Terminator" },
            { 15, "Keyswitch Momentary" },
            { 16, "Keyswitch Latched" },
            { 17, "Security" },
            { 18, "Omit Key" },
            { 19, "Custom" },
            { 20, "Confirmed PA Audible" },
            { 21, "Confirmed PA Silent" }
        });

        private static Dictionary<byte, string> BuildLogEventTypes()
        {
            var names = new Dictionary<byte, string>();
            // Every member gets its split name here before Complete fills the remaining codes, so
            // a member's name is never replaced by the generic one.
            foreach (PanelLogEventType type in Enum.GetValues(typeof(PanelLogEventType)))
            {
                names[(byte)type] = SplitWords(type.ToString());
            }

            return Complete(names, "Event");
        }

        /// <summary>
        /// Adds a name for each byte code missing from names and returns the same dictionary; given
        /// names keep their text, and with unnamed "Group", code 0x0A becomes "Group 0x0A".
        /// </summary>
        private static Dictionary<byte, string> Complete(Dictionary<byte, string> names, string unnamed)
        {
            // The counter is an int so the loop can stop after 255; a byte counter would wrap from
            // 255 to 0 and never end.
            for (var code = 0; code <= byte.MaxValue; code++)
            {
                if (!names.ContainsKey((byte)code))
                {
                    names[(byte)code] = string.Format("{0} 0x{1:X2}", unnamed, code);
                }
            }

            return names;
        }

        /// <summary>
        /// The same filling as Complete, for int keys, with the code in decimal: code 30 becomes
        /// "Zone Type 30".
        /// </summary>
        private static Dictionary<int, string> CompleteZoneTypes(Dictionary<int, string> names)
        {
            for (var code = 0; code <= byte.MaxValue; code++)
            {
                if (!names.ContainsKey(code))
                {
                    names[code] = string.Format("Zone Type {0}", code);
                }
            }

            return names;
        }

        /// <summary>
        /// Puts a space before each upper-case letter except the first: "AreaPartArmed" gives "Area
        /// Part Armed", and two capitals in a row are split apart too.
        /// </summary>
        private static string SplitWords(string pascalCase)
        {
            var sb = new StringBuilder(pascalCase.Length + 4);
            for (var i = 0; i < pascalCase.Length; i++)
            {
                if (i > 0 && char.IsUpper(pascalCase[i]))
                {
                    sb.Append(' ');
                }

                sb.Append(pascalCase[i]);
            }

            return sb.ToString();
        }
    }
}
