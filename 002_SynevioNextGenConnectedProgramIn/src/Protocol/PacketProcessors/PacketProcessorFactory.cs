using Synevio.NextGenConnectedProgram.Intrusion.Objects.Controllers;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;
using System;
namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.PacketProcessors
{
    public static class PacketProcessorFactory
    {
        public static IPacketProcessor GetPacketProcessor(TcController controller, byte[] packetBytes)
        {
            var responseType = packetBytes[1];

            switch (responseType)
            {
                case (byte)Enums.TcPacketResponseType.Message:
                    {
                        return GetMessageProcessor(controller, packetBytes);
                    }

                case (byte)Enums.TcPacketResponseType.Response:
                    {
                        return GetResponseProcessor(controller, packetBytes);
                    }
                default:

                    Utils.Logger.Instance.Log($"Received unknown packet type: {BitConverter.ToString(packetBytes)}", controller.SynevioPanel.Name);
                    return new NullPacketProcessor(controller, packetBytes);
            }

        }

     
        private static IPacketProcessor GetResponseProcessor(TcController controller, byte[] packetBytes)
        {
            //figure out which type of response we have and shunt it to the
            //appropriate packet processor
            var responseCode = packetBytes[4];
            switch (responseCode)
            {
                case (int)Enums.TcPacketCommand.SetDateTime:
                    {
                        return new SetDateTimePacketProcessor(controller, packetBytes);
                    }
                case (int)Enums.TcPacketCommand.GetProtocolVersion:
                    {
                        return new GetProtocolVersionPacketProcessor(controller, packetBytes);
                    }
                case (int)Enums.TcPacketCommand.GetPanelIdentification:
                    {
                        return new GetPanelIdentificationPacketProcessor(controller, packetBytes);
                    }
                case (int)Enums.TcPacketCommand.GetSystemPower:
                    {
                        return new GetSystemPowerPacketProcessor(controller, packetBytes);
                    }
                case (int)Enums.TcPacketCommand.Login:
                    {
                        return new NullPacketProcessor(controller, packetBytes);
                    }
                case (int)Enums.TcPacketCommand.GetDateTime:
                    {
                        return new GetDateTimePacketProcessor(controller, packetBytes);
                    }
                case (int)Enums.TcPacketCommand.GetZoneText:
                    {
                        return new GetZoneTextPacketProcessor(controller, packetBytes);
                    }
                case (int)Enums.TcPacketCommand.GetAreaText:
                    {
                        return new GetAreaTextPacketProcessor(controller, packetBytes);
                    }
                case (int)Enums.TcPacketCommand.GetLogPointer:
                    {
                        return new GetLogPointerPacketProcessor(controller, packetBytes);
                    }
                case (int)Enums.TcPacketCommand.GetLogEventFully://Get full log command should not be used, but we keep it in anyway.
                    {
                        return new GetRawLogEventPacketProcessor(controller, packetBytes);
                    }
                case (int)Enums.TcPacketCommand.GetLogEventLoop:
                    {
                        return new GetTextLogEventPacketProcessor(controller, packetBytes);
                    }
                case (int)Enums.TcPacketCommand.GetZoneDetails:
                    {
                        return new GetZoneDetailsPacketProcessor(controller, packetBytes);
                    }
                case (int)Enums.TcPacketCommand.GetZoneStates:
                    {
                        return new GetZoneStatePacketProcessor(controller, packetBytes);
                    }
                case (int)Enums.TcPacketCommand.GetAreaDetails:
                    {
                        return new GetAreaDetailsPacketProcessor(controller, packetBytes);
                    }

                case (int)Enums.TcPacketCommand.GetAreaFlags:
                    {
                        return new GetAreaFlagsPacketProcessor(controller, packetBytes);
                    }
                default:
                    {
                        return new NullPacketProcessor(controller, packetBytes);
                    }

            }
        }

        private static IPacketProcessor GetMessageProcessor(TcController controller, byte[] packetBytes)
        {
            var subType = packetBytes[4];

            switch (subType)
            {
                case (byte)Enums.TcPacketMessageType.Debug:
                    {
                        return new MessageDebugProcessor(controller, packetBytes);
                    }
                case (byte)Enums.TcPacketMessageType.Zone:
                    {
                        return new MessageZoneProcessor(controller, packetBytes);
                    }
                case (byte)Enums.TcPacketMessageType.Area:
                    {
                        return new MessageAreaProcessor(controller, packetBytes);
                    }
                case (byte)Enums.TcPacketMessageType.Output:
                    {
                        return new MessageOutputProcessor(controller, packetBytes);
                    }
                case (byte)Enums.TcPacketMessageType.User:
                    {
                        return new MessageUserProcessor(controller, packetBytes);
                    }
                case (byte)Enums.TcPacketMessageType.LogEvent:
                    {
                        return new MessageLogEventProcessor(controller, packetBytes);

                    }

                default:
                    {
                        return new NullPacketProcessor(controller, packetBytes);

                    }
            }
        }
    }
}
