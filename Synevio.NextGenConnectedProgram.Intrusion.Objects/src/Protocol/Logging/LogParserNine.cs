using Synevio.NextGenConnectedProgram.Intrusion.Objects.Formatters;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.Logging
{
    /// <summary>
    /// 9-byte log events of the 168-zone panel: event type, group type, parameter, two area
    /// bytes (16 areas), four time bytes.
    /// </summary>
    public class LogParserNine : ILogParser
    {
        public byte GetEventType(byte[] data)
        {
            return data[0];
        }

        public byte GetGroupType(byte[] data)
        {
            return data[1];
        }

        public int GetParameter(byte[] data)
        {
            return data[2];
        }

        public byte[] GetPartitionBytes(byte[] data)
        {
            return StringUtils.SubArray(data, 3, 2);
        }

        public byte[] GetDateTimeBytes(byte[] data)
        {
            return StringUtils.SubArray(data, 5, 4);
        }
    }
}
