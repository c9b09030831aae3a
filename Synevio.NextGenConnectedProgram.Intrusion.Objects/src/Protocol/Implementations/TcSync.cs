/*
 * Builds the command packets used to read and synchronise panel state, plus helpers that turn a
 * DateTime into the six bytes SetDateTime sends. Each method starts a TcPacket of type Command,
 * except GetControlPacket, which uses Control. It writes the code into a PacketBuffer, appends the
 * arguments and stores the GetData copy as the payload. Zone state and zone details requests
 * encode the zone per panel type: as a word for Pe640 panels, in the TcBitmap zone-number form
 * otherwise.
 */
using System;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.SecurityObjects;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.Implementations
{
    public static class TcSync
    {
        /// <summary>
        /// The code string is appended as ASCII bytes, one per character, straight after the Logon
        /// command; PacketFormatter leaves these bytes out of log text.
        /// </summary>
        public static TcPacket Logon(string udlCode)
        {
            var logonPacket = new TcPacket(PacketType.Command);
            var buffer = PacketBuffer.New();
            buffer.Add(Command.Logon);
            buffer.Add(udlCode);
            logonPacket.PayLoad = buffer.GetData();
            return logonPacket;
        }

        public static TcPacket GetZoneState(int startZone, byte count, PanelType type)
        {
            var getZoneStatePacket = new TcPacket(PacketType.Command);
            var buffer = PacketBuffer.New();
            buffer.Add(Command.GetZoneState);
            // The count byte after the zone caps one request at 255 zones.
            buffer.Add(type == PanelType.Pe640 ? TcBitmap.GetWordFromInt(startZone) : TcBitmap.GetZoneNumberFromInt(startZone));
            buffer.Add(count);
            getZoneStatePacket.PayLoad = buffer.GetData();
            return getZoneStatePacket;
        }

        public static TcPacket GetZoneDetails(int zoneNumber, PanelType type)
        {
            var getZoneDetailsPacket = new TcPacket(PacketType.Command);
            var buffer = PacketBuffer.New();
            buffer.Add(Command.GetZoneDetails);
            // Uses the same per-panel-type zone encoding as GetZoneState, but with no count.
            buffer.Add(type == PanelType.Pe640 ? TcBitmap.GetWordFromInt(zoneNumber) : TcBitmap.GetZoneNumberFromInt(zoneNumber));
            getZoneDetailsPacket.PayLoad = buffer.GetData();
            return getZoneDetailsPacket;
        }

        public static TcPacket GetProtocolVersion()
        {
            var getProtocolVersionPacket = new TcPacket(PacketType.Command);
            var buffer = PacketBuffer.New();
            buffer.Add(Command.GetProtocolVersion);
            getProtocolVersionPacket.PayLoad = buffer.GetData();
            return getProtocolVersionPacket;
        }

        public static TcPacket GetSystemFlags()
        {
            var getSystemFlagsPacket = new TcPacket(PacketType.Command);
            var buffer = PacketBuffer.New();
            buffer.Add(Command.GetSystemFlags);
            getSystemFlagsPacket.PayLoad = buffer.GetData();
            return getSystemFlagsPacket;
        }

        /// <summary>
        /// Start area and count are single bytes.
        /// </summary>
        public static TcPacket GetAreaFlags(byte startArea, byte count)
        {
            var getAreaFlagsPacket = new TcPacket(PacketType.Command);
            var buffer = PacketBuffer.New();
            buffer.Add(Command.GetAreaFlags);
            buffer.Add(startArea);
            buffer.Add(count);
            getAreaFlagsPacket.PayLoad = buffer.GetData();
            return getAreaFlagsPacket;
        }

        public static TcPacket SendKeypress(byte key)
        {
            var packet = new TcPacket(PacketType.Command);
            var buffer = PacketBuffer.New();
            buffer.Add(Command.SendKeyPress);
            buffer.Add(key);
            packet.PayLoad = buffer.GetData();
            return packet;
        }

        public static TcPacket GetLcdDisplay()
        {
            var packet = new TcPacket(PacketType.Command);
            var buffer = PacketBuffer.New();
            buffer.Add(Command.GetLcdDisplay);
            packet.PayLoad = buffer.GetData();
            return packet;
        }

        public static TcPacket GetDateTime()
        {
            var dateTimePacket = new TcPacket(PacketType.Command);
            var buffer = PacketBuffer.New();
            buffer.Add(Command.GetDateTime);
            dateTimePacket.PayLoad = buffer.GetData();
            return dateTimePacket;
        }

        /// <summary>
        /// Uses local time from DateTime.Now, not UTC.
        /// </summary>
        public static byte[] GetDateTimeNow()
        {
            return GetDateTime(DateTime.Now);
        }

        /// <summary>
        /// Returns day, month, year minus 2000, hour, minute and second, one byte each; e.g.
        /// 13:45:30 on day 15 of month 3 gives 15, 3, the year byte, then 13, 45, 30.
        /// </summary>
        public static byte[] GetDateTime(DateTime dt)
        {
            var day = Convert.ToByte(dt.Day);
            var month = Convert.ToByte(dt.Month);
            // Convert.ToByte throws OverflowException for a year before 2000 or after 2255, so
            // only that range can be encoded.
            var year = Convert.ToByte(dt.Year - 2000);
            var hour = Convert.ToByte(dt.Hour);
            var minute = Convert.ToByte(dt.Minute);
            var second = Convert.ToByte(dt.Second);
            return new [] { day,month,year, hour,minute,second };
        }

        /// <summary>
        /// dateTimeBytes is appended unchanged; GetDateTime and GetDateTimeNow produce the six-byte
        /// array used here.
        /// </summary>
        public static TcPacket SetDateTime(byte[] dateTimeBytes)
        {
            var setDateTimePacket = new TcPacket(PacketType.Command);
            var buffer = PacketBuffer.New();
            buffer.Add(Command.SetDateTime);
            buffer.Add(dateTimeBytes);
            setDateTimePacket.PayLoad = buffer.GetData();
            return setDateTimePacket;
        }
      

        public static TcPacket GetSystemPower()
        {
            var packet = new TcPacket(PacketType.Command);
            var buffer = PacketBuffer.New();
            buffer.Add(Command.GetSystemPower);
            packet.PayLoad = buffer.GetData();
            return packet;
        }

        /// <summary>
        /// The user number passes through PacketBuffer.Add(int), which throws OverflowException
        /// outside 0 to 255.
        /// </summary>
        public static TcPacket GetUser(int user)
        {
            var packet = new TcPacket(PacketType.Command);
            var buffer = PacketBuffer.New();
            buffer.Add(Command.GetUser);
            buffer.Add(user);
            packet.PayLoad = buffer.GetData();
            return packet;
        }

        public static TcPacket GetPcXOutputs()
        {
            var packet = new TcPacket(PacketType.Command);
            var buffer = PacketBuffer.New();
            buffer.Add(Command.GetPcX10Outputs);
            packet.PayLoad = buffer.GetData();

            return packet;
        }

        public static TcPacket GetPanelIdentification()
        {
            var packet = new TcPacket(PacketType.Command);
            var buffer = PacketBuffer.New();
            buffer.Add(Command.GetPanelIdentification);
            packet.PayLoad = buffer.GetData();
            return packet;
        }


        /// <summary>
        /// Unlike GetZoneState, the start zone always uses GetZoneNumberFromInt, whatever the panel
        /// type; numberOfZones is one byte.
        /// </summary>
        public static TcPacket GetZoneText(int zoneNumber, byte numberOfZones)
        {
            var packet = new TcPacket(PacketType.Command);
            var buffer = PacketBuffer.New();
            buffer.Add(Command.GetZoneText);
            buffer.Add(TcBitmap.GetZoneNumberFromInt(zoneNumber)); 
            buffer.Add(numberOfZones); 
            packet.PayLoad = buffer.GetData();
            return packet;
        }

        /// <summary>
        /// Area number and count are written as raw single bytes.
        /// </summary>
        public static TcPacket GetAreaText(byte areaNumber, byte numberOfAreas)
        {
            var packet = new TcPacket(PacketType.Command);
            var buffer = PacketBuffer.New();
            buffer.Add(Command.GetAreaText);
            buffer.Add(areaNumber); 
            buffer.Add(numberOfAreas); 
            packet.PayLoad = buffer.GetData();
            return packet;
        }

        public static TcPacket GetAreaDetails(byte areaNumber)
        {
            var packet = new TcPacket(PacketType.Command);
            var buffer = PacketBuffer.New();
            buffer.Add(Command.GetAreaDetails);
            buffer.Add(areaNumber);
            packet.PayLoad = buffer.GetData();
            return packet;
        }

        /// <summary>
        /// The packet type is Control, and the payload is just the control code. It is cast to byte
        /// because PacketBuffer has no ControlCommand overload; PacketFormatter decodes byte 4 of
        /// such packets as a ControlCommand.
        /// </summary>
        public static TcPacket GetControlPacket(ControlCommand command)
        {
            var packet = new TcPacket(PacketType.Control);
            var buffer = PacketBuffer.New();
            buffer.Add((byte)command);

            packet.PayLoad = buffer.GetData();
            return packet;
        }
    }
}
