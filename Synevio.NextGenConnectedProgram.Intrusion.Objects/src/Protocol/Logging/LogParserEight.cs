using Synevio.NextGenConnectedProgram.Intrusion.Objects.Formatters;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.Logging
{
    /// <summary>
    /// 8-byte log events of the up-to-88-zone panels: event type, group type, parameter,
    /// one area byte, four time bytes.
    /// </summary>
    public class LogParserEight : ILogParser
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
            return StringUtils.SubArray(data, 3, 1);
        }

        public byte[] GetDateTimeBytes(byte[] data)
        {
            return StringUtils.SubArray(data, 4, 4);
        }
    }
}
