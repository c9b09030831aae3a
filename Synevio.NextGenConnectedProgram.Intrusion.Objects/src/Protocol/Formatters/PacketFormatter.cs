/*
 * Turns raw panel packets into dash-separated hex text for logging. GetFormattedMessage checks the
 * first byte, then writes the packet type name and a header, either hex fields or the decoded
 * command name. Depending on the packet type and the caller's flags, it then appends the argument
 * bytes from offset 5 onward. GetRawData dumps every byte. Headers read fixed offsets 1 to 4, so
 * any packet shorter than five bytes throws.
 */
using System;
using System.Text;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.Formatters
{
    public static class PacketFormatter
    {
        public static string GetFormattedMessage(byte[] packet, bool readableHeader, bool addResponsePayLoad)
        {
            var sb = new StringBuilder();
            // A first byte other than 0x74 stops formatting: the whole packet is logged and
            // returned as hex behind an error prefix, and nothing else is read from it.
            if (packet[0] != 0x74)
            {
                Logger.Instance.Log(BitConverter.ToString(packet), "GetFormattedMessage");
                return "[PACKET ERROR CODE - 0x74] - " + BitConverter.ToString(packet);
            }

            sb.Append(TcPacket.GetPacketType(packet[1]));
            // readableHeader picks the enum name of byte 4 over its hex value.
            sb.Append(readableHeader ? GetReadableHeader(packet) : GetHexHeader(packet));

            // Control packets, and any type not listed here, get no argument bytes.
            switch ((PacketType)packet[1])
            {
                case PacketType.Unsolicited:
                    {
                        sb.Append(GetHexArgs(packet));
                        break;
                    }
                case PacketType.Command:
                    {
                        // Logon arguments are never appended, so the code string that TcSync.Logon
                        // puts in the payload does not appear in this text.
                        if (packet[4] != (byte)Command.Logon)
                        {
                            sb.Append(GetHexArgs(packet));
                        }

                        break;
                    }
                case PacketType.Response:
                    {
                        // TcPacketHandler passes false here, so received responses are logged by
                        // header only.
                        if (addResponsePayLoad)
                        {
                            sb.Append(GetHexArgs(packet));
                        }

                        break;
                    }
            }
            
            return sb.ToString();
        }

        /// <summary>
        /// Produces "-L", byte 2, "-S", byte 3 and then byte 4 in brackets, each as two hex digits;
        /// e.g. bytes 0A, 03 and 21 give "-L0A-S03-[21]".
        /// </summary>
        private static string GetHexHeader(byte[] packet)
        {
            var sb = new StringBuilder();
            sb.Append("-L");
            sb.Append(packet[2].ToString("X2"));
            sb.Append("-S");
            sb.Append(packet[3].ToString("X2"));
            sb.Append("-[");
            sb.Append(packet[4].ToString("X2"));
            sb.Append("]");
            return sb.ToString();
        }

        /// <summary>
        /// Byte 4 is cast to the enum matching the packet type. A value with no enum member prints
        /// as its number, and an unknown type leaves just "-[]".
        /// </summary>
        private static string GetReadableHeader(byte[] packet)
        {
            var sb = new StringBuilder();
            sb.Append("-[");
            switch ((PacketType)packet[1])
            {
                case PacketType.Command:
                    {
                        sb.Append((Command)packet[4]);
                        break;
                    }
                case PacketType.Response:
                    {
                        sb.Append((Command)packet[4]);

                        break;
                    }
                case PacketType.Unsolicited:
                    {
                        sb.Append((Message)packet[4]);

                        break;
                    }
                case PacketType.Control:
                    {
                        sb.Append((ControlCommand)packet[4]);

                        break;
                    }
            }
            sb.Append("]");
            return sb.ToString();
        }

        /// <summary>
        /// Takes every byte from offset 5 to the end, each prefixed by a dash, e.g. "-01-FF"; a
        /// packet of five bytes or fewer gives an empty string.
        /// </summary>
        private static string GetHexArgs(byte[] packet)
        {
            var sb = new StringBuilder();
            for (var i = 5; i < packet.Length; i++)
            {
                sb.Append("-");
                sb.Append(packet[i].ToString("X2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Gives the same dash-separated hex as GetHexArgs, but over the whole packet and with no
        /// leading dash; an empty array throws on packet[0].
        /// </summary>
        public static string GetRawData(byte[] packet)
        {
            var sb = new StringBuilder();
            sb.Append(packet[0].ToString("X2"));
            for (var i = 1; i < packet.Length; i++)
            {
                sb.Append("-");
                sb.Append(packet[i].ToString("X2"));
            }
            return sb.ToString();
        }
    }
}
