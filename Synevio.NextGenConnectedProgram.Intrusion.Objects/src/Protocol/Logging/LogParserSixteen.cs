using Synevio.NextGenConnectedProgram.Intrusion.Objects.Formatters;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.Logging
{
    /// <summary>
    /// 16-byte log events of the 640-zone panel: event type, group type, a parameter word (low
    /// byte first, zones past 255), eight area bytes (64 areas), four time bytes.
    /// </summary>
    public class LogParserSixteen : ILogParser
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
            return TcBitmap.GetIntFromByteArray(StringUtils.SubArray(data, 2, 2));
        }

        public byte[] GetPartitionBytes(byte[] data)
        {
            return StringUtils.SubArray(data, 4, 8);
        }

        public byte[] GetDateTimeBytes(byte[] data)
        {
            return StringUtils.SubArray(data, 12, 4);
        }
    }
}
