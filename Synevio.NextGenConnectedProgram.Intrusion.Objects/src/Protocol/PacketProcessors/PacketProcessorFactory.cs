/*
 * Chooses the processor for each incoming packet from two bytes. Byte 1 separates unsolicited
 * messages from command responses, and byte 4 then selects the message subtype or the command
 * being answered. Every path returns a processor bound to the same controller and byte array.
 * Unrecognised values at either level get a NullPacketProcessor, and only an unknown packet type
 * is logged.
 */
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Controllers;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;
using System;
namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.PacketProcessors
{
    public static class PacketProcessorFactory
    {
        /// <summary>
        /// Needs at least five bytes, because byte 4 is read on both the message and the response
        /// path; a shorter array throws IndexOutOfRangeException. For example, byte 1 equal to
        /// PacketType.Response and byte 4 equal to Command.GetZoneText yields a
        /// GetZoneTextPacketProcessor.
        /// </summary>
        public static IPacketProcessor GetPacketProcessor(TcController controller, byte[] packetBytes)
        {
            var packetType = packetBytes[1];

            switch (packetType)
            {
                case (byte)PacketType.Unsolicited:
                    {
                        return GetMessageProcessor(controller, packetBytes);
                    }

                case (byte)PacketType.Response:
                    {
                        return GetResponseProcessor(controller, packetBytes);
                    }
                default:

                    // BitConverter.ToString writes the whole packet as hyphen-separated hex pairs,
                    // such as 01-FF-00, so the unexpected bytes can be read in the log.
                    Utils.Logger.Instance.Log($"Received unknown packet type: {BitConverter.ToString(packetBytes)}", controller.SynevioPanel.Name);
                    return new NullPacketProcessor(controller, packetBytes);
            }

        }

     
        /// <summary>
        /// Maps the command named in a response to the processor for its payload. responseCode is a
        /// byte, so it is widened to int before each comparison with a Command value.
        /// </summary>
        private static IPacketProcessor GetResponseProcessor(TcController controller, byte[] packetBytes)
        {
            //figure out which type of response we have and shunt it to the
            //appropriate packet processor
            var responseCode = packetBytes[4];
            switch (responseCode)
            {
                case (int)Command.SetDateTime:
                    {
                        return new SetDateTimePacketProcessor(controller, packetBytes);
                    }
                case (int)Command.GetProtocolVersion:
                    {
                        return new GetProtocolVersionPacketProcessor(controller, packetBytes);
                    }
                case (int)Command.GetPanelIdentification:
                    {
                        return new GetPanelIdentificationPacketProcessor(controller, packetBytes);
                    }
                case (int)Command.GetSystemPower:
                    {
                        return new GetSystemPowerPacketProcessor(controller, packetBytes);
                    }
                // A logon response gets the same NullPacketProcessor used for unknown commands, so
                // nothing in this code acts on its payload.
                case (int)Command.Logon:
                    {
                        return new NullPacketProcessor(controller, packetBytes);
                    }
                case (int)Command.GetDateTime:
                    {
                        return new GetDateTimePacketProcessor(controller, packetBytes);
                    }
                case (int)Command.GetZoneText:
                    {
                        return new GetZoneTextPacketProcessor(controller, packetBytes);
                    }
                case (int)Command.GetAreaText:
                    {
                        return new GetAreaTextPacketProcessor(controller, packetBytes);
                    }
                case (int)Command.GetLogPointer:
                    {
                        return new GetLogPointerPacketProcessor(controller, packetBytes);
                    }
                case (int)Command.GetRawLogEvent://Get full log command should not be used, but we keep it in anyway.
                    {
                        return new GetRawLogEventPacketProcessor(controller, packetBytes);
                    }
                case (int)Command.GetTextLogEvent:
                    {
                        return new GetTextLogEventPacketProcessor(controller, packetBytes);
                    }
                case (int)Command.GetZoneDetails:
                    {
                        return new GetZoneDetailsPacketProcessor(controller, packetBytes);
                    }
                case (int)Command.GetZoneState:
                    {
                        return new GetZoneStatePacketProcessor(controller, packetBytes);
                    }
                case (int)Command.GetAreaDetails:
                    {
                        return new GetAreaDetailsPacketProcessor(controller, packetBytes);
                    }

                case (int)Command.GetAreaFlags:
                    {
                        return new GetAreaFlagsPacketProcessor(controller, packetBytes);
                    }
                // Unrecognised commands are not logged here, unlike unknown packet types.
                default:
                    {
                        return new NullPacketProcessor(controller, packetBytes);
                    }

            }
        }

        /// <summary>
        /// Maps the subtype of an unsolicited packet to its processor: debug, zone, area, output,
        /// user and log events each have their own class.
        /// </summary>
        private static IPacketProcessor GetMessageProcessor(TcController controller, byte[] packetBytes)
        {
            var subType = packetBytes[4];

            switch (subType)
            {
                case (byte)Message.Debug:
                    {
                        return new MessageDebugProcessor(controller, packetBytes);
                    }
                case (byte)Message.ZoneEvent:
                    {
                        return new MessageZoneProcessor(controller, packetBytes);
                    }
                case (byte)Message.AreaEvent:
                    {
                        return new MessageAreaProcessor(controller, packetBytes);
                    }
                case (byte)Message.OutputEvent:
                    {
                        return new MessageOutputProcessor(controller, packetBytes);
                    }
                case (byte)Message.UserEvent:
                    {
                        return new MessageUserProcessor(controller, packetBytes);
                    }
                case (byte)Message.LogEvent:
                    {
                        return new MessageLogEventProcessor(controller, packetBytes);

                    }

                // Any other subtype falls back to NullPacketProcessor without a log entry.
                default:
                    {
                        return new NullPacketProcessor(controller, packetBytes);

                    }
            }
        }
    }
}
