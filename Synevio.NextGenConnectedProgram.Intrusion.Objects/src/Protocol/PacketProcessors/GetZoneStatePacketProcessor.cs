/*
 * Applies a zone-state response to consecutive zones. The start zone is not in the packet; it
 * comes from the controller queue's state pair keyed by byte 3, which is removed once read. Each
 * state byte from offset 5 then goes to ProcessZoneState for the next zone number.
 */
using System;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Controllers;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.SecurityObjects;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.PacketProcessors
{
    public class GetZoneStatePacketProcessor : GeneralPacketProcessor
    {
        public GetZoneStatePacketProcessor(TcController controller, byte[] packetBytes) : base(controller, packetBytes)
        {
        }

        protected override void Process()
        {
            try
            {
                var startZoneNumber = Controller.Queue.GetStatePairValue(PacketBytes[3]); 
                // A missing pair (-1) throws into the catch below, which logs the packet and
                // applies nothing.
                if (startZoneNumber == -1)
                {
                    throw new Exception(
                        string.Format("Zone Number {0} not found for retrieving TextPair", PacketBytes[3]));
                }
               
                // The pair is removed before any zone is processed, so a later failure does not
                // bring it back.
                Controller.Queue.RemoveStatePair(PacketBytes[3]);

                var zoneNumber = startZoneNumber;
                // Byte 2 minus 6 gives the number of state bytes; e.g. a value of 10 with start
                // zone 17 updates zones 17 to 20 from offsets 5 to 8.
                var count = PacketBytes[2] - 6;
                for (var i = 0; i < count; i++)
                {
                    ProcessZoneState.ProcessHardwareState((SynevioZoneHardwareState) PacketBytes[5 + i],
                                                          zoneNumber, Controller.SynevioPanel);
                    zoneNumber++;
                }
            }
            catch (Exception)
            {
                Logger.Instance.Log(string.Format("Incorrect packet data received - {0}", BitConverter.ToString(PacketBytes)), Controller.SynevioPanel.Name);
            }
        }
    }
}
