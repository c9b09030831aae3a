/*
 * Maps a PanelType to a new log parser instance on each call: Pe12, Pe24, Pe48 and Pe88 share
 * LogParserEight, Pe168 gets LogParserNine and Pe640 gets LogParserSixteen.
 */
using System;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Formatters;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.Logging
{
    public static class LogParserFactory
    {
        public static ILogParser GetLogParser(PanelType panelType)
        {
            switch (panelType)
            {
                case PanelType.Pe12:
                case PanelType.Pe24:
                case PanelType.Pe48:
                case PanelType.Pe88:
                    return new LogParserEight();
                case PanelType.Pe168:
                    return new LogParserNine();
                case PanelType.Pe640:
                    return new LogParserSixteen();
                default:
                    // Any other value, including an undefined cast to PanelType, throws instead of
                    // returning null.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
