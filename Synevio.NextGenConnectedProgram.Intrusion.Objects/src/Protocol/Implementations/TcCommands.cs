/*
 * Builds outgoing command packets that change panel state: zone omit, area arm, disarm and reset,
 * key presses, outputs and event-message selection. Each method creates a Command-type TcPacket
 * and writes the command code into a fresh PacketBuffer. It then appends its arguments in fixed
 * positional order and sets PayLoad to the trimmed copy from GetData. Nothing is sent here; the
 * caller gets the packet back.
 */
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.Implementations
{
    public static class TcCommands
    {
        /// <summary>
        /// The zone number goes through TcBitmap.GetZoneNumberFromInt, the same encoding UnOmitZone
        /// and the non-Pe640 branch of TcSync.GetZoneState use.
        /// </summary>
        public static TcPacket OmitZone(int zoneNumber)
        {
            var omitPacket = new TcPacket(PacketType.Command);
            var buffer = PacketBuffer.New();
            buffer.Add(Command.OmitZone);
            buffer.Add(TcBitmap.GetZoneNumberFromInt(zoneNumber));
            omitPacket.PayLoad = buffer.GetData();

            return omitPacket;
        }

        public static TcPacket UnOmitZone(int zoneNumber)
        {
            var packet = new TcPacket(PacketType.Command);
            var buffer = PacketBuffer.New();
            buffer.Add(Command.UnOmitZone);
            buffer.Add(TcBitmap.GetZoneNumberFromInt(zoneNumber));
            packet.PayLoad = buffer.GetData();

            return packet; 
        }

        /// <summary>
        /// armType is one byte, and areaMap is copied as given with no length check. Command, type
        /// and map together must fit the 255-byte default buffer.
        /// </summary>
        public static TcPacket ArmArea(byte armType, byte[] areaMap)
        {
            TcPacket armPacket = new TcPacket(PacketType.Command);
            var buffer = PacketBuffer.New();
            buffer.Add(Command.ArmAreas);
            buffer.Add(armType);
            buffer.Add(areaMap);
            armPacket.PayLoad = buffer.GetData();
            
            return armPacket;
        }

        /// <summary>
        /// The payload is the command code followed directly by the area bitmap, with no mode byte,
        /// unlike ArmArea.
        /// </summary>
        public static TcPacket DisarmArea(byte[] areaMap)
        {
            TcPacket disarmPacket = new TcPacket(PacketType.Command);
            var buffer = PacketBuffer.New();
            buffer.Add(Command.DisarmAreas);
            buffer.Add(areaMap);
            disarmPacket.PayLoad = buffer.GetData();

            return disarmPacket;
        }

        /// <summary>
        /// Same layout as DisarmArea, with the reset command code.
        /// </summary>
        public static TcPacket ResetArea(byte[] areaMap)
        {
            TcPacket resetPacket = new TcPacket(PacketType.Command);
            var buffer = PacketBuffer.New();
            buffer.Add(Command.ResetAreas);
            buffer.Add(areaMap);
            resetPacket.PayLoad = buffer.GetData();

            return resetPacket;
        }

        /// <summary>
        /// Builds the same payload as TcSync.SendKeypress.
        /// </summary>
        public static TcPacket SendKeyPress(byte keypress)
        {
            var packet = new TcPacket(PacketType.Command);
            var buffer = PacketBuffer.New();
            buffer.Add(Command.SendKeyPress);
            buffer.Add(keypress);
            packet.PayLoad = buffer.GetData();

            return packet;
        }

        /// <summary>
        /// Four bytes follow the command: PC outputs, their mask, X outputs, their mask. They carry
        /// no tags, so only their position distinguishes them.
        /// </summary>
        public static TcPacket SetPcXOutputs(byte pcOutputs, byte pcMask, byte xOutputs, byte xMask)
        {
            var packet = new TcPacket(PacketType.Command);
            var buffer = PacketBuffer.New();
            buffer.Add(Command.SetPcX10Outputs);
            buffer.Add(pcOutputs);
            buffer.Add(pcMask);
            buffer.Add(xOutputs);
            buffer.Add(xMask);
            packet.PayLoad = buffer.GetData();
            return packet;
        }

        /// <summary>
        /// Outputs, state and mask are written as three single bytes in that order.
        /// </summary>
        public static TcPacket SetOutputState(byte outputs, byte state, byte mask)
        {
            var packet = new TcPacket(PacketType.Command);
            var buffer = PacketBuffer.New();
            buffer.Add(Command.SetOutputState);
            buffer.Add(outputs);
            buffer.Add(state);
            buffer.Add(mask);
            packet.PayLoad = buffer.GetData();

            return packet;
        }

        /// <summary>
        /// bitMap is appended unchanged after the command code.
        /// </summary>
        public static TcPacket SetEventMessages(byte[] bitMap)
        {
            var setEventMessagesPacket = new TcPacket(PacketType.Command);

            var buffer = PacketBuffer.New();
            buffer.Add(Command.SetEventMessages);
            buffer.Add(bitMap);
            setEventMessagesPacket.PayLoad = buffer.GetData();

            return setEventMessagesPacket;

        }
    }
}
