/*
 * Builds the command packets for reading the panel's event log: the current log pointer, a run of
 * raw events, or one text event. Log positions are encoded as a word by TcBitmap.GetWordFromInt,
 * and TcLogManager calls these methods to split a range into requests.
 */
using Synevio.NextGenConnectedProgram.Intrusion.Objects.SecurityObjects;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.Implementations
{
    public class TcLog
    {
       
        public static TcPacket GetLogPointer()
        {
            var packet = new TcPacket(PacketType.Command);
            var buffer = PacketBuffer.New();
            buffer.Add(Command.GetLogPointer);
            packet.PayLoad = buffer.GetData();
            return packet;
        }

        /// <summary>
        /// The event count follows the word-encoded start position; since it is a byte, one request
        /// covers at most 255 events.
        /// </summary>
        public static TcPacket GetRawLogEvent(int logNumber, byte numberOfEvents)
        {
            var packet = new TcPacket(PacketType.Command);
            var buffer = PacketBuffer.New();
            buffer.Add(Command.GetRawLogEvent);
            buffer.Add(TcBitmap.GetWordFromInt(logNumber));
            buffer.Add(numberOfEvents);
            packet.PayLoad = buffer.GetData();

            return packet;
        }

        /// <summary>
        /// Carries only the position, with no count.
        /// </summary>
        public static TcPacket GetTextLogEvent(int logNumber)
        {
            var packet = new TcPacket(PacketType.Command);
            var buffer = PacketBuffer.New();
            buffer.Add(Command.GetTextLogEvent);
            buffer.Add(TcBitmap.GetWordFromInt(logNumber));
            packet.PayLoad = buffer.GetData();

            return packet;
        }
    }
}
